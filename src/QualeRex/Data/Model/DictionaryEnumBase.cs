using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Базовый класс для перечислений
    /// </summary>
    public class DictionaryEnumBase : BaseTable
    {
        /// <summary>
        /// Внутренний код
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public override int Id { get; set; }
        /// <summary>
        /// Описание
        /// </summary>
        [Required]
        [StringLength(150)]
        public string Description { get; set; }
    }

    /// <summary>
    /// Типы записей действий
    /// </summary>
    [Table("ActionLogTypes")]
    public class ActionLogType : DictionaryEnumBase
    {

    }
}
