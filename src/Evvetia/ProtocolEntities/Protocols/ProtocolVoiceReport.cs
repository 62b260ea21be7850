using System;
using System.Runtime.Serialization;
using Evvetia.ProtocolEntities.Enums;

namespace Evvetia.ProtocolEntities.Protocols
{
    /// <summary>
    /// Protocol of a station recording oral answers for one auditorium place.
    /// </summary>
    [DataContract]
    [Serializable]
    public class ProtocolVoiceReport : BaseReport
    {
        public ProtocolVoiceReport()
        {
            ReportTypes = ReportTypes.ProtocolVoiceStation;
        }

        /// <summary>
        /// Рабочее место в аудитории
        /// </summary>
        [DataMember]
        public string Place { get; set; }
    }
}
