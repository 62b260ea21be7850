using System;
using System.Runtime.Serialization;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;

namespace ClientConnectors.ServiceInterfaces
{
    /// <summary>
    /// Версия класса из ЕР (ViewInvoices_view serviceRemote)
    /// </summary>
    [DataContract]
    public class InvoicesArg
    {
        /// <summary>
        /// This is the only property without [DataMember], so DataContractSerializer never sends or
        /// fills it. A value set here stays on the client.
        /// </summary>
        public int? InvoiceId { get; set; }
        
        /// <summary>
        /// Дата экзамена. При работе на ФР - фильтр по этой дате игнорируется.
        /// </summary>
        [DataMember]
        public DateTime? ExamDate { get; set; }

        /// <summary>
        /// Код субъекта. При работе на ФР обязателен
        /// </summary>
		[DataMember]
        public int? RegionCode { get; set; }

        /// <summary>
        /// Пункт проведения экзамена. При работе на ФР обязателен
        /// </summary>
		[DataMember]
        public int? StationCode { get; set; }

        /// <summary>
        /// Статус накладной. При отсутствии - не фильтруем
        /// </summary>
        [DataMember]
        public InvoiceInfoStatuses? InvoiceStatus { get; set; }
    }
}
