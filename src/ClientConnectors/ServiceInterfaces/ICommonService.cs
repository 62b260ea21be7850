/*
 * WCF contract for auditorium exams by region, station and date, and for reconnect settings;
 * CommonConnector opens channels to it.
 */
using System;
using System.ServiceModel;
using ClientConnectors.DataContracts.Federal;

namespace ClientConnectors.ServiceInterfaces
{
  [ServiceContract]
  public interface ICommonService
  {
    [OperationContract]
    AuditoriumExamsDto[] GetAuditoriumExams(int regionCode, int stationCode, DateTime examDate);

    [OperationContract]
    ReconnectSetting GetReconnectSetting();
  }
}
