using System;
using System.Runtime.Serialization;

namespace ClientConnectors.DataContracts.Federal
{
    /// <summary>
    /// Upload state of a station. The four Min and Max dates bound the uploaded acts and protocols.
    /// They are not nullable, so an absent date arrives as DateTime.MinValue. The status arrays can
    /// be null, and LastStatuses is null when the reply carries no last status.
    /// </summary>
    [DataContract]
    public class UploadDataEntities
    {
        [DataMember]
        public DateTime ExamDate { get; set; }
        [DataMember]
        public string Fio { get; set; }
        /// <summary>
        /// Доступные статусы Вого пк/Рцои
        /// Статусы для кнопки Авторизоваться
        /// </summary>
        [DataMember]
        public int[] AvalibleStatuses { get; set; }
        /// <summary>
        /// Последний статус станции
        /// </summary>
        [DataMember]
        public int? LastStatuses { get; set; }
        /// <summary>
        /// Отключенные команды - статусы
        /// </summary>
        [DataMember]
        public int[] DisableStatuses { get; set; }
        /// <summary>
        /// Диапазон загруженнных Актов
        /// </summary>
        [DataMember]
        public DateTime UploadActsMin { get; set; }
        /// <summary>
        /// Диапазон загруженнных Протоколов
        /// </summary>
        [DataMember]
        public DateTime UploadProtocolsMin { get; set; }
        /// <summary>
        /// Диапазон загруженнных Актов
        /// </summary>
        [DataMember]
        public DateTime UploadActsMax { get; set; }
        /// <summary>
        /// Диапазон загруженнных Протоколов
        /// </summary>
        [DataMember]
        public DateTime UploadProtocolsMax { get; set; }
        /// <summary>
        /// Ошибка обновления таблиц статусов и команд
        /// </summary>
        [DataMember]
        public string ErrorText { get; set; }
    }
}
