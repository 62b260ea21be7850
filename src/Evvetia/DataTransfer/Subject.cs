using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Scheduler.Core.Enums;


namespace Evvetia.DataTransfer
{
    /// <summary>
    /// Scheduling subject keyed by Code; SubjectType has a private setter, so only the third
    /// constructor and deserialization set it.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Subject
    {
        public Subject()
        {

        }
        public Subject(int code, string name)
        {
            Code = code;
            Name = name;
        }

        public Subject(int code, string name, SubjectType subjectType)
        {
            Code = code;
            Name = name;
            SubjectType = subjectType;
        }
        [DataMember]
        public int Code { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public Scheduler.Core.Enums.SubjectType SubjectType { get; private set; }
    }
    //класс компаратор для поиска 
    public class SubjectEqualityCompare : IEqualityComparer<Subject>
    {
        /// <summary>
        /// Compares by Code only; a null on either side is never equal, even null to null.
        /// </summary>
        public bool Equals(Subject x, Subject y)
        {
            if (x == null || y == null)
                return false;
            return x.Code.Equals(y.Code);
        }

        public int GetHashCode(Subject obj)
        {
            // Throws on null, unlike Equals.
            return obj.Code.GetHashCode();
        }
    } 
}
