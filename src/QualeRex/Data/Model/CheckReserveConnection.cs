using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Проверка резерва соединения
    /// </summary>
    public class CheckReserveConnection
    {            
        /// <summary>
        /// Внутренний код
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        /// <summary>
        /// Uri клиента
        /// </summary>
        public string Uri { get; set; }
        /// <summary>
        /// Дата проверки
        /// </summary>
        public DateTime CheckDateTime { get; set; }
    }
}
