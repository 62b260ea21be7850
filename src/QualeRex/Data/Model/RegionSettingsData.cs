/*
 * Per-region URL setting keyed by a caller-supplied region code, with a save time and an IsCheck
 * flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    [Table("RegionSettings")]
    public class RegionSettingsData
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int RegionCode { get; set; }
        [StringLength(150)]
        public string Url { get; set; }
        public DateTime SaveDate { get; set; }
        public bool IsCheck { get; set; }
    }
}
