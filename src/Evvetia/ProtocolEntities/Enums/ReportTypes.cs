using System.ComponentModel;
using Evvetia.Common.Helpers;
using Evvetia.Common.Infrastructure.Enums;

namespace Evvetia.ProtocolEntities.Enums
{
    /// <summary>
    /// Kind of act, journal or protocol a station saved, and the kind of seat the key service
    /// lists. One kind per value, not flags: each member carries the StationType of the software
    /// that makes it as its custom value, and ActUploadSelector casts that value to StationType.
    /// </summary>
    public enum ReportTypes
    {
        /// <summary>
        /// Act of this program, the authorization station (ActStationClientReport).
        /// </summary>
        [Description("Акт технической готовности станции авторизации")]
        [Custom((int)StationType.StationAuthorize)]
        ActAuthorizeStation = 0,
        [Description("Журнал станции авторизации")]
        [Custom((int)StationType.StationAuthorize)]
        JournalAuthorizeStation = 1,
        /// <summary>
        /// Station in the head office (Штаб) of the exam point; it has no auditorium.
        /// </summary>
        [Description("Акт технической готовности станции Штаба ППЭ")]
        [Custom((int)StationType.StationPrint)]
        ActHeadStation = 2,
        [Description("Журнал станции Штаба ППЭ")]
        [Custom((int)StationType.StationPrint)]
        JournalHeadStation = 3,
        [Description("Акт технической готовности станции печати ЭМ")]
        [Custom((int)StationType.StationPrint)]
        ActPrintStation = 4,
        [Description("Акт технической готовности станции сканирования в ППЭ")]
        [Custom((int)StationType.StationScan)]
        ActScanStation = 5,
        /// <summary>
        /// KEGE stations stand one per participant's place, so several main ones share an
        /// auditorium; ActUploadSelector tells them apart by Place.
        /// </summary>
        [Description("Акт технической готовности станции КЕГЭ")]
        [Custom((int)StationType.StationCompletionProcedure)]
        ActKege = 6,
        [Description("Протокол станции КЕГЭ")]
        [Custom((int)StationType.StationCompletionProcedure)]
        ProtocolKegeStation = 7,
        [Description("Протокол станции записи устных ответов")]
        [Custom((int)StationType.StationScanProcedure)]
        ProtocolVoiceStation = 8,
        /// <summary>
        /// Seat of a reserve station in PositionExamDto.DataType.
        /// </summary>
        [Description("Резервная станция")]
        [Custom((int)StationType.StationAuthorize)]
        ReserveStation = 9,
        /// <summary>
        /// Seat of a reserve KEGE station in PositionExamDto.DataType.
        /// </summary>
        [Description("Резервная станция КЕГЭ")]
        [Custom((int)StationType.StationCompletionProcedure)]
        KegeReserveStation = 10
    }
}
