using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Номера ВО
    /// </summary>
    [Table("DboNumber")]
    public class DboNumbers
    {
        /// <summary>
        /// Номер ВО
        /// </summary>
        [Required]
        [Key]
        [StringLength(128)]
        public string Number { get; set; }
        /// <summary>
        /// Статистика ВО
        /// </summary>
        [ForeignKey("DboStatisticId")]
        public virtual DboStatistics DboStatistic { get; set; }
        /// <summary>
        /// Код статистики ВО
        /// </summary>
        public int? DboStatisticId { get; set; }
    }
}
