using System;
using System.Runtime.Serialization;
using Evvetia.ProtocolEntities.Interfaces;

namespace Evvetia.ProtocolEntities.Acts
{
    /// <summary>
    /// Act of technical readiness of a station. Besides the header it records the token
    /// certificate, the regional certificate package and the internet package the station was
    /// checked with; each of them is empty when the station had none.
    /// </summary>
    [DataContract]
    [Serializable]
    [KnownType(typeof(ActStationClientReport))]
    public class ActReport : BaseReport, IFullPackageActReport
    {
        /// <summary>
        /// Рабочее место в аудитории
        /// </summary>
        [DataMember]
        public string Place { get; set; }

        [DataMember]
        public CertificateInfo CertificateInfo { get; set; }

        /// <summary>
        /// MD5 of the regional certificate package loaded on the station.
        /// </summary>
        [DataMember]
        public string CertificatePackageHash { get; set; }

        [DataMember]
        public DateTime CertificatePackageCreateTime { get; set; }

        [DataMember]
        public string FullPackageFileName { get; set; }

        [DataMember]
        public string FullPackageFileHash { get; set; }
    }
}
