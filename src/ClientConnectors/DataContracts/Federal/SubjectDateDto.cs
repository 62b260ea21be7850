/*
 * Data contract pairing a subject code and name with one exam date.
 */
using System;
using System.Runtime.Serialization;

namespace ClientConnectors.DataContracts.Federal
{
    [DataContract]
    public class SubjectDateDto
    {
        [DataMember]
        public int SubjectCode { get; set; }

        [DataMember]
        public string SubjectName { get; set; }

        [DataMember]
        public DateTime ExamDate { get; set; }
    }
}
