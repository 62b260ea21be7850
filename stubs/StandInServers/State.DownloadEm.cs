// Stand-in for the federal portal and regional centre (РЦОИ) servers: the package requests (invoices)
// of the download EM page.
using System;
using System.Collections.Generic;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;
using Evvetia.Entities.Packages;

namespace StandInServers
{
    public partial class State
    {
        /// <summary>Package requests the stations created; their package files are under invoices/.</summary>
        public List<Invoice> Invoices { get; set; } = new List<Invoice>();
    }

    public class Invoice
    {
        public int Number { get; set; }

        public int RegionCode { get; set; }

        public int StationCode { get; set; }

        public int ExamGlobalId { get; set; }

        public PackageType PackageType { get; set; }

        public int? Package5Count { get; set; }

        public int? Package15Count { get; set; }

        public string StationPhone { get; set; }

        public string StationEmail { get; set; }

        public string Comment { get; set; }

        /// <summary>New when created; then whatever the station reports, or Canceled by the operator.</summary>
        public InvoiceInfoStatuses Status { get; set; }

        public DateTime CreateDateUtc { get; set; }

        public List<InvoicePackage> Packages { get; set; } = new List<InvoicePackage>();
    }

    public class InvoicePackage
    {
        /// <summary>Unique over all requests; also the package file's name.</summary>
        public int Id { get; set; }

        public string Number { get; set; }

        /// <summary>Kits in the package, 5 or 15; none for a reserve pack of the commission member.</summary>
        public int? NumberCount { get; set; }

        public int Length { get; set; }

        /// <summary>MD5 of the file as made, which the station checks its download against.</summary>
        public string Hash { get; set; }
    }
}
