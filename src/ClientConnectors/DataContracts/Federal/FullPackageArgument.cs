using System;
using System.Numerics;
using System.Runtime.Serialization;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;

namespace ClientConnectors.DataContracts.Federal
{
    /// <summary>
    /// Request key for a full package. ExamDate is nullable, so a request can leave it unset.
    /// It is serializable both as a data contract and as a binary object.
    /// </summary>
    [DataContract]
    [Serializable]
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

        /// <summary>
        /// BigInteger, because package numbers can exceed the range of long.
        /// </summary>
        [DataMember]
        public BigInteger PackageNumber { get; set; }
        [DataMember]
        public int InvoiceNumber { get; set; }
        [DataMember]
        public FiltrFullPackageArguments PackageArg { get; set; }
        [DataMember]
        public FullPackageLanguageTypes LanguageType { get; set; }
    }
}
