/*
 * Invoice for one station and one exam, with a status, package type, comment, station contacts,
 * counts of two package kinds and a creation time. Its packages are reached through
 * InvoicePackages, each of which points back here through InvoiceId.
 */
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;
using Evvetia.Entities.Packages;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    [Table(nameof(Invoices))]
    public class Invoices
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        /// <summary>
        /// StationId is the non-nullable key behind this navigation, so each invoice must name a
        /// station.
        /// </summary>
        [ForeignKey("StationId")]
        public Stations Station { get; set; }
        public InvoiceInfoStatuses Status { get; set; }
        public PackageType PackageType { get; set; }
        /// <summary>
        /// код пункта
        /// </summary>
        public int StationId { get; set; }
        /// <summary>
        /// Same pattern as Station: ExamGlobalID carries the key and must always be set.
        /// </summary>
        [ForeignKey("ExamGlobalID")]
        public Exam Exam { get; set; }
        /// <summary>
        /// ID экзамена
        /// </summary>
        public int ExamGlobalID { get; set; }
        /// <summary>
        /// комментарий
        /// </summary>
        [StringLength(255)]
        public string Comment { get; set; }
        /// <summary>
        /// кол. пакетов №5
        /// </summary>
        public int? Package5Count { get; set; }
        /// <summary>
        /// кол. пакетов №1,№1Д
        /// </summary>
        public int? Package15Count { get; set; }
        /// <summary>
        /// телефон пункта
        /// </summary>
        public string StationPhone { get; set; }
        /// <summary>
        /// email пункта
        /// </summary>
        public string StationEmail { get; set; }
        public DateTime InvoiceCreate { get; set; }
        /// <summary>
        /// Virtual so Entity Framework can lazy-load the invoice's packages; no constructor creates
        /// the list, so it stays null until it is loaded or assigned.
        /// </summary>
        public virtual IList<InvoicePackage> InvoicePackages { get; set; }
    }
}
