using Evvetia.Common.Infrastructure.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    /// <summary>
    /// Вычисляемая дата
    /// </summary>
    public class CalcDate
    {
        /// <summary>
        /// Код
        /// </summary>
        [Key]
        public DateTime? TargetDate { get; set; }
    }
}
