using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Загруженные на портал данные (acts and protocols); scan settings and auditorium scan counts
    /// refer to a row by UploadedDataId.
    /// </summary>
    [Table("UploadedData")]
    public class UploadedData : BaseTable
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public override int Id { get; set; }
    }
}
