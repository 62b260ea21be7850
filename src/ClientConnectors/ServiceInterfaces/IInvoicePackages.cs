/*
 * WCF contract reached through InvoicePackagesConnector for invoices. It covers listing, reading,
 * creating, changing and deleting them, changing their status and package counts, downloading
 * package files in chunks, uploading a saved package, and reading exam and region lists.
 */
using RegionService.Infrastructure.Dto;
using System.ServiceModel;
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;

namespace ClientConnectors.ServiceInterfaces
{
  [ServiceContract]
  public interface IInvoicePackages
  {
    [OperationContract]
    FullPackagesResult<InvoiceDto[]> GetInvoices(InvoicesArg arg);

    [OperationContract]
    FullPackagesResult<InvoiceDto> GetInvoice(int invoceId);

    [OperationContract]
    FullPackageResult ChangeInvoiceSatatus(int invoceId, InvoiceInfoStatuses status);

    [OperationContract]
    FullPackageResult ChangeInvoice(int invoiceNumber, InvoicePackagesDto[] numbers);

    [OperationContract]
    TransferChunkDto GetFileChunk(int invoiceNumber, int packageNumber, int lastDownloadedChunk);

    [OperationContract]
    ExamDto[] GetExams();

    [OperationContract]
    RegionDto[] GetRegions();

    [OperationContract]
    FullPackagesResult<int> CreateInvoice(InvoiceDto invoiceDto);

    [OperationContract]
    FullPackageResult UploadSavedPackage(string packageNumber, byte[] package, string fileName);

    [OperationContract]
    FullPackageResult DeleteInvoice(int invoiceNumber);

    [OperationContract]
    FullPackageResult UpdatePackageCounts(int number, int package5Count, int package15Count);
  }
}
