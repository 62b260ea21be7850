using Evvetia.Common.Infrastructure.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Scan counts for one auditorium within one upload, split by blank kind, together with the
    /// time span of scanning. Each count is a plain int with no range check. StartScan and EndScan
    /// may be null. The auditorium code is text of up to 10 characters, unlike the int auditory
    /// codes in other tables.
    /// </summary>
    [Table("ScanAuditoriumInfo")]
    public class UploadScanAuditoriumInfo
    {
        /// <summary>
        /// Идентификатор в базе данных
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }

        /// <summary>
        /// Идентификатор загруженных данных
        /// </summary>
        [ForeignKey("UploadedDataId")]
        public virtual UploadedData UploadedData { get; set; }

        /// <summary>
        /// Идентификатор загруженных данных
        /// </summary>
        public int UploadedDataId { get; set; }

        /// <summary>
        /// Код аудитории
        /// </summary>
        [MaxLength(10)]
        public string AuditoriumCode { get; set; }

        /// <summary>
        /// Бланк регистрации
        /// </summary>
        public int RegisterBlank { get; set; }

        /// <summary>
        /// Бланк ответов № 1
        /// </summary>
        public int Blank1 { get; set; }

        /// <summary>
        /// Бланк ответов № 2. Лист 2
        /// </summary>
        public int Blank2 { get; set; }

        /// <summary>
        /// Дополнительный бланк ответов № 2
        /// </summary>
        public int DopBlank2 { get; set; }

        /// <summary>
        /// Неизвестный бланк
        /// </summary>
        public int Unknown { get; set; }

        /// <summary>
        /// Двойное попадание
        /// </summary>
        public int Dubli { get; set; }

        /// <summary>
        /// Бланк ответов № 2. Лист с ответами, но без обратной стороны
        /// </summary>
        public int Blank2WhitOuthBackSide { get; set; }

        /// <summary>
        /// Обратная сторона бланка ответов № 2 без Основного
        /// </summary>
        public int BackSideWithiOutBlank2 { get; set; }

        /// <summary>
        /// Случай когда есть Дополнительный Бланк2 но без Основного
        /// </summary>
        public int DopBlank2WhithOutMain { get; set; }

        /// <summary>
        /// Время начала сканирования бланков аудитории(самого первого бланка)
        /// </summary>
        public DateTime? StartScan { get; set; }

        /// <summary>
        /// Время окончания сканирования бланков аудитории(последнего бланка)
        /// </summary>
        public DateTime? EndScan { get; set; }
    }
}
