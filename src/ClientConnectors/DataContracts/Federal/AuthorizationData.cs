using System.Runtime.Serialization;

namespace ClientConnectors.DataContracts.Federal
{
    /// <summary>
    /// Reply to a station authorization. IsAuthorized and ExamSuccess report station and exam
    /// authorization separately, and each has its own message. IsAppointedExam and InvalidStation
    /// are independent flags.
    /// </summary>
    [DataContract]
    public class AuthorizationData
    {
        /// <summary>
        /// Сообщение сертификата
        /// </summary>
        [DataMember]
        public string MessageSert { get; set; }

        /// <summary>
        /// A reply that lacks this member deserializes it as 0.
        /// </summary>
        [DataMember]
        public int RegionCode { get; set; }

        /// <summary>
        /// Сообщение назначенного экзамена
        /// </summary>
        [DataMember]
        public string AppoindedExamMessage { get; set; }

        /// <summary>
        /// Назначен ли экзамен
        /// </summary>
        [DataMember]
        public bool IsAppointedExam { get; set; }

        /// <summary>
        /// Назначена ли станция
        /// </summary>
        [DataMember]
        public bool InvalidStation { get; set; }

        /// <summary>
        /// Удачно ли завершилась авторизация, если нет, то ошибку можно прочитать в <see cref="ExamMessage" />
        /// </summary>
        [DataMember]
        public bool IsAuthorized { get; set; }

        /// <summary>
        /// Данные ключа прав доступа, если они существуют
        /// </summary>
        [DataMember]
        public byte[] TokenKey { get; set; }

        /// <summary>
        /// Имя файла с правами доступа, если он существует, иначе пусто
        /// </summary>
        [DataMember]
        public string KeyName { get; set; }

        /// <summary>
        /// Удачно ли завершилась авторизация экзамена, если нет, то ошибку можно прочитать в <see cref="ExamMessage" />
        /// </summary>
        [DataMember]
        public bool ExamSuccess { get; set; }

        /// <summary>
        /// Сообщение об авторизации на экзамен
        /// </summary>
        [DataMember]
        public string ExamMessage { get; set; }

        /// <summary>
        /// Текст ошибки
        /// </summary>
        [DataMember]
        public string Exception { get; set; }

        /// <summary>
        /// Sent as a plain int, with no enum on this side.
        /// </summary>
        [DataMember]
        public int Color { get; set; }
    }
}
