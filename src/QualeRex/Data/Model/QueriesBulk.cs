/*
 * Same columns as Queries in a separate table, without the Subject and Region navigations, so
 * subject and region codes are plain integers here.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    [Table("QueriesBulks")]
    public class QueriesBulk
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        /// <summary>
        /// QueryId is an ordinary column and not the key; Id stays the identity key, and nothing in
        /// this class makes QueryId unique, so several rows may share one.
        /// </summary>
        public Guid QueryId { get; set; }
        /// <summary>
        /// Дата проведения экзамена
        /// </summary>
        public DateTime ExamDate { get; set; }
        public int SubjectCode { get; set; }
        public int ExamGlobalID { get; set; }
        public int RegionCode { get; set; }
        public int? TechnologyCode { get; set; }
        public int? Code { get; set; }
        public int? OrderStatusCode { get; set; }
        public int? OrderTypeCode { get; set; }
        /// <summary>
        /// Кол. экземпляров ИК №1, №1-Д
        /// </summary>
        public int Quantity1 { get; set; }
        /// <summary>
        /// Кол. экземпляров ИК №2
        /// </summary>
        public int Quantity2 { get; set; }
        public int Packs { get; set; }
        public int SendedQuantity { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? UpdateDate { get; set; }
    }
}
