using Evvetia.Common.Infrastructure.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Сертификаты
    /// </summary>
    [Table("Certificates")]
    public class Certificates : BaseTable
    {
        /// <summary>
        /// SerialNumber plus Thumbprint form the unique index UX_SerialNumThrumb, so the same
        /// certificate cannot be registered twice. Either field alone may repeat. Both are required
        /// and limited to 150 characters.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public override int Id { get; set; }

        /// <summary>
        /// Код региона
        /// </summary>
        [Description("Код региона")]
        public int RegionCode { get; set; }

        /// <summary>
        /// Серийный номер
        /// </summary>
        [Required]
        [Description("Серийный номер")]
        [StringLength(150)]
        [Index("UX_SerialNumThrumb", 0, IsUnique = true)]
        public string SerialNumber { get; set; }
        
        /// <summary>
        /// Hash сертификата
        /// </summary>
        [Required]
        [Description("Отпечаток")]
        [StringLength(150)]
        [Index("UX_SerialNumThrumb", 1, IsUnique = true)]
        public string Thumbprint { get; set; }

        /// <summary>
        /// Тип владельца сертификата
        /// </summary>
        [EnumDataType(typeof(WorkerTypes))]
        [Column("WorkerTypeId")]
        public WorkerTypes WorkerType { get; set; }

        /// <summary>
        /// Статус сертификата
        /// </summary>
        [EnumDataType(typeof(CertificateStatus))]
        [Column("CertificateStatusId")]
        public CertificateStatus CertificateStatus { get; set; }

        /// <summary>
        /// Рег. номер на портале открытых данных
        /// </summary>
        [StringLength(150)]
        public string RegNumber { get; set; }

        /// <summary>
        /// Токен пользователя
        /// </summary>
        [StringLength(150)]
        public string TokenSN { get; set; }

        /// <summary>
        /// Расписания по сертификату
        /// </summary>
         public virtual ICollection<Shedules> Shedules { get; set; }
    }
}
