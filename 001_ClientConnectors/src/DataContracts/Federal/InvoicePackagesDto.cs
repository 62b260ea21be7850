using System.Runtime.Serialization;

namespace ClientConnectors.DataContracts.Federal
{
    [DataContract]
    public class InvoicePackagesDto
    {
        [DataMember]
        public int InvoicePackageId { get; set; }

        [DataMember]
        public string PackageNumber { get; set; }

        [DataMember]
        public int? NumberCount { get; set; }

        [DataMember]
        public int? RegionCode { get; set; }

        [DataMember]
        public string PackagePath { get; set; }

        /// <summary>
        /// An int, so one file cannot be larger than int.MaxValue bytes, about 2 GB.
        /// </summary>
        [DataMember]
        public int FileLength { get; set; }

        [DataMember]
        public string PackageHash { get; set; }
    }
}
