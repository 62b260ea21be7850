using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Пункты проведения экзамена. Other tables refer to a row by StationId, its generated key,
    /// not by the station code.
    /// </summary>
    [Table("Stations")]
    public class Stations : BaseTable
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public override int Id { get; set; }
    }
}
