/*
 * Declares the contract SyncReserveConnector reaches on the reserve address, sending action logs,
 * exam statuses, reserve keys, acts, deletions and status cancellations there.
 */
using Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities;
using System.ServiceModel;
using Evvetia.ProtocolEntities;
using Evvetia.ProtocolEntities.Enums;
using System;

namespace ClientConnectors.ServiceInterfaces
{
  using QualeRex.Data.Model;

  [ServiceContract]
  public interface ISyncReserveService
  {
    [OperationContract]
    void SyncActionLog(ActionLog actionLog, string serialNumber, string thumbprint);

    [OperationContract]
    void SyncExamStatuses(ExamStatuses[] examStatuses);

    [OperationContract]
    void SyncReserveKey(KeyExchangeMetadata keys, DateTime examDate, int regionCode, int stationCode,
      ReportTypes reportTypes);

    [OperationContract]
    bool SendAct(BaseReport baseReportDto, string fileName, string hash,
      byte[] data);

    [OperationContract]
    bool SyncDeleteUploadData(string hash);

    [OperationContract]
    bool SyncCancelLastStatus(int regionCode, int stationCode, DateTime examDate);
  }
}
