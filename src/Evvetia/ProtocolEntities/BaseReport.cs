using System;
using System.Runtime.Serialization;
using Evvetia.ProtocolEntities.Acts;
using Evvetia.ProtocolEntities.Enums;
using Evvetia.ProtocolEntities.Protocols;

namespace Evvetia.ProtocolEntities
{
    /// <summary>
    /// Header of a file a station saves (act, journal or protocol): which exam point, exam date,
    /// subject, auditorium and computer it belongs to, and which software version made it. A
    /// journal is a plain BaseReport; acts and protocols are the subclasses.
    /// </summary>
    [DataContract]
    [Serializable]
    [KnownType(typeof(ActReport))]
    [KnownType(typeof(ActStationClientReport))]
    [KnownType(typeof(ProtocolVoiceReport))]
    [KnownType(typeof(ProtocolKegeReport))]
    public class BaseReport
    {
        [DataMember]
        public ReportTypes ReportTypes { get; set; }

        [DataMember]
        public int RegionCode { get; set; }

        [DataMember]
        public int StationCode { get; set; }

        [DataMember]
        public DateTime ExamDate { get; set; }

        /// <summary>
        /// 0 and an empty name for a report that is not about one subject.
        /// </summary>
        [DataMember]
        public int SubjectCode { get; set; }

        [DataMember]
        public string SubjectName { get; set; }

        [DataMember]
        public int AuditoryCode { get; set; }

        /// <summary>
        /// Номер компьютера в ППЭ
        /// </summary>
        [DataMember]
        public int PositionNumber { get; set; }

        [DataMember]
        public bool IsReserve { get; set; }

        [DataMember]
        public string ComputerUniqueHash { get; set; }

        /// <summary>
        /// Full version of the software that made the report, e.g. "1.2.3.4".
        /// </summary>
        [DataMember]
        public string SoftVersion { get; set; }
    }
}
