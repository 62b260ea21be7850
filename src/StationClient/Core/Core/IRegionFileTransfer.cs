/*
 * Contract for sending files to the regional server: header, data chunks, final chunk, deletion
 * and the list of items to send. Every method takes the regional service to use, so the caller
 * picks the connection.
 */
using System;
using System.Collections.Generic;

using StationClient.Core.CheckConnectors;
using StationClient.Core.DatabaseEntities;

using ClientConnectors.Connectors;

using RegionService.Infrastructure.Dto;

using RegionService.Interfaces;

namespace StationClient.Core.Core
{
    /// <summary>Интерфейс передачи файлов на региональный сервер</summary>
    public interface IRegionFileTransfer
    {
        /// <summary>
        /// Returns the transfer status and hands back the server's reply to the header through the
        /// out parameter.
        /// </summary>
        TransferStatus SendHeader(HeaderDto header, out HeaderRequestDto request, IRegionService connector);

        void SendLastChunk(Guid dataId, IRegionService connector);

        TransferStatus SendChunkData(TransferPakageDto dto, IRegionService connector);

        void DeleteFile(Guid dataId, IRegionService connector);

        IEnumerable<FileTransferInfo> GetItemsToSend(IRegionService connector);
    }
}
