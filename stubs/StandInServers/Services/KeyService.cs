// Stand-in for the federal portal's KeyService.svc.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.Entities;
using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.Infrastructure.Enums.Common;
using Evvetia.DataTransfer;
using Evvetia.ProtocolEntities;
using Evvetia.ProtocolEntities.Acts;
using Scheduler.Core.Enums;

namespace StandInServers.Services
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public partial class KeyService : IKeyService
    {
        private readonly StandIn _standIn;
        private readonly bool _reserve;

        public KeyService(StandIn standIn, bool reserve)
        {
            _standIn = standIn;
            _reserve = reserve;
        }

        public ServerConnectionState ClientCanConnect() => _standIn.FederalState(_reserve);

        /// <summary>The exam dates of the state, earliest first.</summary>
        public DateTime[] GetExamDates() => _standIn.Store.Read(s => s.ExamDates.OrderBy(d => d).ToArray());

        /// <summary>
        /// From here to the end, each operation only throws NotSupportedException in this stub,
        /// while the portal's service answers it.
        /// </summary>
        public RegionAdressResult TrySendSettings(string settings, bool confirmIncorrectAdress) => throw new NotSupportedException();

        public void ClearCache() => throw new NotSupportedException();

        public CertificateInfoDto[] GetAuthorizationInfo(int regionCode, int stationCode, DateTime examDate) => throw new NotSupportedException();

        public Tuple<int, int> GetGekInfo(int regionCode, int stationCode, DateTime examDate) => throw new NotSupportedException();

        public string[] GetFullPackages(int regionCode, int stationCode, DateTime examDate) => throw new NotSupportedException();

        public UserContextDto GetCertificateInfo() => throw new NotSupportedException();
    }
}
