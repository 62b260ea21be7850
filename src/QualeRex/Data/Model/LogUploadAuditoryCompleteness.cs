/*
 * Per-subject, per-auditory line of an upload confirmation, flagging whether the auditory was
 * assigned and whether it was sent, with an optional comment.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    public class LogUploadAuditoryCompleteness
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        [ForeignKey(nameof(LogUploadConfirmationId))]
        public virtual LogUploadConfirmation LogUploadConfirmation { get; set; }
        /// <summary>
        /// Non-nullable, so each line must belong to a LogUploadConfirmation.
        /// </summary>
        public int LogUploadConfirmationId { get; set; }
        public int SubjectCode { get; set; }
        public int AuditoryCode { get; set; }
        public bool HasBeenAssigned { get; set; }
        public bool HasBeenSent { get; set; }
        public string Comment { get; set; }
    }
}
