using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Staging rows for bulk loading EVVETIA numbers before they are moved on. The index on EvvetiaNumber
    /// speeds up matching during that move. Nothing enforces uniqueness, so the same number may
    /// arrive more than once.
    /// </summary>
    [Table("FullPackageNumbers_bulk")]
    public class FullPackageNumbersBulk
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }

        [StringLength(50)]
        [Index]
        public string EvvetiaNumber { get; set; }
        public int KeyId { get; set; }
        public int AuditoryCode { get; set; }
        [StringLength(100)]
        public string ComputerUniqueHash { get; set; }
        public int RegionCode { get; set; }
        public DateTime ExamDate { get; set; }
    }
}
