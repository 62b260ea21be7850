/*
 * Count of participants not yet assigned for a region, exam and subject, with an optional wave
 * code.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    public class ParticipantsExams
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        public Regions Region { get; set; }
        /// <summary>
        /// The attribute names the Region navigation, tying RegionCode to Regions; SubjectCode is
        /// linked to Subject the same way below.
        /// </summary>
        [ForeignKey("Region")]
        public int RegionCode { get; set; }
        public int ExamGlobalID { get; set; }
        /// <summary>
        /// Дата проведения экзамена
        /// </summary>
        public DateTime ExamDate { get; set; }
        public Subject Subject { get; set; }
        [ForeignKey("Subject")]
        public int SubjectCode { get; set; }
        public int? WaveCode { get; set; }
        public int NotAssignmentParticipantsCount { get; set; }
    }
}
