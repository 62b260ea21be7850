using System.Collections.Generic;

namespace Data.Transfer.Enities
{
    /// <summary>
    /// An auditorium's scanned blanks: expected participants, the absent, deleted and aborted ones,
    /// and each scanned document.
    /// </summary>
    public class AuditoryPackage : IAuditoryPackage
    {
        public int AuditoryCode { get; set; }

        public int ParticipantCount { get; set; }

        public int Absence { get; set; }

        public int Deleted { get; set; }

        public int Aborted { get; set; }

        public List<ScanDocument> ScanDocuments { get; set; } = new List<ScanDocument>();
    }
}
