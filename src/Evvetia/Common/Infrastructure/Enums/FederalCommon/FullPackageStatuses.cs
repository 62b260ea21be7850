using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums.FederalCommon
{
    /// <summary>
    /// Status of a full package. The station reports Download and OnClient to the server and then
    /// reads them back as Downloading and Downloaded, so those are one value each.
    /// </summary>
    public enum FullPackageStatuses
    {
        [Description("Ожидает загрузки")]
        WaitingLoad,
        [Description("Загрузка отменена")]
        LoadCancel,
        [Description("Загружается")]
        Downloading,
        [Description("Загружается")]
        Download = Downloading,
        [Description("Загружен")]
        Downloaded,
        [Description("Загружен")]
        OnClient = Downloaded,
        [Description("Загружен")]
        Loaded = Downloaded,
        [Description("Неверная контрольная сумма")]
        BadChecksum,
        [Description("Ошибка получения")]
        FailedGet,
        [Description("Ошибка")]
        Error,
        [Description("Распакован")]
        Unpacked,
        [Description("Сохранен")]
        Saved,
        [Description("Импортируется")]
        Imports,
        [Description("Импортирован")]
        Imported
    }
}
