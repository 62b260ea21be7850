/*
 * Certificate data stored per region and keyed by a region code the application supplies, with
 * creation time, certificate count, an MD5 string and the raw bytes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    [Table(nameof(RegionCertificates))]
    public class RegionCertificates
    {
        public RegionCertificates()
        {
            // Defaults to local time at construction.
            CreateTime = DateTime.Now;
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int RegionCode { get; set; }
        public DateTime CreateTime { get; set; }
        public int CertificateCount { get; set; }
        [StringLength(50)]
        public string Md5 { get; set; }
        public byte[] Certificate { get; set; }
    }
}
