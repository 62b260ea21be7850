using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Статистика ВО
    /// </summary>
    [Table("DboStatistics")]
    public class DboStatistics
    {
        /// <summary>
        /// The list is created here so code can add numbers to a new record without a null check;
        /// the setter is private, so the list can be filled but not replaced.
        /// </summary>
        public DboStatistics()
        {
            DboNumbers = new List<DboNumbers>();
        }

        /// <summary>
        /// Внутренний код
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        /// <summary>
        /// ППЭ
        /// </summary>
        [ForeignKey("StationId")]
        public virtual Stations Station { get; set; }
        /// <summary>
        /// Код ППЭ
        /// </summary>
        public int StationId { get; set; }
        /// <summary>
        /// Дата бланков
        /// </summary>
        [Required]
        public DateTime Date { get; set; }
        /// <summary>
        /// Номера(список)
        /// </summary>
        public List<DboNumbers> DboNumbers { get; private set; }

        /// <summary>
        /// Бланки какой даты
        /// </summary>
        public BlankKind BlankType { get; set; }
        /// <summary>
        /// Статус распечатки
        /// </summary>
        public DboStatisticsStatus PrintStatus { get; set; }
    }
}
