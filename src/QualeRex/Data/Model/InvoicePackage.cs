/*
 * One package file attached to an invoice, with its number, optional region, copy count, server
 * path, hash, file length and optional transfer and download times.
 */
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;
using Evvetia.Entities.Packages;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
    [Table(nameof(InvoicePackage))]
    public class InvoicePackage
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        /// <summary>
        /// The attribute names InvoiceId, so this navigation and the InvoiceId column describe one
        /// relation; since InvoiceId is a non-nullable int, every package row must point at an
        /// invoice.
        /// </summary>
        [ForeignKey("InvoiceId")]
        public virtual Invoices Invoices { get; set; }
        public int InvoiceId { get; set; }
        /// <summary>
        /// Required makes a null package number fail validation before saving.
        /// </summary>
        [Required]
        public string PackageNumber { get; set; }
        public int? RegionCode { get; set; }
        //Количество экземпляров в результирующем пакете
        public int? NumbersCount { get; set; }
        //Расположение на ФЦТ сервере
        public string PackagePath { get; set; }
        //Hash пакета
        public string PackageHash { get; set; }
        //Длинна файла содержащего данные пакета
        public int FileLength { get; set; }
        //Дата передачи
        public DateTime? TransferDate { get; set; }
        public DateTime? DownloadDate { get; set; }
    }
}
