/*
 * Entity for an auditorium's exam and seating data, using the Id inherited from BaseTable with the
 * key and identity attributes restated. Its seating fields match AuditoriumBulk's by name and
 * type, but station and subject are foreign keys here rather than plain values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    public class AuditoriumExams : BaseTable
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public override int Id { get; set; }

        [ForeignKey("StationId")]
        public virtual Stations Station { get; set; }

        /// <summary>
        /// Not nullable, so every row must point to an existing Stations row.
        /// </summary>
        public int StationId { get; set; }

        public int ExamGlobalID { get; set; }
        public DateTime ExamDate { get; set; }

        [ForeignKey("SubjectCode")]
        public virtual Subject Subject { get; set; }

        /// <summary>
        /// Used as the foreign key to Subject, so each row must match an existing Subject key.
        /// </summary>
        public int SubjectCode { get; set; }
        public string AuditoriumName { get; set; }
        public int AuditoriumCode { get; set; }
        public int IsPreparation { get; set; }

        public int ParticipantCount { get; set; }
        public int PlacesCount { get; set; }
        public DateTime? SeatingDate { get; set; }
        public int VoicePlacesCount { get; set; }
        public int AuditoryType { get; set; }
        public int AppointPlaceCount { get; set; }
        public int LimitPotencial { get; set; }
        public bool NoPrintEvvetia { get; set; }
        public int AppointVoicePlaceCount { get; set; }
    }
}
