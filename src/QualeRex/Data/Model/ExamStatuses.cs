using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Evvetia.Common.Infrastructure.Enums;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Статусы экзаменов
    /// </summary>
    [Table("ExamStatuses")]
    public class ExamStatuses : BaseTable
    {
        /// <summary>
        /// History of status changes for an exam at a station, one row per change. The index covers
        /// region, station, exam date and Canceled in that order, so lookups should filter by them
        /// in the same order. Generation tells apart successive records for the same station and
        /// date. Cancellation sets Canceled with CanceledDate instead of deleting the row.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public override int Id { get; set; }
        /// <summary>
        /// Тип 
        /// </summary>
        [EnumDataType(typeof(ExamStatusTypes))]
        [Column("ExamStatusType")]
        public ExamStatusTypes ExamStatusType { get; set; }
        /// <summary>
        /// Ответственный за проведения
        /// </summary>
        public string Fio { get; set; }
        /// <summary>
        /// Связанный регион
        /// </summary>
        [ForeignKey("RegionCode")]
        public virtual Regions Region { get; set; }
        /// <summary>
        /// КОд региона
        /// </summary>
        [Index("IX_ExamStatuses_Region_Station_Exam_Cancel", 0)]
        public int RegionCode { get; set; }
        /// <summary>
        /// Код ППЭ
        /// </summary>
        [Index("IX_ExamStatuses_Region_Station_Exam_Cancel", 1)]
        public int StationCode { get; set; }
        /// <summary>
        /// Дата проведения экзамена
        /// </summary>
        [Index("IX_ExamStatuses_Region_Station_Exam_Cancel", 2)]
        public DateTime ExamDate { get; set; }
        /// <summary>
        /// Поколения
        /// </summary>
        public int Generation { get; set; }
        /// <summary>
        /// Дата создания записи
        /// </summary>
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// Отменен ли экзамен
        /// </summary>
        [Index("IX_ExamStatuses_Region_Station_Exam_Cancel", 3)]
        public bool Canceled { get; set; }
        /// <summary>
        /// Дата отмены экзамена
        /// </summary>
        public DateTime? CanceledDate { get; set; }
    }
}
