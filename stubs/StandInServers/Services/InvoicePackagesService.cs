// Stand-in for the federal portal's InvocePackages.svc (the name as the client spells it).
using System;
using System.ServiceModel;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;
using RegionService.Infrastructure.Dto;

namespace StandInServers.Services
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public partial class InvoicePackagesService : IInvoicePackages
    {
        private readonly StandIn _standIn;

        public InvoicePackagesService(StandIn standIn)
        {
            _standIn = standIn;
        }


        /// <summary>
        /// Every operation of this service throws NotSupportedException, which WCF returns to the
        /// caller as a fault, where the portal's service answers with data.
        /// </summary>
        public FullPackagesResult<InvoiceDto> GetInvoice(int invoceId) => throw new NotSupportedException();


        public FullPackageResult ChangeInvoice(int invoiceNumber, InvoicePackagesDto[] numbers) => throw new NotSupportedException();


        public ExamDto[] GetExams() => throw new NotSupportedException();

        public RegionDto[] GetRegions() => throw new NotSupportedException();


        public FullPackageResult UploadSavedPackage(string packageNumber, byte[] package, string fileName) => throw new NotSupportedException();

        public FullPackageResult DeleteInvoice(int invoiceNumber) => throw new NotSupportedException();

        public FullPackageResult UpdatePackageCounts(int number, int package5Count, int package15Count) => throw new NotSupportedException();
    }
}
