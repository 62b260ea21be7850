/*
 * Entity mapped to the Auditorium_bulk table, holding one flat row per auditorium with its
 * station, exam, subject and seating figures. It does not derive from BaseTable, so it declares
 * its own identity key. It keeps Region, StationCode and StationID as plain values with no
 * navigation properties, so nothing ties them to other tables.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
   [Table ("Auditorium_bulk")]
    public class AuditoriumBulk
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }

        // основные данные по аудитории
        public Guid AuditoriumId { get; set; }
        public int Region { get; set; }
        public int StationCode { get; set; }
        public Guid StationID { get; set; }
        public int ExamGlobalID { get; set; }
        public DateTime ExamDate { get; set; }
        public int SubjectCode { get; set; }
        public string SubjectName { get; set; }
        public string AuditoriumName { get; set; }
        public int AuditoriumCode { get; set; }
        public int IsPreparation { get; set; }

        // рассадка
        public int ParticipantCount { get; set; }
        public int PlacesCount { get; set; }
        /// <summary>
        /// Nullable, so a row can carry seating counts while its seating date is still unset.
        /// </summary>
        public DateTime? SeatingDate { get; set; }
        public int VoicePlacesCount { get; set; }
        public int AuditoryType { get; set; }
        public int AppointPlaceCount { get; set; }
        public int LimitPotencial { get; set; }
        public bool NoPrintEvvetia { get; set; }
        public int AppointVoicePlaceCount { get; set; }
    }
}
