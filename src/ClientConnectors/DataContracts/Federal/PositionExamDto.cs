/*
 * Data contract for one exam seating position at a station: subject, auditorium, position number
 * and whether it is a reserve, with a hash, participant count, auditory type and report data type.
 * ToString prints only the subject, auditorium, position and reserve fields.
 */
using System;
using System.Runtime.Serialization;
using Evvetia.ProtocolEntities.Enums;
using Scheduler.Core.Enums;

namespace ClientConnectors.DataContracts.Federal
{
    [DataContract]
    public class PositionExamDto
    {
        [DataMember]
        public int RegionCode { get; set; }
        [DataMember]
        public int StationCode { get; set; }

        [DataMember]
        public DateTime ExamDate { get; set; }
        [DataMember]
        public int SubjectCode { get; set; }

        [DataMember]
        public string SubjectName { get; set; }
        [DataMember]
        public int AuditoriumCode { get; set; }
        [DataMember]
        public int PositionNumber { get; set; }
        [DataMember]
        public bool IsReserve { get; set; }
        [DataMember]
        public string Hash { get; set; }
        [DataMember]
        public int ParticipantCount { get; set; }

        /// <summary>
        /// Kept separate from AuditoriumCode so the two can differ, and nothing here ties them
        /// together.
        /// </summary>
        [DataMember]
        public int AuditoriumCodeUploaded { get; set; }

        /// <summary>
        /// Тип аудитории: Компьютрная, инфомационная, 13.11
        /// </summary>
        [DataMember]
        public int AuditoryType { get; set; }

        [DataMember]
        public SubjectType SubjectType { get; set; }

        /// <summary>
        /// Declared as an interface, so any sequence can be assigned, and it may be null.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.IEnumerable<int> KeyExistOnSubject { get; set; }

        [DataMember]
        public ReportTypes DataType { get; set; }

        public override string ToString()
        {
            // SubjectType, counts, hash and DataType are left out, so two different positions can
            // print the same text.
            return $"SubjectCode - {SubjectCode}; AuditoriumCode - {AuditoriumCode}; PositionNumber - {PositionNumber}; IsReserve - {IsReserve}";
        }
    }
}
