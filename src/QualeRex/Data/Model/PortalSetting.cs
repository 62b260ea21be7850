/*
 * Portal setting stored as a typed key with a string value of up to 255 characters, so callers
 * convert non-text settings themselves.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    [Table("PortalSettings")]
    public class PortalSetting : BaseTable
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public override int Id { get; set; }
        public PortalSettingType SettingType { get; set; }
        [StringLength(255)]
        public string Value { get; set; }
    }
}
