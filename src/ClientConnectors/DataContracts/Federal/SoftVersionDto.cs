/*
 * Data contract describing a software version for one station type: the version string, its
 * creation date and two control-mode values.
 */
using System;
using System.Runtime.Serialization;

using Evvetia.Common.Infrastructure.Enums;

namespace ClientConnectors.DataContracts.Federal
{
    [DataContract]
    public class SoftVersionDto
    {
        [DataMember]
        public StationType StationType { get; set; }
        [DataMember]
        public DateTime CreateDate { get; set; }
        [DataMember]
        public string Version { get; set; }
        /// <summary>
        /// Both control modes are plain ints, with no range set here.
        /// </summary>
        [DataMember]
        public int ActControlMode { get; set; }
        [DataMember]
        public int ProtocolControlMode { get; set; }
    }
}
