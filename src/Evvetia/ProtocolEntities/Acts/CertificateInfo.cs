using System;
using System.Runtime.Serialization;

namespace Evvetia.ProtocolEntities.Acts
{
    /// <summary>
    /// Certificate of a token: the one an act was checked with, or one the key service assigns to
    /// an exam (GetAppointedCertificates).
    /// </summary>
    [DataContract]
    [Serializable]
    public class CertificateInfo
    {
        [DataMember]
        public string SerialNumber { get; set; }

        [DataMember]
        public string Thumbprint { get; set; }

        /// <summary>
        /// Рег. номер на портале открытых данных
        /// </summary>
        [DataMember]
        public string RegNumber { get; set; }
    }
}
