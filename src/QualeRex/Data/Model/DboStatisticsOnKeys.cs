using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Статистика по ВО через ключи
    /// </summary>
    [Table("DboStatisticsOnKeys")]
    public class DboStatisticsOnKeys
    {
        /// <summary>
        /// Внутренний код
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        /// <summary>
        /// Ключ
        /// </summary>
        [ForeignKey("KeyId")]
        public Keys Key { get; set; }
        /// <summary>
        /// Код ключа
        /// </summary>
        public int KeyId { get; set; }
        /// <summary>
        /// Статистика ВО
        /// </summary>
        [ForeignKey("DboStatisticId")]
        public DboStatistics DboStatistic { get; set; }
        /// <summary>
        /// Код статистики ВО
        /// </summary>
        public int DboStatisticId { get; set; }
    }
}
