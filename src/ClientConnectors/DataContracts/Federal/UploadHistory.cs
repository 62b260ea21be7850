using System;
using System.Runtime.Serialization;

using Evvetia.Common.Infrastructure.Enums;

namespace ClientConnectors.DataContracts.Federal
{
    /// <summary>
    /// One upload-history row for a subject, auditorium and station. ActUploded and ProtocolUploded
    /// are nullable dates, so null stands for no recorded upload. The matching DataId and state
    /// members are also nullable and can be null independently.
    /// </summary>
    [DataContract]
    public class UploadHistory
    {
        /// <summary>
        /// Название экзамена
        /// </summary>
        [DataMember]
        public string SubjectName { get; set; }
        /// <summary>
        /// Код экзамена
        /// </summary>
        [DataMember]
        public int SubjectCode { get; set; }
        /// <summary>
        /// Дата проведения
        /// </summary>
        [DataMember]
        public DateTime? SeatingDate { get; set; }
        /// <summary>
        /// Название аудитории
        /// </summary>
        [DataMember]
        public string AuditoriumName { get; set; }
        /// <summary>
        /// Код аудитории
        /// </summary>
        [DataMember]
        public int AuditoriumCode { get; set; }
        /// <summary>
        /// Авторизован ли на экзамен
        /// </summary>
        [DataMember]
        public bool IsSeating { get; set; }
        /// <summary>
        /// Авторизован на резерв
        /// </summary>
        [DataMember]
        public bool IsReserve { get; set; }
        /// <summary>
        /// Тип станции
        /// </summary>
        [DataMember]
        public StationType StationType { get; set; }
        /// <summary>
        /// Номер места
        /// </summary>
        [DataMember]
        public int? PositionNumber { get; set; }
        /// <summary>
        /// Загружены ли акты по данной технологии
        /// </summary>
        [DataMember]
        public DateTime? ActUploded { get; set; }
        /// <summary>
        /// Загружены ли протоколы по данной технологии
        /// </summary>
        [DataMember]
        public DateTime? ProtocolUploded { get; set; }
        /// <summary>
        /// Создан ли ключ для станции рцои ппе
        /// </summary>
        [DataMember]
        public bool KeyCreated { get; set; }
        /// <summary>
        /// Пройдена ифнормацинная контрольная точка подгтовки станции
        /// </summary>
        [DataMember]
        public bool IsControlTechPrepareComplete { get; set; }
        /// <summary>
        /// Hash компьютера
        /// </summary>
        [DataMember]
        public string ComputerUniqueHash { get; set; }
        /// <summary>
        /// Комментарий - место привязки
        /// </summary>
        [DataMember]
        public string Place { get; set; }
        /// <summary>
        /// Идентификатор загруженных актов происходила последняя попытка загрузки актов
        /// </summary>
        [DataMember]
        public int? ActUploadedDataId { get; set; }
        /// <summary>
        /// Идентификатор загруженных протоколов
        /// </summary>
        [DataMember]
        public int? ProtocolUploadedDataId { get; set; }
        /// <summary>
        /// Дата экзамена
        /// </summary>
        [DataMember]
        public DateTime ExamDate { get; set; }
        /// <summary>
        /// State of the act upload, or null when the reply carries none. Read it together with
        /// ActUploadedDataId and ActUploded.
        /// </summary>
        [DataMember]
        public UploadedDataStatus? ActUplodeState { get; set; }
        /// <summary>
        /// Same for protocols, read together with ProtocolUploadedDataId and ProtocolUploded.
        /// </summary>
        [DataMember]
        public UploadedDataStatus? ProtocolUplodeState { get; set; }
        /// <summary>
        /// АИСf/ППЭ
        /// </summary>
        [DataMember]
        public int TechnologyCode { get; set; }
    }
}
