/*
 * Data contract describing one certificate: its id, registration number, a technologies string and
 * an array of dates.
 */
using System;
using System.Runtime.Serialization;

namespace ClientConnectors.DataContracts.Federal
{
    [DataContract]
    public class CertificateInfoDto
    {
        [DataMember]
        public int CertificateId { get; set; }
        [DataMember]
        public string RegNumber { get; set; }
        [DataMember]
        public string Technologies { get; set; }
        /// <summary>
        /// Dates may be null or empty, and nothing here fixes its length.
        /// </summary>
        [DataMember]
        public DateTime[] Dates { get; set; }
    }
}
