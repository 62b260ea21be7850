/*
 * Data contract for one invoice: its number, region and station, the exam it belongs to as an
 * ExamDto, the package type and status, station contacts, UTC create and close dates, and two
 * arrays of InvoicePackagesDto. Package5Count and Package15Count are nullable, so a count can be
 * absent rather than zero.
 */
using System;
using System.Runtime.Serialization;

using Evvetia.Entities.Packages;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;

namespace ClientConnectors.DataContracts.Federal
{
    [DataContract]
    public class InvoiceDto
    {
        [DataMember]
        public int Number { get; set; }

        [DataMember]
        public int RegionCode { get; set; }

        [DataMember]
        public string RegionName { get; set; }

        [DataMember]
        public int StationCode { get; set; }

        [DataMember]
        public ExamDto Exam { get; set; }

        [DataMember]
        public PackageType PackageType { get; set; }

        /// <summary>
        /// Packages and InvoicePackages are separate members of the same element type. The shown
        /// code does not say which one a caller fills.
        /// </summary>
        [DataMember]
        public InvoicePackagesDto[] Packages { get; set; }

        [DataMember]
        public InvoiceInfoStatuses Status { get; set; }

        [DataMember]
        public string Comment { get; set; }
        
        [DataMember]
        public int? Package5Count { get; set; }
        
        [DataMember]
        public int? Package15Count { get; set; }
        
        [DataMember]
        public string StationPhone { get; set; }
        
        [DataMember]
        public string StationEmail { get; set; }

        /// <summary>
        /// Данная накладная уже присутсвует на ЕР. Такое может быть, когда
        /// информация по ней для продублирования уже передана в ГЦОИ, но ещё не доставлена в РЦОИ
        /// </summary>
        [DataMember]
        public bool InvoiceDublicate { get; set; }

        /// <summary>
        /// Both dates are named as UTC, but the DateTime Kind is neither set nor checked here.
        /// </summary>
        [DataMember]
        public DateTime CreateDateUtc { get; set; }

        /// <summary>
        /// Nullable, so an invoice can be sent with no close date.
        /// </summary>
        [DataMember]
        public DateTime? CloseDateUtc { get; set; }

        [DataMember]
        public InvoicePackagesDto[] InvoicePackages { get; set; }
    }
}
