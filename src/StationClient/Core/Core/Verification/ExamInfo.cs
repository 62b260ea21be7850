/*
 * Holds one exam's subject, dates, notes and transfer packages, and derives two validity checks
 * from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evvetia.Common.Utils;
using StationClient.Core.DatabaseEntities;

namespace StationClient.Core.Core.Verification
{
    public class ExamInfo
    {
        public string Subject { get; set; }
        public int SubjectCode { get; set; }
        public DateTime ExamDate { get; set; }
        public DateTime? SeatingDate { get; set; }
        public bool AuditoriumExamLoaded { get; set; }
        public string ExcludedAuditories { get; set; }
        public string Note { get; set; }
        public IEnumerable<FileTransferInfo> Packages { get; set; }

        public bool IsValid
        {
            get
            {
                // && binds first: true when the auditorium exam is loaded with no excluded
                // auditoriums, or otherwise when Note equals the code generated from ExamDate and
                // SubjectCode.
                return AuditoriumExamLoaded && string.IsNullOrEmpty(ExcludedAuditories) ||
                       string.Equals(Note, CodeGenerator.GeneratePackageValidationCode(ExamDate, SubjectCode));
            }
        }

        public bool PackagesIsValid
        {
            get
            {
                // Null or empty Packages give false; otherwise every auditory of every package
                // must be corrected, and a package with no auditories passes.
                if (Packages != null && Packages.Any())
                {
                    return Packages.All(p => p.Auditory.All(a => a.IsCorrected));
                }
                return false;
            }
        }
    }
}
