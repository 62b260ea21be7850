/*
 * Datasource record for one auditorium at one station for one exam: region, station and exam
 * identifiers, exam date, subject details, auditorium name and code, and participant and place
 * counts. FileTransferInfoAuditoryExtensions matches these records to packages by AuditoriumCode.
 */
using Evvetia.Common.Services;
using Scheduler.Core.Enums;
using System;

namespace StationClient.Core.DatabaseEntities
{
    public class AuditoriumExam : DatasourceEnity
    {
        public int RegionCode { get; set; }
        public int StationCode { get; set; }
        public int ExamGlobalID { get; set; }
        public DateTime ExamDate { get; set; }
        public int SubjectCode { get; set; }
        public string SubjectName { get; set; }
        public SubjectType SubjectType { get; set; }
        public string AuditoriumName { get; set; }
        public int AuditoriumCode { get; set; }
        public int IsPreparation { get; set; }
        public int ParticipantCount { get; set; }
        public int PlacesCount { get; set; }
        /// <summary>
        /// Nullable, so a record can exist before any seating date is set.
        /// </summary>
        public DateTime? SeatingDate { get; set; }
    }
}
