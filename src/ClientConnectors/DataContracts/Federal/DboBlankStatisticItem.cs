/*
 * Data contract for one statistics row about blanks: when the record was requested, how many
 * blanks, their numbers, the blank kind and the print status.
 */
using System;
using System.Runtime.Serialization;

using Evvetia.Common.Infrastructure.Enums.Common;

namespace ClientConnectors.DataContracts.Federal
{
    [DataContract]
    public class DboBlankStatisticItem
    {
        [DataMember]
        public int DboBlankStatisticId { get; set; }// ключ таблицы

        [DataMember]
        public DateTime RequestDate { get; set; } // дата создания записи

        [DataMember]
        public int BlankCount { get; set; }

        /// <summary>
        /// Numbers is a single string, not a list, and its format is not set here.
        /// </summary>
        [DataMember]
        public string Numbers { get; set; }

        [DataMember]
        public BlankKind BlankType { get; set; }

        [DataMember]
        public DboStatisticsStatus PrintStatus { get; set; }
    }
}
