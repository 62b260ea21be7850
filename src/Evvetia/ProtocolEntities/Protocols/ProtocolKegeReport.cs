using System;
using System.Runtime.Serialization;
using Evvetia.ProtocolEntities.Enums;

namespace Evvetia.ProtocolEntities.Protocols
{
    /// <summary>
    /// Protocol of a KEGE station for one auditorium place.
    /// </summary>
    [DataContract]
    [Serializable]
    public class ProtocolKegeReport : BaseReport
    {
        public ProtocolKegeReport()
        {
            ReportTypes = ReportTypes.ProtocolKegeStation;
        }

        /// <summary>
        /// Рабочее место в аудитории
        /// </summary>
        [DataMember]
        public string Place { get; set; }
    }
}
