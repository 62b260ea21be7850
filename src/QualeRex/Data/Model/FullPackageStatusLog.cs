/*
 * Log entry recording a full package status at a point in time, along with the station, package
 * name, exam date, subject and an optional participant count. It declares no navigation
 * properties, so FullPackageId and StationId are stored as plain integer columns.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;

namespace QualeRex.Data.Model
{
    [Table(nameof(FullPackageStatusLog))]
    public class FullPackageStatusLog
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        public int FullPackageId { get; set; }
        public int StationId { get; set; }
        public DateTime CreateDate { get; set; }
        public FullPackageStatuses Status { get; set; }
        [StringLength(255)]
        public string FullPackageName { get; set; }
        public DateTime ExamDate { get; set; }
        public int SubjectCode { get; set; }
        public int? ParticipantsCount { get; set; }
    }
}
