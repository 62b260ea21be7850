/*
 * Data contract naming one exam by global id, subject code and name, and date. InvoiceDto embeds
 * it as its Exam.
 */
using System;
using System.Runtime.Serialization;

namespace ClientConnectors.DataContracts.Federal
{
    [DataContract]
    public class ExamDto
    {
        [DataMember]
        public int ExamGlobalID { get; set; }

        [DataMember]
        public int SubjectCode { get; set; }

        [DataMember]
        public DateTime ExamDate { get; set; }

        [DataMember]
        public string SubjectName { get; set; }

        /// <summary>
        /// ExamType is a plain int, not an enum, so any value deserializes.
        /// </summary>
        [DataMember]
        public int ExamType { get; set; }
    }
}
