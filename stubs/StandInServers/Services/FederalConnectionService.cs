// Stand-in for the federal portal's FederalConnectionService.svc: the connection checks and settings
// the station asks for, answered from the stand-in's state.
using System;
using System.ServiceModel;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.ServiceInterfaces;
using Evvetia.DataTransfer;
using Scheduler.Core.Enums;

namespace StandInServers.Services
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public partial class FederalConnectionService : IFederalCheckConnectionSerivce
    {
        private readonly StandIn _standIn;
        private readonly bool _reserve;

        public FederalConnectionService(StandIn standIn, bool reserve)
        {
            _standIn = standIn;
            _reserve = reserve;
        }

        public ServerConnectionState ClientCanConnect() => _standIn.FederalState(_reserve);

        public bool IsReserve() => _reserve;

        /// <summary>The reserve address of this stand-in and the attempt count from the state.</summary>
        public ReconnectSetting GetReconnectSetting() => ReconnectSettings(_standIn);

        /// <summary>The РЦОИ address for the stand-in's region; null for any other region.</summary>
        public RegionSettings GetRegionSettings(int regionNumber)
        {
            var known = _standIn.Store.Read(s => s.Region?.Code == regionNumber);
            return known ? new RegionSettings { Url = _standIn.RegionUrl, RegionNumber = regionNumber } : null;
        }

        public void LogCheckReserveConnection(string uri, int regionCode, int stationCode, DateTime checkDateTime)
        {
            _standIn.Store.Change(s => s.ReserveChecks.Add(new ReserveCheck
            {
                Uri = uri,
                RegionCode = regionCode,
                StationCode = stationCode,
                CheckDateTime = checkDateTime
            }));
        }

        public ExamType PortalType() => _standIn.Store.Read(s => s.PortalType);

        public string GetFullPackageUrl() => _standIn.FullPackagesUrl;

        public bool IsOldVersionMode() => _standIn.Store.Read(s => s.OldVersionMode);

        internal static ReconnectSetting ReconnectSettings(StandIn standIn)
        {
            return new ReconnectSetting
            {
                ReserveAddress = standIn.FederalReserveUrl,
                AttemptCount = standIn.Store.Read(s => s.ReconnectAttemptCount)
            };
        }
    }
}
