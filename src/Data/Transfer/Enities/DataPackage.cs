using System;
using System.Collections.Generic;
using Evvetia.Common.Infrastructure.Enums;

namespace Data.Transfer.Enities
{
    /// <summary>
    /// Metadata of a package made by a station program (scan station, KEGE station): what it holds,
    /// for which exam and station, per-auditorium counts, and the MD5 of its payload.
    /// </summary>
    public class DataPackage
    {
        public TypeFile File { get; set; }

        public DateTime CreateDate { get; set; }

        /// <summary>Exam date as "dd.MM.yyyy".</summary>
        public string ExamDate { get; set; }

        public int SubjectCode { get; set; }

        public string SubjectName { get; set; }

        public int RegionCode { get; set; }

        public int MsuCode { get; set; }

        public int StationCode { get; set; }

        public List<IAuditoryPackage> Auditorium { get; set; }

        /// <summary>MD5 of the payload that follows the metadata, as 32 lower-case hex digits.</summary>
        public string Hash { get; set; }
    }
}
