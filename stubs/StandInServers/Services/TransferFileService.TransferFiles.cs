// Stand-in for the regional centre's (РЦОИ) TransferFileService.svc: the operations of the transfer files
// page, answered from the files in the data folder's transfer/<station code>/ folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using RegionService.Infrastructure.Dto;
using RegionService.Infrastructure.Enums;

namespace StandInServers.Services
{
    public partial class TransferFileService
    {
        /// <summary>Bytes of one GetFileChunk answer.</summary>
        public const int ChunkSize = 64 * 1024;

        /// <summary>The folder whose files РЦОИ sends to the station.</summary>
        public string StationFolder(int stationCode) => Path.Combine(_standIn.Store.Folder, "transfer", stationCode.ToString());

        /// <summary>
        /// Takes in the files of the station's folder (a new one, or a replaced one, is made ready to
        /// download again) and lists those still there.
        /// </summary>
        public IEnumerable<HeaderTransferFileDto> GetAllTransferFilesToStation(int stationCode)
        {
            var folder = StationFolder(stationCode);
            var files = Directory.Exists(folder) ? new DirectoryInfo(folder).GetFiles() : new FileInfo[0];
            _standIn.Store.Change(state =>
            {
                foreach (var file in files)
                {
                    var entry = state.TransferFiles.FirstOrDefault(x => x.StationCode == stationCode && x.FileName == file.Name);
                    if (entry != null && entry.WriteTime == file.LastWriteTime && entry.Length == file.Length)
                    {
                        continue;
                    }
                    if (entry == null)
                    {
                        entry = new TransferFile
                        {
                            TransferKey = state.TransferFiles.Select(x => x.TransferKey).DefaultIfEmpty().Max() + 1,
                            StationCode = stationCode,
                            FileName = file.Name,
                            CreateDate = file.LastWriteTime
                        };
                        state.TransferFiles.Add(entry);
                    }
                    entry.Length = file.Length;
                    entry.WriteTime = file.LastWriteTime;
                    entry.Hash = Md5(file.FullName);
                    entry.Status = TransferFileToPpeStatus.ReadyToDownload;
                    entry.LastChange = DateTime.Now;
                }
            });
            var names = files.Select(x => x.Name).ToList();
            return _standIn.Store.Read(state => state.TransferFiles
                .Where(x => x.StationCode == stationCode && names.Contains(x.FileName))
                .Select(x => new HeaderTransferFileDto
                {
                    TransferKey = x.TransferKey,
                    StationCode = x.StationCode,
                    FilePath = x.FileName,
                    Length = x.Length,
                    CommentRCOI = x.Comment,
                    Hash = x.Hash,
                    CreateDate = x.CreateDate,
                    LastChange = x.LastChange,
                    LastUpload = x.LastChange,
                    LastSave = x.LastSave,
                    TransferStatus = x.Status
                })
                .ToList());
        }

        /// <summary>
        /// Up to ChunkSize bytes from lastDownloadedChunk, the number of bytes the station has; the
        /// file is then being sent. A file gone from the folder gives no data and DeletedRcoi.
        /// </summary>
        public TransferChunkDto GetFileChunk(int transferKey, int lastDownloadedChunk)
        {
            var entry = _standIn.Store.Read(state => state.TransferFiles.FirstOrDefault(x => x.TransferKey == transferKey));
            var path = entry == null ? null : Path.Combine(StationFolder(entry.StationCode), entry.FileName);
            if (path == null || !File.Exists(path))
            {
                return new TransferChunkDto { State = TransferFileToPpeStatus.DeletedRcoi };
            }

            var data = StandIn.ReadChunk(path, lastDownloadedChunk, ChunkSize);
            if (entry.Status != TransferFileToPpeStatus.InProgress)
            {
                SetStatus(transferKey, TransferFileToPpeStatus.InProgress, DateTime.Now);
            }
            return new TransferChunkDto { TransferData = data.Length > 0 ? data : null, State = TransferFileToPpeStatus.InProgress };
        }

        /// <summary>
        /// Takes the states the station reports and answers the keys it accepts: a known file, and
        /// for SaveOk one the station has received (Send) or saved before. With updateDB false only
        /// the check is made.
        /// </summary>
        public int[] SetState(Dictionary<int, TransferFileToPpeStatus> states, bool updateDB = true, DateTime? changeStatusDate = null)
        {
            var accepted = new List<int>();
            _standIn.Store.Change(state =>
            {
                foreach (var pair in states ?? new Dictionary<int, TransferFileToPpeStatus>())
                {
                    var entry = state.TransferFiles.FirstOrDefault(x => x.TransferKey == pair.Key);
                    if (entry == null || pair.Value == TransferFileToPpeStatus.SaveOk &&
                        entry.Status != TransferFileToPpeStatus.Send && entry.Status != TransferFileToPpeStatus.SaveOk)
                    {
                        continue;
                    }
                    accepted.Add(pair.Key);
                    if (updateDB)
                    {
                        Apply(entry, pair.Value, changeStatusDate ?? DateTime.Now);
                    }
                }
            });
            return accepted.ToArray();
        }

        private void SetStatus(int transferKey, TransferFileToPpeStatus status, DateTime date)
        {
            _standIn.Store.Change(state => Apply(state.TransferFiles.First(x => x.TransferKey == transferKey), status, date));
        }

        private static void Apply(TransferFile entry, TransferFileToPpeStatus status, DateTime date)
        {
            entry.Status = status;
            entry.LastChange = date;
            if (status == TransferFileToPpeStatus.SaveOk)
            {
                entry.LastSave = date;
            }
        }

        private static string Md5(string path)
        {
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(path))
            {
                return string.Concat(md5.ComputeHash(stream).Select(b => b.ToString("x2")));
            }
        }
    }
}
