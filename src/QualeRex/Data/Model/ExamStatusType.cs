using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Типы статусов экзаменов
    /// </summary>
    [Table("ExamStatusTypes")]
    public class ExamStatusType : DictionaryEnumBase
    {
        /// <summary>
        /// Родительский записи
        /// </summary>
        public int? ParentStatus { get; set; }
        /// <summary>
        /// Предпологаемый начала проведения экзаменя
        /// </summary>
        public int PlannedStartTime { get; set; }
        /// <summary>
        /// Предпологаемый конец проведения экзаменя
        /// </summary>
        public int PlannedEndTime { get; set; }
    }
}
