using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Статистика ВО 2.0
    /// </summary>
    [Table("Dbo2StatisticKey", Schema = "StationWeb")]
    public class Dbo2StatisticKey : BaseTable
    {
        /// <summary>
        /// Внутренний код
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public override int Id { get; set; }

        /// <summary>
        /// Ключи ВО
        /// </summary>
        [ForeignKey("Dbo2KeyId")]
        public virtual Dbo2Key Dbo2Key { get; set; }
        /// <summary>
        /// код ключей
        /// </summary>
        public int Dbo2KeyId { get; set; }

        /// <summary>
        /// Статистика ВО
        /// </summary>
        [ForeignKey("DboStatisticsId")]
        public virtual DboStatistics DboStatistics { get; set; }
        /// <summary>
        /// код статистики
        /// </summary>
        public int DboStatisticsId { get; set; }
    }
}
