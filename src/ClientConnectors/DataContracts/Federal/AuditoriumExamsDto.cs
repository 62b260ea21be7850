/*
 * Data contract carrying one auditorium's exam record between client and service: region and
 * station codes, the exam and subject, the auditorium, and participant and place counts. Every
 * property is a data member, so renaming one changes the serialized contract.
 */
using System;
using System.Runtime.Serialization;

using Scheduler.Core.Enums;

namespace ClientConnectors.DataContracts.Federal
{
    [DataContract]
    public class AuditoriumExamsDto
    {
        [DataMember]
        public int RegionCode { get; set; }
        [DataMember]
        public int StationCode { get; set; }
        [DataMember]
        public int ExamGlobalID { get; set; }
        [DataMember]
        public DateTime ExamDate { get; set; }
        [DataMember]
        public int SubjectCode { get; set; }
        [DataMember]
        public SubjectType SubjectType { get; set; }
        [DataMember]
        public string SubjectName { get; set; }
        [DataMember]
        public string AuditoriumName { get; set; }
        [DataMember]
        public int AuditoriumCode { get; set; }
        /// <summary>
        /// IsPreparation is an int, not a bool, and nothing here limits its range.
        /// </summary>
        [DataMember]
        public int IsPreparation { get; set; }
        [DataMember]
        public int ParticipantCount { get; set; }
        [DataMember]
        public int PlacesCount { get; set; }
        /// <summary>
        /// Nullable, so a record can be sent with no seating date set.
        /// </summary>
        [DataMember]
        public DateTime? SeatingDate { get; set; }
    }
}
