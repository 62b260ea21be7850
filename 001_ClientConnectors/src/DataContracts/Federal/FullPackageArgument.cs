using System;
using System.Runtime.Serialization;

namespace ClientConnectors.DataContracts.Federal
{
    /// <summary>
    /// Request key for a full package. ExamDate is nullable, so a request can leave it unset.
    /// </summary>
    [DataContract]
    public class FullPackageArgument
    {
        [DataMember]
        public int FullPackageNumber { get; set; }

        [DataMember]
        public int RegionCode { get; set; }

        [DataMember]
        public int StationCode { get; set; }

        [DataMember]
        public FullPackageType FullPackageType { get; set; }

        [DataMember]
        public DateTime? ExamDate { get; set; }
    }
}
