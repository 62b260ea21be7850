/*
 * Copies one DboBlankStatisticItem into read-only properties for a grid, keeping the blank type as
 * its description text and turning the print status into a label.
 */
using System;
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common.Infrastructure.Enums.Common;
using Evvetia.Extension;

namespace StationClient.Core.MVP.Views.PrintDBO2
{
    /// <summary>
    /// One statistics row as the page's grid shows it.
    /// </summary>
    public class DboBlankStatisticCover
    {
        /// <summary>
        /// A null item throws on its first property read.
        /// </summary>
        public DboBlankStatisticCover(DboBlankStatisticItem item)
        {
            Id = item.DboBlankStatisticId;
            RequestDate = item.RequestDate;
            // Stored as the text GetDescription returns, so this column needs no formatting.
            BlankType = item.BlankType.GetDescription();
            BlankCount = item.BlankCount;
            Numbers = item.Numbers;
            PrintStatus = item.PrintStatus;
        }

        public int Id { get; }

        public DateTime RequestDate { get; }

        public string BlankType { get; }

        public int BlankCount { get; }

        public string Numbers { get; }

        public DboStatisticsStatus PrintStatus { get; }

        /// <summary>A run not yet marked shows a link that asks how it was printed.</summary>
        public string PrintStatusText
        {
            get
            {
                switch (PrintStatus)
                {
                    case DboStatisticsStatus.Printed:
                        return "Напечатаны";
                    case DboStatisticsStatus.Discarded:
                        return "Забракованы";
                    // Every status other than Printed and Discarded, unlisted ones included, gets
                    // the prompt to mark the print result.
                    default:
                        return "Отметить результат печати";
                }
            }
        }
    }
}
