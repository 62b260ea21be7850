/*
 * Entity for the Dbo2Acts table in the StationWeb schema, holding one file entry per row. Each row
 * has region and station codes, a computer hash, a position number, a reserve flag, creation and
 * upload dates, and an MD5 string.
 */
using Evvetia.Common.Infrastructure;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Акты передачи ЭМ в ППЭ 2.0
    /// </summary>
    [Table("Dbo2Acts", Schema = "StationWeb")]
    public class Dbo2Acts : BaseTable
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public override int Id { get; set; }

        /// <summary>
        /// RegionCode and StationCode are plain ints with no navigation property, unlike Dbo2Key,
        /// which links to Stations.
        /// </summary>
        public int RegionCode { get; set; }

        public int StationCode { get; set; }

        [StringLength(100)]
        public string ComputerUniqueHash { get; set; }

        public int PositionNumber { get; set; }

        public bool IsReserve { get; set; }

        public System.DateTime CreateDate { get; set; }

        [StringLength(100)]
        public string Md5 { get; set; }

        public System.DateTime UploadedDate { get; set; }

        [StringLength(255)]
        public string FileName { get; set; }

        public bool IsDeleted { get; set; }
    }
}
