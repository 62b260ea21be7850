/*
 * Entity for the Dbo2Key table in the StationWeb schema. Each row holds raw KeyData bytes with a
 * file name, creation date, computer number and hash, and links to Stations through StationId.
 * Dbo2StatisticKey rows refer to it by Dbo2KeyId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Ключи 2.0
    /// </summary>
    [Table("Dbo2Key", Schema = "StationWeb")]
    public class Dbo2Key : BaseTable
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public override int Id { get; set; }

        /// <summary>
        /// ППЭ
        /// </summary>
        [ForeignKey("StationId")]
        public virtual Stations Station { get; set; }
        /// <summary>
        /// Код ППЭ
        /// </summary>
        public int StationId { get; set; }
        [StringLength(100)]
        public string ComputerUniqueHash { get; set; }
        [StringLength(255)]
        public string FileName { get; set; }
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// Has no length attribute, unlike the string fields.
        /// </summary>
        public byte[] KeyData { get; set; }
        public int ComputerNumber { get; set; }
    }
}
