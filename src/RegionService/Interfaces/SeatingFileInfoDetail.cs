using System;
using Evvetia.Common.Infrastructure.Enums;
using RegionService.Infrastructure.Enums;

namespace RegionService.Interfaces
{
    /// <summary>
    /// Detail row for one auditory and file type of a station and subject, including the comments
    /// on the package and any note attached to it.
    /// </summary>
    public class SeatingFileInfoDetail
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
        /// Код аудитории
        /// </summary>          
        public int AuditoryCode { get; set; }

        /// <summary>
        /// Тип файла Blank/Dbf
        /// </summary>
        public TypeFile TypeFile { get; set; }         

        /// <summary>
        /// Количество участников экзамена
        /// </summary>
        public int? ParticipantCount { get; set; }

        /// <summary>
        /// Участники, которые писали работу
        /// </summary>
        public int? ParticipantInWork { get; set; }

        /// <summary>
        /// Количество бланков регистрации
        /// </summary>
        public int? WorkCount { get; set; }

        /// <summary>
        /// Количество ведомостей
        /// </summary>
        public int? VedomostCount { get; set; }

        /// <summary>
        /// Количество отсутствующих
        /// </summary>
        public int? AbsentCount { get; set; }

        /// <summary>
        /// Количество удаленных
        /// </summary>
        public int? DeletedCount { get; set; }

        /// <summary>
        /// Количество аннулированных бланков
        /// </summary>
        public int? AbortedCount { get; set; }

        /// <summary>
        /// Статус пакета
        /// </summary>
        public FileItemEntityDto Status { get; set; }

        /// <summary>
        /// Дата последнего изменения
        /// </summary>
        public DateTime? ChangeDate { get; set; }

        /// <summary>
        /// Comment supplied by the exam station.
        /// </summary>
        public string CommentPPE { get; set; }

        /// <summary>
        /// Comment set by the centre, for example through SetRCOIComment or when a package is sent
        /// for repeat.
        /// </summary>
        public string CommentRcoi { get; set; }

        public DateTime ExamDate { get; set; }

        public int? FormsCount { get; set; }

        public int? Dbo2 { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// Marks a package that has been deleted; the row stays in the detail list so it can still
        /// be shown.
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Package key to pass to the admin status operations; null when the row has no package.
        /// </summary>
        public Guid? Key { get; set; }

        /// <summary>
        /// NoteId and NoteValue are both null when no note is attached.
        /// </summary>
        public int? NoteId { get; set; }

        public string NoteValue { get; set; }
    }
}
