/*
 * Order query for one region, exam and subject, holding copy counts for two kit kinds, a pack
 * count, a sent quantity, optional technology, status and type codes, and optional create and
 * update times. QueryId is a GUID separate from the database-generated Id.
 */
using Evvetia.Entities.Packages;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    public class Queries
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        public Guid QueryId { get; set; }
        /// <summary>
        /// Дата проведения экзамена
        /// </summary>
        public DateTime ExamDate { get; set; }
        public Subject Subject { get; set; }
        /// <summary>
        /// The attribute names the Subject navigation, linking SubjectCode to it; RegionCode is
        /// tied to Region the same way.
        /// </summary>
        [ForeignKey("Subject")]
        public int SubjectCode { get; set; }
        public int ExamGlobalID { get; set; }
        public Regions Region { get; set; }
        [ForeignKey("Region")]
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
