using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Software of a KEGE station named in uploaded data; its languages are rows of
    /// ProgrammingLanguages.
    /// </summary>
    [Table("UploadedDataKegeSoftware")]
    public class UploadedDataKegeSoftware
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
    }
}
