using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Класс контактов организаций
    /// </summary>
    public class WorkerContacts : BaseTable
    {
        /// <summary>
        /// Id overrides the BaseTable key so it can carry Key and Identity mapping here. Region
        /// uses 0 for federal level and 1 to 99 for the region number on the first form sheet, but
        /// nothing enforces that range. StationId, SubjectCode, PositionID and ExamGlobalID are
        /// nullable, so a contact may lack a station, subject or exam. SubjectName and PositionName
        /// are stored alongside the codes and are not checked against them.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public override int Id { get; set; }
        /// <summary>
        /// GUID контакта
        /// </summary>
        public Guid? WorkerUid { get; set; }
        /// <summary>
        /// 0 - Федеральный
        ///.1...99 - Соответствует номеру региона на первом листе бланка
        /// </summary>
        public int Region { get; set; }
        /// <summary>
        /// Навигационное свойство для связи с pk таблицы Stations, контактами организаций
        /// </summary>
        [ForeignKey("StationId")]
        public virtual Stations Station { get; set; }
        /// <summary>
        /// fk Поля "Наименование пункта проведения ЕГЭ"(Stations)
        /// </summary>
        public int? StationId { get; set; }
        /// <summary>
        /// Фамилия
        /// </summary>
        public string Surname { get; set; }
        /// <summary>
        /// Имя
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Отчество
        /// </summary>
        public string SecondName { get; set; }
        /// <summary>
        /// ID роли
        /// </summary>
        public int? PositionID { get; set; }
        /// <summary>
        /// Роль
        /// </summary>
        public string PositionName { get; set; }
        /// <summary>
        /// Телефоны
        /// </summary>
        public string Phones { get; set; }
        /// <summary>
        /// Адреса электронной почты
        /// </summary>
        public string Mails { get; set; }
        /// <summary>
        /// ID Экзамена
        /// </summary>
        public int? ExamGlobalID { get; set; }
        /// <summary>
        /// Дата экзамена
        /// </summary>
        public DateTime? ExamDate { get; set; }
        /// <summary>
        /// Навигационное свойство для связи с pk таблицей Subject, предметами
        /// </summary>
        [ForeignKey("SubjectCode")]
        public virtual Subject Subject { get; set; }
        /// <summary>
        /// fk Поля "Код предмета"(Subject)
        /// </summary>
        public int? SubjectCode { get; set; }
        /// <summary>
        /// Название предмета
        /// </summary>
        public string SubjectName { get; set; }
    }
}
