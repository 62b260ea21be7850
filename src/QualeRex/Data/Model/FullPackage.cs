using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Полные пакеты комплектов
    /// </summary>
    [Table("FullPackage")]
    public class FullPackage : BaseTable
    {
        /// <summary>
        /// An encrypted material package. PackageHash plus ExamDate plus SubjectCode must be
        /// unique, so the same package content may be reused only on another date or subject.
        /// Inserting a duplicate throws on save. PackageHash is at most 32 characters and is
        /// required. RegionCode is not part of that uniqueness.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public override int Id { get; set; }

        /// <summary>
        /// Stable external id made on the client when the object is created, so it exists before
        /// the database assigns Id; it has its own unique index.
        /// </summary>
        [Index(IsUnique = true)]
        public Guid FullPackageIdentity { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Хэш данных комплекта
        /// </summary>        
        [Index("UX_PackageHash_Date_Subject", 0, IsUnique = true)]
        [Required]
        [MaxLength(32)]
        public string PackageHash { get; set; } 
        ///<summary>
        ///Дата экзамена
        ///</summary>
        [Index("UX_PackageHash_Date_Subject", 1, IsUnique = true)]
        public DateTime ExamDate { get; set; }

        ///<summary>
        ///Код предмета
        ///</summary>
        [Index("UX_PackageHash_Date_Subject", 2, IsUnique = true)]
        public int SubjectCode { get; set; }

        /// <summary>
        /// Код региона
        /// </summary>
        public int RegionCode { get; set; }

        /// <summary>
        /// Полное имя пакета
        /// </summary>
        [StringLength(255)]
        public string FullPackageName { get; set; }
        /// <summary>
        /// Путь к хранению файлы комплекта
        /// </summary>
        [Required]
        public string PackagePath { get; set; }
        /// <summary>
        /// Подписанная длина пакета
        /// </summary>
        public long FileLength { get; set; }
        /// <summary>
        /// Статус обработки пакета
        /// </summary>
        public FullPackageStatuses Status { get; set; }
        /// <summary>
        /// Дата создания записи
        /// </summary>
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// Дата последней обработки пакета
        /// </summary>
        public DateTime? LastModifyDate { get; set; }

        /// <summary>
        /// Number of EVVETIA numbers tied to the package.
        /// </summary>
        public int EvvetiaCount { get; set; }
    }
}
