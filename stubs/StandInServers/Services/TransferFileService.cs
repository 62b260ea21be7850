// Stand-in for the regional centre's (РЦОИ) TransferFileService.svc.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using RegionService.Infrastructure.Dto;
using RegionService.Infrastructure.Enums;
using RegionService.Interfaces;

namespace StandInServers.Services
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public partial class TransferFileService : ITransferFileService
    {
        private readonly StandIn _standIn;

        public TransferFileService(StandIn standIn)
        {
            _standIn = standIn;
        }

        public HeaderTransferFileDto[] SendHeaders(HeaderTransferFileDto[] header, bool deleteSource) => throw new NotSupportedException();

        public IEnumerable<HeaderTransferFileDto> GetAllTransferFiles(DateTime date) => throw new NotSupportedException();

        public DateTime[] GetFileDates() => throw new NotSupportedException();

        public Dictionary<int, string[]> GetUploadedFiles() => throw new NotSupportedException();

        public Dictionary<int, string[]> GetUploadedInternetPackages() => throw new NotSupportedException();

        public ServerFolderDto[] GetServerFolders() => throw new NotSupportedException();

        public ServerFileDto[] GetServerFiles(string directoryPath) => throw new NotSupportedException();

        public ServerFileDto[] GetServerInternetPackages(string directoryPath) => throw new NotSupportedException();

        public HashSet<int> GetAllStationCodes() => throw new NotSupportedException();

        public int[] DeleteFiles(int[] headerIds) => throw new NotSupportedException();

        public string GetLogin() => throw new NotSupportedException();
    }
}
