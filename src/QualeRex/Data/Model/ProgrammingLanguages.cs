/*
 * One programming language value for an uploaded software record; rows sharing an
 * UploadedDataKegeSoftwareId together form that record's list of languages.
 */
using Evvetia.ProtocolEntities.Enums;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    [Table("UploadedDataProgrammingLanguages")]
    public class ProgrammingLanguages
    {
        [Key]
        public int Id { get; set; }

        public int UploadedDataKegeSoftwareId { get; set; }
        [ForeignKey(nameof(UploadedDataKegeSoftwareId))]
        public UploadedDataKegeSoftware UploadedDataKegeSoftware { get; set; }

        public ProgrammingLanguage Value { get; set; }
    }
}
