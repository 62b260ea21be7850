// Stand-in for the regional centre's (РЦОИ) RegionService.svc.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Evvetia.DataTransfer;
using FP.UrlManagement;
using RegionService.Infrastructure.Dto;
using RegionService.Infrastructure.Enums;
using RegionService.Interfaces;

namespace StandInServers.Services
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public partial class RegionalService : IRegionService
    {
        private readonly StandIn _standIn;

        public RegionalService(StandIn standIn)
        {
            _standIn = standIn;
        }

        /// <summary>The regional host is up whenever the stand-in runs.</summary>
        public ServerConnectionState ClientCanConnect() => ServerConnectionState.Connected;

        public HeaderRequestDto ClientSendHeader(HeaderDto header) => throw new NotSupportedException();

        public TransferStatus ClientSendChunkData(TransferPakageDto package) => throw new NotSupportedException();

        public void ClientSendLastChunk(Guid packageId) => throw new NotSupportedException();

        public TransferStatus DeleteFile(Guid dataId) => throw new NotSupportedException();

        public Guid[] GetItemsToSend(Guid stationId) => throw new NotSupportedException();

        public IEnumerable<FileTransferGeneration> GetFileGeneration(Guid stationId, IEnumerable<FileTransferGeneration> request) => throw new NotSupportedException();

        public DateTime? SendClientCompleteState(Guid stationId, DateTime examDate, bool isComplite) => throw new NotSupportedException();


        /// <summary>The clock of the machine the stand-in runs on.</summary>
        public DateTime GetServiceTime() => DateTime.Now;
    }
}
