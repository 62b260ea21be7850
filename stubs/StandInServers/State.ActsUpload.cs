// Stand-in for the federal portal and regional centre (РЦОИ) servers: what the acts upload page leaves
// there and reads back (exam statuses, acts, journals and protocols, registered versions, the tokens
// appointed to exams, "all packages sent").
using System;
using System.Collections.Generic;
using System.Linq;
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.ProtocolEntities.Enums;

namespace StandInServers
{
    public partial class State
    {
        /// <summary>Statuses stations sent (SendExamStatus), one entry per status; cancelling marks the last one.</summary>
        public List<SentStatus> SentStatuses { get; set; } = new List<SentStatus>();

        /// <summary>Acts, journals and protocols stations sent (SendAct); each file is acts/&lt;Id&gt;.dat in the data folder.</summary>
        public List<SentReport> SentReports { get; set; } = new List<SentReport>();

        /// <summary>
        /// Software versions the portal registered (GetVersions): by default every kind of station at the version of
        /// this build.
        /// </summary>
        public List<SoftVersionDto> SoftVersions { get; set; } = Enum.GetValues(typeof(StationType)).Cast<StationType>().Distinct()
            .Select(t => new SoftVersionDto { StationType = t, Version = typeof(SoftVersionDto).Assembly.GetName().Version.ToString(), CreateDate = new DateTime(2025, 1, 1) })
            .ToList();

        /// <summary>Tokens appointed to exams (GetAppointedCertificates).</summary>
        public List<AppointedCertificate> AppointedCertificates { get; set; } = new List<AppointedCertificate>();

        /// <summary>«Все пакеты сформированы и отправлены в РЦОИ», per station and exam date.</summary>
        public List<StationComplete> StationCompletes { get; set; } = new List<StationComplete>();
    }

    public class SentStatus
    {
        public int RegionCode { get; set; }

        public int StationCode { get; set; }

        public DateTime ExamDate { get; set; }

        public int StatusId { get; set; }

        public string Fio { get; set; }

        public DateTime Sent { get; set; }

        public bool IsCancel { get; set; }
    }

    /// <summary>
    /// One file a station sent. A deleted one, or an act replaced by a later act of the same computer, stays listed
    /// (its hash counts as sent before) but leaves the upload history.
    /// </summary>
    public class SentReport
    {
        public int Id { get; set; }

        public int RegionCode { get; set; }

        public int StationCode { get; set; }

        public DateTime ExamDate { get; set; }

        public ReportTypes ReportTypes { get; set; }

        public bool IsAct { get; set; }

        public int SubjectCode { get; set; }

        public string SubjectName { get; set; }

        public int AuditoryCode { get; set; }

        public int PositionNumber { get; set; }

        public bool IsReserve { get; set; }

        public string ComputerUniqueHash { get; set; }

        public string Place { get; set; }

        public string FileName { get; set; }

        public string Hash { get; set; }

        public DateTime Sent { get; set; }

        public bool Replaced { get; set; }

        public DateTime? Deleted { get; set; }

        /// <summary>Computer hash of the station that deleted it.</summary>
        public string DeletedBy { get; set; }
    }

    public class AppointedCertificate
    {
        public int RegionCode { get; set; }

        public int StationCode { get; set; }

        public int SubjectCode { get; set; }

        public DateTime ExamDate { get; set; }

        public string SerialNumber { get; set; }

        public string Thumbprint { get; set; }

        public string RegNumber { get; set; }
    }

    public class StationComplete
    {
        public Guid StationId { get; set; }

        public DateTime ExamDate { get; set; }

        public DateTime CompleteDate { get; set; }
    }
}
