/*
 * Log record of one key request: its type, whether it succeeded, the station, region, exam date,
 * subject, auditory and position it came from, the computer hash, two counts and the request time.
 */
using Evvetia.Common.Infrastructure.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    [Table(nameof(KeyRequestLog))]
    public class KeyRequestLog
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        public KeyRequestType KeyRequestType { get; set; }
        public bool IsSuccess { get; set; }
        public int StationCode { get; set; }
        public int RegionCode { get; set; }
        public DateTime ExamDate { get; set; }
        public int SubjectCode { get; set; }
        public int AuditoryCode { get; set; }
        public int PositionNumber { get; set; }
        /// <summary>
        /// Unlike KeyExchangeData, this hash has no StringLength attribute, so its column is not
        /// capped at 64 characters.
        /// </summary>
        public string ComputerUniqueHash { get; set; }
        public int IkCount { get; set; }
        public DateTime RequestDate { get; set; }
        public int Dbo2Count { get; set; }
    }
}
