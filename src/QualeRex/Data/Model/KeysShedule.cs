/*
 * Link table joining schedules and keys. Both foreign keys are nullable, so a row can exist with
 * either side unset, and both navigations are virtual for lazy loading.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Evvetia.Common.Infrastructure.Enums;

namespace QualeRex.Data.Model
{
    [Table(nameof(KeysShedule))]
    public class KeysShedule : BaseTable
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public override int Id { get; set; }
        [ForeignKey(nameof(SheduleId))]
        public virtual Shedules Shedule { get; set; }
        public int? SheduleId { get; set; }

        [ForeignKey(nameof(KeyId))]
        public virtual Keys Key { get; set; }
        public int? KeyId { get; set; }
    }
}
