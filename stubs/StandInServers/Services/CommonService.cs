// Stand-in for the federal portal's CommonService.svc.
using System;
using System.ServiceModel;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.ServiceInterfaces;

namespace StandInServers.Services
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public partial class CommonService : ICommonService
    {
        private readonly StandIn _standIn;

        public CommonService(StandIn standIn)
        {
            _standIn = standIn;
        }

        public AuditoriumExamsDto[] GetAuditoriumExams(int regionCode, int stationCode, DateTime examDate) => throw new NotSupportedException();

        public ReconnectSetting GetReconnectSetting() => FederalConnectionService.ReconnectSettings(_standIn);
    }
}
