/*
 * WCF contract for full packages: listing them, downloading a file in chunks, changing their
 * status and probing the connection.
 */
using System.ServiceModel;
using ClientConnectors.DataContracts.Federal;
using Evvetia.DataTransfer;
using RegionService.Infrastructure.Dto;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;

namespace ClientConnectors.ServiceInterfaces
{
  [ServiceContract]
  public interface IFullPackages
  {
    [OperationContract]
    TransferChunkDto GetFileChunk(FullPackageArgument argument, long lastDownloadedChunk);

    [OperationContract]
    FullPackageResult ChangeStatus(FullPackageArgument argument, FullPackageStatuses status);

    [OperationContract]
    ServerConnectionState ClientCanConnect();

    [OperationContract]
    FullPackagesResult<FullPackageDto[]>[] GetPackageDto(FullPackageArgument argument);

    [OperationContract]
    PdfArchivesDto GetPdfArchivesDto(int packageId);
  }
}
