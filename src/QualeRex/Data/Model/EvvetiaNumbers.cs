/*
 * Entity whose only column, a string, is also its primary key.
 */
using System.ComponentModel.DataAnnotations;

namespace QualeRex.Data.Model
{
    public class EvvetiaNumbers
    {
        [Key]
        public string EvvetiaNumber { get; set; }
    }
}
