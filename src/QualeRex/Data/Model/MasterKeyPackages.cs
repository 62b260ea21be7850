/*
 * Record of a master key package per region, exam date and key type; PackageId stays null until an
 * identifier is assigned.
 */
using Evvetia.Crypto.Infrastructure;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    public class MasterKeyPackages
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        public int RegionCode { get; set; }
        public DateTime ExamDate { get; set; }
        public Guid? PackageId { get; set; }
        public KeyType KeyType { get; set; }
    }
}
