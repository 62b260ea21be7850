using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums
{
    /// <summary>
    /// Kind of station that made an act or protocol. The server sends it in UploadHistory and
    /// SoftVersionDto, and each ReportTypes member carries one of these numbers as its custom
    /// value, so the numbers are fixed. UploadHistoryItem and ActUploadSelector name the kinds
    /// differently; only the scanning station is the same kind under both names.
    /// </summary>
    public enum StationType
    {
        [Description("Станция авторизации")]
        StationAuthorize = 1,
        [Description("Станция сканирования в ППЭ")]
        StationScan = 2,
        /// <summary>
        /// The name UploadHistoryItem uses for StationScan.
        /// </summary>
        [Description("Станция сканирования в ППЭ")]
        Scanning = StationScan,
        [Description("Станция печати ЭМ")]
        StationPrint = 3,
        [Description("Станция завершения процедуры")]
        StationCompletionProcedure = 4,
        [Description("Станция сканирования процедуры")]
        StationScanProcedure = 5,
        /// <summary>
        /// Spelled with a Cyrillic 'С', as the callers spell it.
        /// </summary>
        [Description("Станция члена ГЭК")]
        StateExamСommission = 6,
        /// <summary>
        /// Covers all subjects and has no protocol.
        /// </summary>
        [Description("Станция просмотра")]
        Review = 7,
        [Description("Станция участника")]
        Student = 8,
        [Description("Панель")]
        Panel = 9
    }
}
