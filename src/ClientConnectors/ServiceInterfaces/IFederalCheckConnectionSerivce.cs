/*
 * WCF contract reached through FederalCheckConnnectionServiceConnector. It inherits
 * ClientCanConnect and adds reserve detection, reconnect and region settings, reserve-check
 * logging, portal type, the full package URL and an old version flag.
 */
using ClientConnectors.DataContracts.Federal;
using Scheduler.Core.Enums;
using System;
using System.ServiceModel;

namespace ClientConnectors.ServiceInterfaces
{
  [ServiceContract]
  public interface IFederalCheckConnectionSerivce : ICheckConnectionService
  {
    [OperationContract]
    bool IsReserve();

    [OperationContract]
    ReconnectSetting GetReconnectSetting();

    [OperationContract]
    RegionSettings GetRegionSettings(int regionNumber);

    [OperationContract]
    void LogCheckReserveConnection(string uri, int regionCode, int stationCode, DateTime checkDateTime);

    [OperationContract]
    ExamType PortalType();

    [OperationContract]
    string GetFullPackageUrl();

    [OperationContract]
    bool IsOldVersionMode();
  }
}
