/*
 * Data contract returning a region's certificates as raw bytes, with file name, creation time, an
 * MD5 string and an error message.
 */
using System;
using System.Runtime.Serialization;

namespace ClientConnectors.DataContracts.Federal
{
    [DataContract]
    public class RegionCertificateData
    {
        [DataMember]
        public byte[] Certificates { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }

        [DataMember]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Md5 is a string, and neither its encoding nor the bytes it covers are fixed here.
        /// </summary>
        [DataMember]
        public string Md5 { get; set; }
    }
}
