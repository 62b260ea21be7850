/*
 * Base entity that gives derived tables an int identity key and implements IEntity<int>, whose
 * GetKeys returns that single Id.
 */
using Evvetia.Common.Infrastructure;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;

namespace QualeRex.Data.Model
{
    public class BaseTable : IEntity<int>
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public virtual int Id { get; set; }

        public object[] GetKeys()
        {
            return new object[] { Id };
        }
    }
}
