/*
 * Declares the upload logging contract reached through LogUploadDataConnector; CreateLog records
 * one event with its exam, region, station, subject and auditory keys.
 */
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common.Infrastructure.Enums;
using System;
using System.ServiceModel;

namespace ClientConnectors.ServiceInterfaces
{
  /// <summary>
  /// Records upload events and confirms uploads to the qualerex.
  /// </summary>
  [ServiceContract]
  public interface ILogUploadDataService
  {
    [OperationContract]
    void CreateLog(LogTypeUploadData logType, DateTime examDate, int regionCode, int stationCode, string name, TypeFile typeFile, int subjectCode, int auditoryCode);

    [OperationContract]
    void ConfirmUpload(LogUploadConfirmationDto uploadConfirmation);
  }
}
