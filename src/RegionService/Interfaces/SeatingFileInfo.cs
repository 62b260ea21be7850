using System;
using Evvetia.DataTransfer;
using RegionService.Infrastructure.Enums;

namespace RegionService.Interfaces
{
    /// <summary>
    /// Seating summary for one station and subject, with the counts reported for that pair.
    /// </summary>
    public class SeatingFileInfo
    {
        /// <summary>
        /// Код станции
        /// </summary>
        public int StationCode { get; set; }

        /// <summary>
        /// Код предмета
        /// </summary>
        public int SubjectCode { get; set; }

        /// <summary>
        /// Дата экзамена
        /// </summary>
        public DateTime? SeatingDate { get; set; }

        /// <summary>
        /// Количество аудиторий
        /// </summary>
        public int AuditoryCount { get; set; }

        /// <summary>
        /// Количество участников экзамена
        /// </summary>
        public int ParticipantCount { get; set; }

        /// <summary>
        /// Аудитории, в которых писали работу
        /// </summary>
        public int? AuditoryInWork { get; set; }

        /// <summary>
        /// Участники, которые писали работу
        /// </summary>
        public int? ParticipantInWork { get; set; }

        /// <summary>
        /// Количество бланков регистрации
        /// </summary>
        public int? WorkCount { get; set; }

        /// <summary>
        /// Количество бланков ответов №2
        /// </summary>
        public int? AnswerCount { get; set; }

        /// <summary>
        /// Количество ведомостей
        /// </summary>
        public int? VedomostCount { get; set; }

        /// <summary>
        /// Количество отсутствующих
        /// </summary>
        public int? AbsentCount { get; set; }

        /// <summary>
        /// Количество удаленых
        /// </summary>
        public int? DeletedCount { get; set; }

        /// <summary>
        /// Количество аннулированных
        /// </summary>
        public int? AbortedCount { get; set; }

        /// <summary>
        /// Статус пакета
        /// </summary>
        public FileItemEntityDto[] Status { get; set; }

        /// <summary>
        /// Дата последнего изменения
        /// </summary>
        public DateTime? ChangeDate { get; set; }

        /// <summary>
        /// Null means completeness has not been determined.
        /// </summary>
        public bool? IsStationComplete { get; set; }

        /// <summary>
        /// Transfer keys of the packages behind this row; these are the keys passed to the package
        /// status operations.
        /// </summary>
        public Guid[] TransferKey { get; set; }
    }
}
