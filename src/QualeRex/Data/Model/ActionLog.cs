using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Evvetia.Common.Infrastructure.Enums;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Audit row for one action; the log is kept flat, so only Certificate, CheckReserveConnection
    /// and Region are real foreign keys. StationCode and ExamGlobalId are plain numbers and are not
    /// checked against any table. Date is the server clock and LocalTime is the client clock, which
    /// may be missing or differ. ActionType is stored as its integer in column ActionTypeId.
    /// </summary>
    [Table("ActionLog")]
    public class ActionLog : BaseTable
    {
        /// <summary>
        /// Внутренний код
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public override int Id { get; set; }
        /// <summary>
        /// Связанный сертификат
        /// </summary>
        [ForeignKey("CertificateId")]
        public virtual Certificates Certificate { get; set; }
        /// <summary>
        /// Код сертификата
        /// </summary>
        public int? CertificateId { get; set; }
        /// <summary>
        /// Результат действия
        /// </summary>
        [Required]
        public bool ActionResult { get; set; }
        /// <summary>
        /// Связанная запись о проверки и резервировании проверки
        /// </summary>
        [ForeignKey("CheckReserveConnectionId")]
        public virtual CheckReserveConnection CheckReserveConnection { get; set; }
        /// <summary>
        /// Связанная запись о проверке и резервировании соединения
        /// </summary>
        public int? CheckReserveConnectionId { get; set; }
        /// <summary>
        /// Код пункта
        /// </summary>
        public int StationCode { get; set; }
        /// <summary>
        /// Свяанный регион
        /// </summary>
        [ForeignKey("RegionCode")]
        public virtual Regions Region { get; set; }
        /// <summary>
        /// Код региона
        /// </summary>
        public int? RegionCode { get; set; }
        /// <summary>
        /// IP адрес машины
        /// </summary>
        [StringLength(150)]
        public string IpAdress { get; set; }
        /// <summary>
        /// Серверная дата действия
        /// </summary>
        public DateTime Date { get; set; }
        /// <summary>
        /// Локальная дата действия
        /// </summary>
        public Nullable<DateTime> LocalTime { get; set; }
        /// <summary>
        /// Дата экзамена для которро осуществялется действия
        /// </summary>
        public DateTime? ExamDate { get; set; }
        /// <summary>
        /// Глобальный идентификатор экзамена
        /// </summary>
        public int? ExamGlobalId { get; set; }
        /// <summary>
        /// Тип действия
        /// </summary>
        [EnumDataType(typeof(ActionLogTypes))]
        [Column("ActionTypeId")]
        public ActionLogTypes ActionType { get; set; }
    }
}
