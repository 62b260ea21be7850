// Stand-in for the federal portal's FullPackages.svc, at the address GetFullPackageUrl gives.
using System;
using System.ServiceModel;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;
using Evvetia.DataTransfer;
using RegionService.Infrastructure.Dto;

namespace StandInServers.Services
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public partial class FullPackagesService : IFullPackages
    {
        private readonly StandIn _standIn;

        public FullPackagesService(StandIn standIn)
        {
            _standIn = standIn;
        }

        /// <summary>The full-package host is up whenever the stand-in runs.</summary>
        public ServerConnectionState ClientCanConnect() => ServerConnectionState.Connected;
    }
}
