using System;
using System.Runtime.Serialization;
using Evvetia.Common.WMI;
using Evvetia.ProtocolEntities.Enums;
using Scheduler.Core.Enums;

namespace Evvetia.ProtocolEntities.Acts
{
    /// <summary>
    /// Act of this authorization station itself, made on the acts page: the computer it runs on
    /// and its connection channels.
    /// </summary>
    [DataContract]
    [Serializable]
    public class ActStationClientReport : ActReport
    {
        public ActStationClientReport()
        {
            ReportTypes = ReportTypes.ActAuthorizeStation;
        }

        [DataMember]
        public ComputerInfo ComputerInfo { get; set; }

        /// <summary>
        /// The value ComputerUniqueHash was computed from.
        /// </summary>
        [DataMember]
        public string ComputerUniqueValue { get; set; }

        [DataMember]
        public string MainChanellType { get; set; }

        [DataMember]
        public string ReserveChanellType { get; set; }

        [DataMember]
        public ExamType ExamType { get; set; }

        /// <summary>
        /// Name under which the act is listed and sent, e.g.
        /// "ActAuthorizeStation_05_0123_2024-05-20_002.dat" for region 5, exam point 123, computer 2.
        /// </summary>
        public string GetReportName()
        {
            return $"{ReportTypes}_{RegionCode:00}_{StationCode:0000}_{ExamDate:yyyy-MM-dd}_{PositionNumber:000}.dat";
        }
    }
}
