// Stand-in for the regional centre's (РЦОИ) RegionService.svc: receiving the files the blank upload page
// sends (header, chunks, last chunk, delete), their states, and the station's "all packages sent".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evvetia.Extension;
using RegionService.Infrastructure.Dto;
using RegionService.Infrastructure.Enums;

namespace StandInServers.Services
{
    public partial class RegionalService
    {
        /// <summary>States that РЦОИ, not the station, gives a file.</summary>
        private const FileTransferStatus RegionStates = FileTransferStatus.SaveOk | FileTransferStatus.RefuseRegion |
                                                        FileTransferStatus.RegionConfirm | FileTransferStatus.NeedRepeat |
                                                        FileTransferStatus.ErrorOnServer;

        private string UploadPath(Guid key)
        {
            var folder = Path.Combine(_standIn.Store.Folder, "uploads");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, key.ToString());
        }

        /// <summary>
        /// A new file, one РЦОИ asked to send again, or one deleted, starts from nothing. The answer
        /// says what РЦОИ holds of the file: its state and the bytes received, as (0, count).
        /// </summary>
        public HeaderRequestDto ClientSendHeader(HeaderDto header)
        {
            UploadedFile file = null;
            _standIn.Store.Change(s =>
            {
                file = s.Uploads.FirstOrDefault(u => u.Key == header.TransferKey);
                if (file == null || file.State == FileTransferStatus.NeedRepeat || file.SystemStatus != FileSystemStatus.Empty)
                {
                    if (file == null)
                    {
                        file = new UploadedFile { Key = header.TransferKey };
                        s.Uploads.Add(file);
                    }
                    file.Received = 0;
                    file.State = FileTransferStatus.InProgress;
                    file.SystemStatus = FileSystemStatus.Empty;
                    file.CommentRcoi = null;
                    File.WriteAllBytes(UploadPath(file.Key), new byte[0]);
                }
                file.StationId = header.StationId;
                file.StationCode = header.StationCode;
                file.Name = header.Name;
                file.Hash = header.FileItems.Hash;
                file.Length = header.FileItems.Length;
                file.ExamDate = header.ExamDate;
                file.TypeFile = header.TypeFile;
                file.SubjectCode = header.SubjectCode;
                file.SubjectName = header.SubjectName;
                file.Auditories = header.HeaderAuditories;
                file.CommentPpe = header.CommentPPE;
                file.LastChange = DateTime.Now;
            });
            return new HeaderRequestDto
            {
                HeaderIdId = file.Key,
                HeaderItems = new[]
                {
                    new HeaderItemRequestDto
                    {
                        ItemId = file.Key,
                        ItemHash = file.Hash,
                        FileStatus = file.State,
                        FileChunkUpload = file.Received > 0 ? new[] { Tuple.Create(0L, file.Received) } : null
                    }
                }
            };
        }

        /// <summary>
        /// Chunks come in order: one may repeat received bytes, but not leave a gap.
        /// </summary>
        public TransferStatus ClientSendChunkData(TransferPakageDto package)
        {
            var result = TransferStatus.HeaderNotFound;
            _standIn.Store.Change(s =>
            {
                var file = s.Uploads.FirstOrDefault(u => u.Key == package.DataId && u.SystemStatus == FileSystemStatus.Empty);
                if (file == null)
                {
                    return;
                }
                var data = package.TransferData ?? new byte[0];
                if (package.StartPosition > file.Received || package.StartPosition + data.Length > file.Length)
                {
                    result = TransferStatus.Error;
                    return;
                }
                using (var stream = new FileStream(UploadPath(file.Key), FileMode.Open, FileAccess.Write))
                {
                    stream.SetLength(package.StartPosition);
                    stream.Position = package.StartPosition;
                    stream.Write(data, 0, data.Length);
                }
                file.Received = package.StartPosition + data.Length;
                file.State = FileTransferStatus.InProgress;
                file.LastChange = DateTime.Now;
                result = TransferStatus.Done;
            });
            return result;
        }

        /// <summary>
        /// A whole file whose MD5 is the header's is saved; otherwise РЦОИ asks for it again.
        /// </summary>
        public void ClientSendLastChunk(Guid packageId)
        {
            _standIn.Store.Change(s =>
            {
                var file = s.Uploads.FirstOrDefault(u => u.Key == packageId && u.SystemStatus == FileSystemStatus.Empty);
                if (file == null)
                {
                    return;
                }
                string hash;
                using (var stream = File.OpenRead(UploadPath(file.Key)))
                {
                    hash = stream.GetMd5Hash();
                }
                if (file.Received == file.Length && string.Equals(hash, file.Hash, StringComparison.OrdinalIgnoreCase))
                {
                    file.State = FileTransferStatus.SaveOk;
                    file.CommentRcoi = null;
                }
                else
                {
                    file.State = FileTransferStatus.NeedRepeat;
                    file.CommentRcoi = "Файл получен не полностью или поврежден, передайте его повторно";
                    file.Received = 0;
                    File.WriteAllBytes(UploadPath(file.Key), new byte[0]);
                }
                file.LastChange = DateTime.Now;
            });
        }

        /// <summary>The station deleted the file: РЦОИ drops what it received and marks it deleted.</summary>
        public TransferStatus DeleteFile(Guid dataId)
        {
            var result = TransferStatus.HeaderNotFound;
            _standIn.Store.Change(s =>
            {
                var file = s.Uploads.FirstOrDefault(u => u.Key == dataId);
                if (file == null)
                {
                    return;
                }
                File.Delete(UploadPath(file.Key));
                file.Received = 0;
                file.SystemStatus |= FileSystemStatus.DeleteClient;
                file.LastChange = DateTime.Now;
                result = TransferStatus.Done;
            });
            return result;
        }

        /// <summary>
        /// Of the station's files asked about, those whose state РЦОИ decided, with its comment; the
        /// station's comments are kept.
        /// </summary>
        public IEnumerable<FileTransferGeneration> GetFileGeneration(Guid stationId, IEnumerable<FileTransferGeneration> request)
        {
            var result = new List<FileTransferGeneration>();
            _standIn.Store.Change(s =>
            {
                foreach (var item in request ?? Enumerable.Empty<FileTransferGeneration>())
                {
                    var file = s.Uploads.FirstOrDefault(u => u.Key == item.TransferKey && u.StationId == stationId);
                    if (file == null)
                    {
                        continue;
                    }
                    file.CommentPpe = item.CommentPpe;
                    if ((file.State & RegionStates) != 0 || file.SystemStatus.HasFlag(FileSystemStatus.DeleteService))
                    {
                        result.Add(new FileTransferGeneration
                        {
                            Hash = file.Hash,
                            TransferKey = file.Key,
                            SaveItemState = file.State,
                            SystemStatus = item.SystemStatus | (file.SystemStatus & FileSystemStatus.DeleteService),
                            LastChange = file.LastChange,
                            CommentRcoi = file.CommentRcoi,
                            CommentPpe = item.CommentPpe
                        });
                    }
                }
            });
            return result;
        }

        /// <summary>
        /// Complete: the moment РЦОИ learnt it, which is returned; not complete: no moment (null).
        /// </summary>
        public DateTime? SendClientCompleteState(Guid stationId, DateTime examDate, bool isComplite)
        {
            DateTime? result = null;
            _standIn.Store.Change(s =>
            {
                s.StationCompletes.RemoveAll(c => c.StationId == stationId && c.ExamDate == examDate.Date);
                if (isComplite)
                {
                    result = DateTime.Now;
                    s.StationCompletes.Add(new StationComplete { StationId = stationId, ExamDate = examDate.Date, CompleteDate = result.Value });
                }
            });
            return result;
        }
    }
}
