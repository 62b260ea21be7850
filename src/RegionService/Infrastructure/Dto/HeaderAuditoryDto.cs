/*
 * Per-auditory counts of blanks, forms, participants, absences, violations, aborts, works and
 * answers, plus a comment. It is marked both DataContract and Serializable. Blank2Count is derived
 * from three stored counts rather than kept as a member of its own.
 */
using System;
using System.Runtime.Serialization;

namespace RegionService.Infrastructure.Dto
{
    [DataContract, Serializable]
    public class HeaderAuditoryDto
    {
        [DataMember]
        public int AuditoryCode { get; set; }
        [DataMember]
        public string AuditoryName { get; set; }
        [DataMember]
        public int RegistrationBlanks { get; set; }
        [DataMember]
        public int Blank1Count { get; set; }

        /// <summary>
        /// Has no DataMember and no backing field, so it is never serialized and is always
        /// recomputed; with sheet counts 3 and 2 and DopCount 1 it returns 6.
        /// </summary>
        public int Blank2Count => Blank2Sh1Count + Blank2Sh2Count + DopCount;

        [DataMember]
        public int Blank2Sh1Count { get; set; }
        [DataMember]
        public int Blank2Sh2Count { get; set; }
        [DataMember]
        public int DopCount { get; set; }
        [DataMember]
        public int VedomostCount { get; set; }
        [DataMember]
        public int FormsCount { get; set; }
        [DataMember]
        public int BadFormatCount { get; set; }
        [DataMember]
        public int ParticipantsCount { get; set; }
        /// <summary>
        /// This and the nullable counts below can be null, which keeps an unset value distinct from
        /// zero.
        /// </summary>
        [DataMember]
        public int? ParticipantsCountCorrection { get; set; }
        [DataMember]
        public int? Absent { get; set; }
        [DataMember]
        public int? Violation { get; set; }
        [DataMember]
        public int? Aborted { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public int? WorkCount { get; set; }
        [DataMember]
        public int? AnswerCount { get; set; }
    }
}
