/*
 * WCF contract for files bound for stations. A client sends file headers, lists them by date or
 * station code, pulls their contents chunk by chunk, records delivery states and deletes them by
 * header id. Other operations list server folders, uploaded files and known station codes.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using RegionService.Infrastructure.Dto;
using RegionService.Infrastructure.Enums;

namespace RegionService.Interfaces
{
    [ServiceContract]
    public interface ITransferFileService
    {

        [OperationContract]
        HeaderTransferFileDto[] SendHeaders(HeaderTransferFileDto[] header, bool deleteSource);

        [OperationContract]
        IEnumerable<HeaderTransferFileDto> GetAllTransferFiles(DateTime date);

        [OperationContract]
        DateTime[] GetFileDates();

        /// <summary>
        /// When the optional arguments are left out, updateDB is true and changeStatusDate is null.
        /// </summary>
        [OperationContract]
        int[] SetState(Dictionary<int, TransferFileToPpeStatus> states, bool updateDB = true, DateTime? changeStatusDate = null);

        [OperationContract]
        IEnumerable<HeaderTransferFileDto> GetAllTransferFilesToStation(int stationCode);

        [OperationContract]
        TransferChunkDto GetFileChunk(int transferKey, int lastDownloadedChunk);

        [OperationContract]
        Dictionary<int, string[]> GetUploadedFiles();

        [OperationContract]
        Dictionary<int, string[]> GetUploadedInternetPackages();

        [OperationContract]
        ServerFolderDto[] GetServerFolders();

        [OperationContract]
        ServerFileDto[] GetServerFiles(string directoryPath);

        [OperationContract]

        ServerFileDto[] GetServerInternetPackages(string directoryPath);

        [OperationContract]
        HashSet<int> GetAllStationCodes();

        [OperationContract]
        int[] DeleteFiles(int[] headerIds);

        [OperationContract]
        string GetLogin();
    }
}
