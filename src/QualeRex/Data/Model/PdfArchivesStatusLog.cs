/*
 * Status history for PDF archives, one row per status and creation time, with PdfArchiveId kept as
 * a plain integer and no navigation property.
 */
using Evvetia.Common.Infrastructure.Enums.FederalCommon;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    [Table(nameof(PdfArchivesStatusLog))]
    public class PdfArchivesStatusLog
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        public int PdfArchiveId { get; set; }
        public DateTime CreateDate { get; set; }
        public FullPackageStatuses Status { get; set; }
    }
}
