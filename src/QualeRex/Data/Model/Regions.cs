/*
 * Region entity keyed by a caller-supplied code, with name, time zone and file storage limit,
 * exposed to ABP through IEntity<int> by mapping Id and GetKeys to RegionCode.
 */
using System.ComponentModel;
using Volo.Abp.Domain.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    [Table(nameof(Regions))]
    public class Regions : IEntity<int>
    {
        public Regions()
        {
        }

        public Regions(int regionCode, string regionName)
        {
            RegionCode = regionCode;
            RegionName = regionName;
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Description("Код региона")]
        public int RegionCode { get; set; }
        [Required]
        [StringLength(150)]
        [Description("Региона")]
        public string RegionName { get; set; }
        public double TimeZone { get; set; }
        public long FileStorageLimit { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as Regions;
            return other != null && Equals(other);
        }

        protected bool Equals(Regions other)
        {
            // Only code and name are compared, so two instances that differ only in TimeZone or
            // FileStorageLimit count as equal.
            return RegionCode == other.RegionCode && string.Equals(RegionName, other.RegionName);
        }

        public override int GetHashCode()
        {
            // Multiplying the code by 397 before the XOR spreads the values; a null name
            // contributes 0, which matches Equals treating two null names as equal, so equal
            // objects hash alike.
            return RegionCode * 397 ^ (RegionName != null ? RegionName.GetHashCode() : 0);
        }

        public object[] GetKeys()
        {
            return new object[] { RegionCode };
        }

        public int Id => RegionCode;
    }
}
