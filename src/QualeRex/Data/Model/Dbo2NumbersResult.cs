/*
 * Pairs a Number, which serves as its key, with a DboStatisticId; it has no Table attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace QualeRex.Data.Model
{
    public class Dbo2NumbersResult
    {
        [Key]
        public string Number { get; set; }
        public int DboStatisticId { get; set; }

    }
}
