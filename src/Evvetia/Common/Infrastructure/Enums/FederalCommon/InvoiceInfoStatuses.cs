using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums.FederalCommon
{
    /// <summary>
    /// Status of a package request (invoice). Header, Part and Approve are the station's download
    /// steps; StationCommissionCreated marks packages handed to the commission.
    /// </summary>
    public enum InvoiceInfoStatuses
    {
        [Description("Новая")]
        New,
        [Description("В обработке")]
        InProcessing,
        [Description("Коммутация выполнена")]
        CommutationProcessed,
        [Description("Получены сведения о пакетах")]
        Header,
        [Description("Загружена частично")]
        Part,
        [Description("Загружена")]
        Approve,
        [Description("Передана члену ГЭК")]
        StationCommissionCreated,
        [Description("Завершена")]
        Complete,
        [Description("Сбой загрузки")]
        Fail,
        [Description("Ошибка")]
        Error,
        [Description("Исключена")]
        Exemption,
        [Description("Отменена")]
        Canceled
    }
}
