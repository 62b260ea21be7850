/*
 * Header of an upload confirmation for a Region and Ppe value and an exam date, owning the
 * per-auditory completeness lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    public class LogUploadConfirmation
    {
        public LogUploadConfirmation()
        {
            // Starting with an empty set lets callers add lines to a new confirmation without a
            // null check.
            LogUploadAuditoryCompletenesses = new HashSet<LogUploadAuditoryCompleteness>();
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        public DateTime ConfirmDate { get; set; }
        public DateTime ExamDate { get; set; }
        public int Region { get; set; }
        public int Ppe { get; set; }

        public virtual ICollection<LogUploadAuditoryCompleteness> LogUploadAuditoryCompletenesses { get; set; }
    }
}
