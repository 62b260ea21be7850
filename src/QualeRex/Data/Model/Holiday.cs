/*
 * Holiday entry keyed by its DateTime, so the table holds at most one row per date value; GetKeys
 * and Id both expose that same date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    [Table("Holidays")]
    public class Holiday
    {
        [System.ComponentModel.DataAnnotations.Key]
        public DateTime Date { get; set; }
        [StringLength(128)]
        public string Name { get; set; }

        public object[] GetKeys()
        {
            return new object[] { Date };
        }

        public DateTime Id => Date;
    }
}
