/*
 * Maps each number held by a package to the FullPackageNumbers table, linking it to its
 * FullPackage through FullPackageId and, optionally, to a Keys row through KeyId. The database's
 * unique index covers package plus number, while in-memory equality compares package, subject and
 * number.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    [Table("FullPackageNumbers")]
    public class FullPackageNumbers : BaseTable
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public override int Id { get; set; }

        [ForeignKey("FullPackageId")]
        public FullPackage FullPackage { get; set; }
        
        /// <summary>
        /// FullPackageId and EvvetiaNumber together form a unique index, so one package cannot hold the
        /// same number twice.
        /// </summary>
        [Index("UX_FullPackageNumbers_Station", IsUnique = true, Order = 0)]
        public int FullPackageId { get; set; }
        
        public int SubjectCode { get; set; }

        [Required]
        [MaxLength(32)]
        [Index("UX_FullPackageNumbers_Station", IsUnique = true, Order = 1)]
        public string EvvetiaNumber { get; set; }

        public int? KeyId { get; set; }

        [ForeignKey("KeyId")]
        public Keys Key { get; set; }

        public int? AuditoryCode { get; set; }

        [StringLength(64)] 
        public string ComputerUniqueHash { get; set; }

        /// <summary>
        /// Equality uses FullPackageId, SubjectCode and EvvetiaNumber, ignoring Id, key, room code and
        /// computer hash.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as FullPackageNumbers;
            return other != null && Equals(other);
        }

        protected bool Equals(FullPackageNumbers other)
        {
            // SubjectCode is compared here but is not in the unique index, so two rows differing
            // only in subject are unequal in memory yet still collide in the database.
            return FullPackageId == other.FullPackageId && SubjectCode == other.SubjectCode && string.Equals(EvvetiaNumber, other.EvvetiaNumber);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The hash reads settable properties, so changing FullPackageId, SubjectCode or
                // EvvetiaNumber while the object is in a hashed collection leaves it stored under
                // a stale hash.
                var hashCode = FullPackageId;
                hashCode = (hashCode * 397) ^ SubjectCode;
                // A null EvvetiaNumber contributes 0, so it stays consistent with string.Equals.
                hashCode = (hashCode * 397) ^ (EvvetiaNumber != null ? EvvetiaNumber.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(FullPackageNumbers left, FullPackageNumbers right)
        {
            // This resolves to the static object.Equals, which treats two nulls as equal and a
            // single null as unequal before calling the Equals override.
            return Equals(left, right);
        }

        public static bool operator !=(FullPackageNumbers left, FullPackageNumbers right)
        {
            return !Equals(left, right);
        }
    }
}
