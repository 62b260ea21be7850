/*
 * Flat copy of the ParticipantsExams columns in its own table, with no navigation properties or
 * foreign key attributes, so region and subject are plain codes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    [Table("ParticipantsExamsBulks")]
    public class ParticipantsExamsBulk
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        public int RegionCode { get; set; }
        public int ExamGlobalID { get; set; }
        /// <summary>
        /// Дата проведения экзамена
        /// </summary>
        public DateTime ExamDate { get; set; }
        public int SubjectCode { get; set; }
        public int? WaveCode { get; set; }
        public int NotAssignmentParticipantsCount { get; set; }
    }
}
