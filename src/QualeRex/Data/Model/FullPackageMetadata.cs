/*
 * Maps each package's metadata to the FullPackageMetadata table, with a database-generated Id, a
 * unique PackageHash of at most 32 characters and one composite index ordered region, exam date,
 * subject. Equality and hash code use only PackageHash, RegionCode and ExamDate, so instances that
 * differ in Id or SubjectCode still compare equal.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    [Table("FullPackageMetadata")]
    public class FullPackageMetadata
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }

        [Index(IsUnique = true)]
        [MaxLength(32)] 
        public string PackageHash { get; set; }
        
        [Index("FullPackageMetadataRegionExamdete", Order = 1)]
        public int RegionCode { get; set; }
        
        [Index("FullPackageMetadataRegionExamdete", Order = 2)]
        public DateTime ExamDate { get; set; }
        
        [Index("FullPackageMetadataRegionExamdete", Order = 3)]
        public int SubjectCode { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as FullPackageMetadata;
            // The as cast yields null for a null or differently typed argument, which returns
            // false early, so the typed comparison never receives null.
            return other != null && Equals(other);
        }

        protected bool Equals(FullPackageMetadata other)
        {
            return string.Equals(PackageHash, other.PackageHash) && RegionCode == other.RegionCode &&
                   ExamDate.Equals(other.ExamDate);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (PackageHash != null ? PackageHash.GetHashCode() : 0);
                // With a null PackageHash and RegionCode 5 this step gives (0 * 397) ^ 5 = 5;
                // unchecked lets the multiplications wrap instead of throwing on overflow.
                hashCode = (hashCode * 397) ^ RegionCode;
                hashCode = (hashCode * 397) ^ ExamDate.GetHashCode();
                return hashCode;
            }
        }

        public static bool operator ==(FullPackageMetadata left, FullPackageMetadata right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(FullPackageMetadata left, FullPackageMetadata right)
        {
            return !Equals(left, right);
        }
    }
}
