using System;
using System.Runtime.Serialization;

namespace ClientConnectors.DataContracts.Federal
{
    /// <summary>
    /// One entry in a status history. IsCancel and IsFailed are separate flags, and every date is
    /// nullable, so a missing date arrives as null.
    /// </summary>
    [DataContract]
    public class StatusHistory
    {
        [DataMember]
        public string StatusName { get; set; }

        [DataMember]
        public DateTime? CreateDate { get; set; }

        [DataMember]
        public string Fio { get; set; }

        /// <summary>
        /// Был ли отменен статус
        /// </summary>
        [DataMember]
        public bool IsCancel { get; set; }

        /// <summary>
        /// Дата начала выполнения
        /// </summary>
        [DataMember]
        public DateTime? StartDateTime { get; set; }
        /// <summary>
        /// Дата выполнения
        /// </summary>
        [DataMember]
        public DateTime? LastDateTime { get; set; }
        /// <summary>
        /// Имел ли статус результат отмены или ошибки
        /// </summary>
        [DataMember]
        public bool IsFailed { get; set; }
    }
}
