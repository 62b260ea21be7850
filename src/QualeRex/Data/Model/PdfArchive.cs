/*
 * PDF archive record for one station, exam date and subject, holding the file path, hash, length,
 * status, several timestamps, a count and a password. The unique index IX_PdfArchiveStationExam
 * orders its columns as ExamDate, SubjectCode, StationId, so a second archive for the same triple
 * is rejected.
 */
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;
using Evvetia.Entities.Packages;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    [Table("PdfArchives")]
    public class PdfArchive : BaseTable
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public override int Id { get; set; }

        [Index("IX_PdfArchiveStationExam", IsUnique = true, Order = 2)]
        public int StationId { get; set; }
        [ForeignKey(nameof(StationId))]
        public Stations Station { get; set; }

        [Index("IX_PdfArchiveStationExam", IsUnique = true, Order = 0)]
        public DateTime ExamDate { get; set; }

        [Index("IX_PdfArchiveStationExam", IsUnique = true, Order = 1)]
        public int SubjectCode { get; set; }

        /// <summary>
        /// Хэш содержимого
        /// </summary>
        [StringLength(50)]
        public string FileHash { get; set; }

        /// <summary>
        /// Путь к файлу, расположенному на FTC сервере
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Длина файла
        /// </summary>
        public long FileLength { get; set; }

        /// <summary>
        /// Создана DateTime.Now
        /// </summary>
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// DownloadDate, SaveDate and LastModifydDate are nullable and stay null until they are
        /// set; CreateDate is required.
        /// </summary>
        public DateTime? DownloadDate { get; set; }
        public DateTime? SaveDate { get; set; }
        public DateTime? LastModifydDate { get; set; }
        public FullPackageStatuses Status { get; set; }

        public int EvvetiaCount { get; set; }

        /// <summary>
        /// Each new instance gets a fresh GUID from its initializer, and the unique index stops two
        /// rows sharing one; Entity Framework replaces it with the stored value when loading.
        /// </summary>
        [IndexAttribute(IsUnique = true)]
        public Guid PdfArchiveIdentity { get; set; } = Guid.NewGuid();

        [StringLength(50)]
        public string Password { get; set; }
    }
}
