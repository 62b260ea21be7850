/*
 * Record of one uploaded file from a station: its name, file type, subject, auditory, sender IP,
 * optional exam date and log type. The LogType property maps to a column named
 * LogUploadDataTypeId, so raw SQL must use that column name.
 */
using Evvetia.Common.Infrastructure.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    [Table("LogUploadDatas")]
    public class LogUploadData
    {
        public LogUploadData()
        {
            // Date defaults to local time at construction; Entity Framework overwrites it with the
            // stored value when it loads a row.
            Date = DateTime.Now;
        }
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        public int StationCode { get; set; }
        /// <summary>
        /// RegionCode is nullable, so an upload can be saved without a region link.
        /// </summary>
        [ForeignKey("RegionCode")]
        public virtual Regions Region { get; set; }
        public int? RegionCode { get; set; }
        [StringLength(150)]
        public string IpAdress { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Дата экзамена
        /// </summary>
        public DateTime? ExamDate { get; set; }

        /// <summary>
        /// Тип добавляемой информации
        /// </summary>
        [EnumDataType(typeof(LogTypeUploadData))]
        [Column("LogUploadDataTypeId")]
        public LogTypeUploadData LogType { get; set; }
        /// <summary>
        /// Имя файла
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Тип файла
        /// </summary>
        public TypeFile FileType { get; set; }

        /// <summary>
        /// Код предмета
        /// </summary>
        public int SubjectCode { get; set; }
        /// <summary>
        /// Код аудитории
        /// </summary>
        public int AuditoryCode { get; set; }
    }
}
