/*
 * Keeps a concurrent queue of files to send to the region service, drained by a single worker
 * started in the constructor. Upload, RunTask, StopTask and DeleteTask only change the shared
 * queue and key sets and wake the worker. TransferFile reads those sets before the header and
 * before each chunk, so a stop or delete takes effect at the next chunk boundary. A transfer that
 * returns false is retried by re-queuing the file after a delay. Progress reaches listeners
 * through OnFileInfoChange and SpeedUpload.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using ClientConnectors.Connectors;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.DataTransfer;
using RegionService.Infrastructure.Dto;
using RegionService.Infrastructure.Enums;
using RegionService.Interfaces;
using StationClient.Core.CheckConnectors;
using StationClient.Core.DatabaseEntities;

namespace StationClient.Core.Core.Upload
{
    /// <summary>
    /// Очередь передачи файлов в РЦОИ. One worker sends the queued files one at a time: the header,
    /// then the chunks from where РЦОИ stopped receiving, then the last-chunk signal.
    /// </summary>
    public class FileUploaderQueue : IFileUploaderQueue
    {
        /// <summary>Размер части файла, передаваемой за один вызов</summary>
        private const int ChunkSize = 256 * 1024;

        private readonly ILogger _logger;
        private readonly IDatasourceService _datasource;
        private readonly BaseConnector<IRegionService> _connector;
        private readonly IRegionFileTransfer _regionFileTransfer;
        private readonly IRegionCheckConnector _checkConnector;
        /// <summary>
        /// Pending files in arrival order; the queue itself allows duplicates, so _queued guards
        /// it.
        /// </summary>
        private readonly ConcurrentQueue<FileTransferInfo> _tasks = new ConcurrentQueue<FileTransferInfo>();

        /// <summary>Keys queued or being sent, so a file is never queued twice.</summary>
        private readonly ConcurrentDictionary<Guid, bool> _queued = new ConcurrentDictionary<Guid, bool>();

        /// <summary>Приостановленные задания; the worker checks them between chunks.</summary>
        private readonly ConcurrentDictionary<Guid, bool> _stopTask = new ConcurrentDictionary<Guid, bool>();

        /// <summary>
        /// Keys marked by DeleteTask; no member removes one, so Upload and Skip reject that file
        /// for the rest of this instance's life.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, bool> _deletedTask = new ConcurrentDictionary<Guid, bool>();
        private readonly EventHandleLock _handleLock = new EventHandleLock();

        public event Action<float> SpeedUpload = s => { };

        public event Action<FileTransferInfo> OnFileInfoChange = t => { };

        public FileUploaderQueue(ILogger logger, IDatasourceService datasource, BaseConnector<IRegionService> connector,
            IRegionFileTransfer regionFileTransfer, IRegionCheckConnector checkConnector)
        {
            _logger = logger;
            _datasource = datasource;
            _connector = connector;
            _regionFileTransfer = regionFileTransfer;
            _checkConnector = checkConnector;
            // The worker starts on TaskPool at construction, and its loop has no exit.
            TaskPool.WorkItem(UploadToServer);
        }

        public int TasksCount => _tasks.Count;

        /// <summary>
        /// Stopped and deleted files are left out; a stopped one comes back through RunTask.
        /// </summary>
        public void Upload(FileTransferInfo task)
        {
            // Checked before _queued, so a stopped or deleted file is never marked as queued.
            if (_stopTask.ContainsKey(task.Key) || _deletedTask.ContainsKey(task.Key))
            {
                return;
            }
            // TryAdd fails while the key is queued or being sent, so a repeated call for the same
            // file is dropped, not queued twice.
            if (_queued.TryAdd(task.Key, true))
            {
                _tasks.Enqueue(task);
                _handleLock.Set();
            }
        }

        public void RunTask(FileTransferInfo task)
        {
            // Clearing the stop mark first lets Upload accept the file again; if the file is still
            // queued or sending, _queued drops the call and the running transfer goes on.
            _stopTask.TryRemove(task.Key, out _);
            Upload(task);
        }

        public void StopTask(FileTransferInfo task)
        {
            // Only marks the key: a file mid-transfer ends at the next chunk boundary, and a
            // queued one is dropped as done when the worker reaches it.
            _stopTask[task.Key] = true;
        }

        /// <summary>
        /// The file stops being sent and РЦОИ is told to delete what it received.
        /// </summary>
        public void DeleteTask(FileTransferInfo task)
        {
            // The mark is set before the service call, so the worker stops sending even if the
            // connection or the delete call fails.
            _deletedTask[task.Key] = true;
            // When Connector(false) gives no proxy or one without a Connector, the service is not
            // told, but the local mark stays.
            var proxy = _connector.Connector(false);
            try
            {
                if (proxy?.Connector != null)
                {
                    _regionFileTransfer.DeleteFile(task.TransferKey, proxy.Connector);
                }
            }
            finally
            {
                _connector.Close(proxy);
            }
        }

        /// <summary>
        /// Обработчик очереди. A file that could not be sent is queued again after 5 seconds.
        /// </summary>
        private void UploadToServer()
        {
            while (true)
            {
                try
                {
                    // An empty queue blocks until Upload sets the lock, then the loop tries again.
                    if (!_tasks.TryDequeue(out var task))
                    {
                        _handleLock.WaitEvent();
                        continue;
                    }

                    var done = false;
                    try
                    {
                        // The dequeued file is held while the worker polls every 2 seconds until
                        // the connection checker reports Ok.
                        while (_checkConnector.State != ServerConnectionState.Ok)
                        {
                            Thread.Sleep(TimeSpan.FromSeconds(2));
                        }
                        done = TransferFile(task);
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e, true);
                    }
                    finally
                    {
                        // The key is released whatever the outcome and before any retry, so the
                        // retry's Upload can add it again.
                        _queued.TryRemove(task.Key, out _);
                    }

                    if (!done)
                    {
                        // The retry runs on another work item after 5 seconds, so the worker moves
                        // on at once. Because it goes through Upload, a file stopped or deleted
                        // meanwhile is not queued again.
                        TaskPool.WorkItem(() =>
                        {
                            Thread.Sleep(TimeSpan.FromSeconds(5));
                            Upload(task);
                        });
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(e, true);
                }
            }
        }

        private bool Skip(FileTransferInfo task)
        {
            // A file is also skipped when its SystemStatus has DeleteClient or DeleteService set.
            return _stopTask.ContainsKey(task.Key) || _deletedTask.ContainsKey(task.Key) ||
                   (task.SystemStatus & (FileSystemStatus.DeleteClient | FileSystemStatus.DeleteService)) != 0;
        }

        /// <summary>
        /// Передача одного файла. False when РЦОИ could not be reached or refused a part, so the file
        /// is to be sent again; true when it is sent, stopped, deleted, or РЦОИ already holds it.
        /// </summary>
        private bool TransferFile(FileTransferInfo task)
        {
            if (Skip(task))
            {
                return true;
            }
            if (!task.FileExist)
            {
                // A missing file is marked FileNotFound and counts as done, so it is not retried.
                task.SetSystemStatus(FileSystemStatus.FileNotFound);
                return true;
            }

            var station = _datasource.Get<StationInfo>();
            var proxy = _connector.Connector(false);
            // Without station info or a usable proxy, the attempt returns false for a retry; the
            // proxy is closed here because the finally below is not reached.
            if (station == null || proxy?.Connector == null)
            {
                _connector.Close(proxy);
                return false;
            }

            try
            {
                var header = new HeaderDto(task.TransferKey, task.StationCode, station.StationId)
                {
                    FileItems = new FileItemsDto { Hash = task.Hash, Name = task.Name, Length = task.Length },
                    ExamDate = task.ExamDate,
                    TypeFile = task.TypeFile,
                    SubjectCode = task.SubjectCode,
                    SubjectName = task.SubjectName,
                    CommentPPE = task.CommentPPE,
                    HeaderAuditories = task.Auditory?.Where(a => a != null).ToDto().ToArray()
                };
                // The header goes first on every attempt, and the reply describes this transfer
                // key as the service sees it.
                if (_regionFileTransfer.SendHeader(header, out var request, proxy.Connector) != TransferStatus.Success)
                {
                    return false;
                }
                // The reply must hold an item with this TransferKey; otherwise nothing is sent and
                // the file is retried.
                var item = request?.HeaderItems?.FirstOrDefault(x => x.ItemId == task.TransferKey);
                if (item == null)
                {
                    return false;
                }

                // РЦОИ already holds the whole file: its verdict becomes the file's status.
                const FileTransferStatus final = FileTransferStatus.SaveOk | FileTransferStatus.RegionConfirm |
                                                 FileTransferStatus.RefuseRegion | FileTransferStatus.ErrorOnServer;
                // Any of the four final bits ends the attempt as done, copying the service's
                // status to the file without opening it.
                if ((item.FileStatus & final) != 0)
                {
                    task.SetTransferStatus(item.FileStatus);
                    OnFileInfoChange(task);
                    return true;
                }

                // РЦОИ reports what it received as (start, length) from the file's beginning.
                long position = item.FileChunkUpload?.Where(c => c.Item1 == 0).Select(c => c.Item2).DefaultIfEmpty(0).Max() ?? 0;
                task.LastBlockUploaded = position;
                task.SetTransferStatus(FileTransferStatus.Sending);
                OnFileInfoChange(task);

                // The file is reopened on each attempt and read from the resume point, seeking
                // before every chunk.
                using (var file = new FileStream(task.Path, FileMode.Open, FileAccess.Read))
                {
                    while (position < task.Length)
                    {
                        if (Skip(task))
                        {
                            return true;
                        }
                        // Chunks are at most 256 KB and the last is shorter: a 600000-byte file
                        // sent from 0 goes as 262144, 262144 and 75712.
                        var data = new byte[Math.Min(ChunkSize, task.Length - position)];
                        file.Position = position;
                        var read = file.Read(data, 0, data.Length);
                        var watch = Stopwatch.StartNew();
                        var status = _regionFileTransfer.SendChunkData(new TransferPakageDto
                        {
                            DataId = item.ItemId,
                            TransferKey = task.TransferKey,
                            StartPosition = (int)position,
                            TransferData = read == data.Length ? data : data.Take(read).ToArray(),
                            ChunkDate = DateTime.Now
                        }, proxy.Connector);
                        // Anything but Done, or a read that returned nothing before the length was
                        // reached, fails the attempt; the retry resumes from what the next header
                        // reply reports.
                        if (status != TransferStatus.Done || read == 0)
                        {
                            return false;
                        }
                        position += read;
                        task.LastBlockUploaded = position;
                        // Speed is KB/s for this chunk alone, timed from just before the send
                        // call; the 1 ms floor avoids dividing by zero: 262144 bytes in 0.5 s
                        // gives 512.
                        SpeedUpload((float)(read / 1024.0 / Math.Max(watch.Elapsed.TotalSeconds, 0.001)));
                        OnFileInfoChange(task);
                    }
                }

                // Its return value is not read; the file is marked Uploaded once this call
                // returns.
                _regionFileTransfer.SendLastChunk(item.ItemId, proxy.Connector);
                // Передан; РЦОИ's verdict (Сохранен) comes with the next header or state refresh.
                task.SetTransferStatus(FileTransferStatus.Uploaded);
                OnFileInfoChange(task);
                return true;
            }
            finally
            {
                // The proxy is closed on every path after the header, including early returns and
                // exceptions.
                _connector.Close(proxy);
            }
        }
    }
}
