/*
 * History row for a key exchange that holds the auditory, computer hash, participant count,
 * reserve flag and subject fields of KeyExchangeData plus exam date, region, station, time zone,
 * key file name and key creation time. It does not derive from BaseTable and has no navigation to
 * Keys, so KeyId is only an integer column.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Evvetia.Common.Infrastructure.Enums;

namespace QualeRex.Data.Model
{
    [Table(nameof(KeyExchangeDataHistory))]
    public class KeyExchangeDataHistory
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        public int KeyId { get; set; }
        /// <summary>
        /// Код аудитории
        /// </summary>
        public int AuditoryCode { get; set; }

        /// <summary>
        /// Hash компьютера
        /// </summary>
        [StringLength(64)]
        public string ComputerUniqueHash { get; set; }

        /// <summary>
        /// Количество выпускников.
        /// </summary>
        public int ParticipantCount { get; set; }

        /// <summary>
        /// В аудитории резервной станции? 
        /// </summary>
        public bool IsReserveStation { get; set; }

        /// <summary>
        /// Код предмета
        /// </summary>
        public int SubjectCode { get; set; }
        public DateTime ExamDate { get; set; }
        public int RegionCode { get; set; }
        public int StationCode { get; set; }
        /// <summary>
        /// TimeZone is a float here while Regions stores it as a double, so copying from a region
        /// needs an explicit cast and may lose precision.
        /// </summary>
        public float TimeZone { get; set; }

        [StringLength(255)]
        public string KeyFileName { get; set; }
        public DateTime KeyCreateTime { get; set; }
    }
}
