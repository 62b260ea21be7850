/*
 * Declares the main service contract that KeyConnector opens channels to. Most operations take a
 * region code, a station code and often an exam date to select one station's data; others return
 * global lists such as exams, exam dates, statuses and versions. As WCF operations, each call is a
 * request and reply over the channel, and ref parameters are sent with the request and overwritten
 * from the reply.
 */
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common.Infrastructure.Enums.Common;
using Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities;
using Evvetia.ProtocolEntities;
using Evvetia.ProtocolEntities.Acts;
using Scheduler.Core.Enums;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using ClientConnectors.Entities;

namespace ClientConnectors.ServiceInterfaces
{
  /// <summary>
  /// Main qualerex: keys, authorization, reports, exam statuses, blanks and certificates.
  /// </summary>
  [ServiceContract]
  public interface IKeyService
  {
    [OperationContract]
    Evvetia.DataTransfer.ServerConnectionState ClientCanConnect();

    [OperationContract]
    AuthorizationData ResponseAuthorizationData(DateTime examDate, int regionCode, int stationCode, bool getKey,
      string oid);

    [OperationContract]
    RegionAdressResult TrySendSettings(string settings, bool confirmIncorrectAdress);

    [OperationContract]
    bool SendAct(BaseReport baseReportDto, string fileName, string decriptedHash,
      byte[] data);

    [OperationContract]
    UploadDataEntities GetUploadData(int regionCode, int stationCode, DateTime examDate);

    [OperationContract]
    DateTime[] GetExamDates();

    [OperationContract]
    ExamDto[] GetExams();

    [OperationContract]
    PositionExamDto[] GetPositionExams(int regionCode, int stationCode, DateTime examDate);

    [OperationContract]
    Dictionary<int, int> GetAvailablePacksCount(int regionCode, int stationCode, DateTime examDate);

    [OperationContract]
    void ClearCache();

    [OperationContract]
    ExamStatusEntities[] GetExamStatuses();

    [OperationContract]
    void SendExamStatus(int regionCode, int stationCode, DateTime examDate, int[] statuses, string fio);

    /// <summary>
    /// Ref parameters return the blank wave and the statistic id; keep the id for
    /// SetDboStatisticStatus.
    /// </summary>
    [OperationContract]
    IEnumerable<string> GetDboNumbers(int regionCode, int stationCode, int blankCount, BlankKind blankType,
      ref int blankTypeWave, ref int dboStatisticId);

    /// <summary>
    /// activeChina and activePhysics come back through ref, so callers read them after the call as
    /// well as the returned string.
    /// </summary>
    [OperationContract]
    string GetDboInformation(int regionCode, int stationCode, ref bool activeChina, ref bool activePhysics);

    [OperationContract]
    IEnumerable<DboBlankStatisticItem> GetDboStatistics(int regionCode, int stationCode);

    [OperationContract]
    void SetDboStatisticStatus(int dboStatisticId, DboStatisticsStatus status);

    [OperationContract]
    RegionCertificateData GetRegionCertificates(int regionCode, int stationCode);

    /// <summary>
    /// Failures the server reports as UserError reach the client as
    /// FaultException&lt;UserError&gt;, whose Detail.Message holds the text; other server faults
    /// arrive without that detail.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(UserError))]
    void CancelLastStatus(int regionCode, int stationCode, DateTime examDate);

    [OperationContract]
    CertificateInfoDto[] GetAuthorizationInfo(int regionCode, int stationCode, DateTime examDate);

    [OperationContract]
    StatusHistory[] GetStatusHistory(int regionCode, int stationCode, DateTime examDate);

    [OperationContract]
    void DeleteUploadData(int uploadDataId, string computerUniqueHash);

    [OperationContract]
    string[] GetUploadedBaseReport(int regionCode, int stationCode, DateTime examDate);

    [OperationContract]
    UploadHistory[] GetUploadedHistory(int regionCode, int stationCode, DateTime examDate);

    [OperationContract]
    Tuple<int, int> GetGekInfo(int regionCode, int stationCode, DateTime examDate);

    [OperationContract]
    SoftVersionDto[] GetVersions();

    [OperationContract]
    string[] GetFullPackages(int regionCode, int stationCode, DateTime examDate);

    [OperationContract]
    Tuple<byte[], string> GetReserveKey(ReserveKeyArgs argument);

    [OperationContract]
    ExamType GetExamType();

    [OperationContract]
    UserContextDto GetCertificateInfo();

    [OperationContract]
    CertificateInfo[] GetAppointedCertificates(int regionCode, int subjectCode, DateTime examDate, int stationCode);

    [OperationContract]
    FullPackagesResult<FullPackageDto[]> GetFullPackageDto(FullPackageArgument argument);

    [OperationContract]
    int GetMaxReserveIK();
  }
}
