/*
 * Two data contracts for confirming a log upload. A confirmation carries dates and region and Ppe
 * codes, plus a list of completeness rows. Each row says, for one subject and auditory, whether it
 * was assigned and whether it was sent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ClientConnectors.DataContracts.Federal
{
    [DataContract]
    public class LogUploadAuditoryCompletenessDto
    {
        /// <summary>
        /// Holds the id of the owning confirmation, which LogUploadConfirmationDto itself does not
        /// expose.
        /// </summary>
        [DataMember]
        public int LogUploadConfirmationId { get; set; }

        [DataMember]
        public int SubjectCode { get; set; }

        [DataMember]
        public int AuditoryCode { get; set; }

        [DataMember]
        public bool HasBeenAssigned { get; set; }

        [DataMember]
        public bool HasBeenSent { get; set; }

        [DataMember]
        public string Comment { get; set; }
    }

    [DataContract]
    public class LogUploadConfirmationDto
    {
        [DataMember]
        public DateTime ConfirmDate { get; set; }

        [DataMember]
        public DateTime ExamDate { get; set; }

        [DataMember]
        public int Region { get; set; }

        [DataMember]
        public int Ppe { get; set; }

        /// <summary>
        /// The list may arrive null or empty, because nothing here fills it by default.
        /// </summary>
        [DataMember] 
        public List<LogUploadAuditoryCompletenessDto> LogUploadAuditoryCompletenesses { get; set; }
    }
}
