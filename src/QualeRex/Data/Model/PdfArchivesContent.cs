/*
 * One file inside a PDF archive, giving the blank number and the file name it is stored under;
 * PdfArchiveId is non-nullable, so each entry belongs to an archive.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    [Table("PdfArchivesContents")]
    public class PdfArchivesContent
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        public int PdfArchiveId { get; set; }
        [ForeignKey(nameof(PdfArchiveId))]
        public PdfArchive PdfArchive { get; set; }
        /// <summary>
        /// Номер бланка
        /// </summary>
        [StringLength(50)]
        public string Number { get; set; }

        /// <summary>
        /// Имя файлов в папке
        /// </summary>
        [StringLength(255)]
        public string FileName { get; set; }
    }
}
