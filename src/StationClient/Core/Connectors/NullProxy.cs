/*
 * Stands in for IFullPackages without any remote calls. Its connection check reports a WCF
 * connection failure, and every other member throws NotImplementedException.
 */
namespace StationClient.Core.Connectors
{
    using ClientConnectors.DataContracts.Federal;
    using ClientConnectors.ServiceInterfaces;
    using Evvetia.Common.Infrastructure.Enums.FederalCommon;
    using Evvetia.DataTransfer;
    using RegionService.Infrastructure.Dto;
    using System;

    /// <summary>
    /// Класс заглушка. 
    /// </summary>
    public class NullProxy : IFullPackages
    {
        public TransferChunkDto GetFileChunk(FullPackageArgument argument, long lastDownloadedChunk)
        {
            throw new NotImplementedException();
        }
        public FullPackageResult ChangeStatus(FullPackageArgument argument, FullPackageStatuses status)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Returns a failure state instead of throwing, so a caller that checks connectivity first
        /// sees this stub as unreachable. Such a caller does not reach the members that throw.
        /// </summary>
        public ServerConnectionState ClientCanConnect()
        {
            return ServerConnectionState.CantConnectByWcfException;
        }

        public FullPackagesResult<FullPackageDto[]>[] GetPackageDto(FullPackageArgument argument)
        {
            throw new NotImplementedException();
        }

        public PdfArchivesDto GetPdfArchivesDto(int packageId)
        {
            throw new NotImplementedException();
        }
    }
}
