// Stand-in for the federal portal's LogUploadDataService.svc.
using System;
using System.ServiceModel;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.Infrastructure.Enums;

namespace StandInServers.Services
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public partial class LogUploadDataService : ILogUploadDataService
    {
        private readonly StandIn _standIn;

        public LogUploadDataService(StandIn standIn)
        {
            _standIn = standIn;
        }

        public void CreateLog(LogTypeUploadData logType, DateTime examDate, int regionCode, int stationCode, string name, TypeFile typeFile, int subjectCode, int auditoryCode) => throw new NotSupportedException();

        public void ConfirmUpload(LogUploadConfirmationDto uploadConfirmation) => throw new NotSupportedException();
    }
}
