/*
 * Downloads files from the regional transfer service in chunks on a background loop. Each file is
 * keyed by TransferKey and stored in the download folder under the file name of its hash; after
 * the download its MD5 is checked and the resulting state is sent back with SetState. Upload
 * filters incoming tasks and skips any whose Hash is already queued, while RunTask always queues
 * and clears any stop mark. StopTask and the BreakUserLoop status put a key into _stopTask, which
 * the worker checks when a task is dequeued and between chunks. UploadToServer waits for a working
 * connection before each transfer; tasks that throw go to _failtasks and come back through Upload
 * once the queue drains.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.DataTransfer;
using Evvetia.Extension;
using RegionService.Infrastructure.Dto;
using RegionService.Infrastructure.Enums;
using RegionService.Interfaces;
using StationClient.Core.CheckConnectors;
using StationClient.Core.Core.Upload;
using StationClient.Core.MVP.Presenters;
using StationClient.Core.Utils;

namespace StationClient.Core.Core.Download
{
    using ClientConnectors.Connectors;
    using ClientConnectors.Utils;
    /// <summary>
    /// Прокси для выгрузки файлов из регионального сервиса
    /// </summary>
    public class TransferFileDownloadQueue
    {
        #region Fields
        private readonly ILogger _logger;
        private readonly IRegionCheckConnector _checkConnector;
        private readonly BaseConnector<ITransferFileService> _regionFileTransfer;
        private readonly Enviroment _enviroment;
        #endregion

        #region Proprrties
        /// <summary>
        /// Очередь для выгрузки
        /// </summary>
        private readonly ConcurrentQueue<HeaderTransferFileDto> _tasks =
            new ConcurrentQueue<HeaderTransferFileDto>();

        /// <summary>
        /// Список остановленных заданий
        /// </summary>
        private readonly ConcurrentDictionary<int, bool> _stopTask = new ConcurrentDictionary<int, bool>();

        /// <summary>
        /// Очередь неуспешных заданий
        /// </summary>
        private ConcurrentQueue<HeaderTransferFileDto> _failtasks = new ConcurrentQueue<HeaderTransferFileDto>();

        /// <summary>
        /// Upload and RunTask set this to wake the worker, which also waits on it with a
        /// three-second limit while the service is unreachable.
        /// </summary>
        EventHandleLock handleLock = new EventHandleLock();


        /// <summary>
        /// Статус загрузки
        /// </summary>
        public UploadStatus UploadStatus { get; set; }
        #endregion

        #region Actions
        /// <summary>
        /// Действие при смене статуса загрузки (при получении файла с сервера)
        /// </summary>
        public event Action<HeaderTransferFileDto, long> OnFileInfoChange = (a, b) => { };
        #endregion

        #region Constructors
        public TransferFileDownloadQueue(ILogger logger, BaseConnector<ITransferFileService> connector,
            IRegionCheckConnector checkConnector,
            Enviroment enviroment)
        {
            _enviroment = enviroment;
            _logger = logger;
            _regionFileTransfer = connector;
            _checkConnector = checkConnector;
            UploadStatus = UploadStatus.Idle;
            // The queue loop is handed to TaskPool at construction and never exits.
            TaskPool.WorkItem(UploadToServer);
        }
        #endregion

        #region Methods
        public void Upload(HeaderTransferFileDto uploadtask)
        {
            // Tasks in Supports status are ignored.
            if (uploadtask.TransferStatus == TransferFileToPpeStatus.Supports)
            {
                return;
            }
            if (uploadtask.TransferStatus == TransferFileToPpeStatus.BreakUserLoop)
            {
                // A BreakUserLoop task only marks its key as stopped and is not queued, so a
                // running transfer of that key ends at its next chunk.
                _stopTask[uploadtask.TransferKey] = true;
                return;
            }

            // Duplicates are matched by Hash; a duplicate neither changes UploadStatus nor wakes
            // the worker.
            if (_tasks.All(x => x.Hash != uploadtask.Hash))
            {
                _tasks.Enqueue(uploadtask);
                UploadStatus = UploadStatus.Run;
                handleLock.Set();
            }
        }

        /// <summary>
        /// Старт задания для получения с сервера
        /// </summary>
        /// <param name="task">Задание</param>
        public void RunTask(HeaderTransferFileDto task)
        {
            // Removing the stop mark first lets a stopped key run again; there is no duplicate
            // check here, so the same task can sit in the queue twice.
            _stopTask.TryRemove(task.TransferKey, out _);
            _tasks.Enqueue(task);
            handleLock.Set();
        }

        /// <summary>
        /// Остановка задания
        /// </summary>
        /// <param name="task">Задание</param>
        public void StopTask(HeaderTransferFileDto task)
        {
            // This only marks the key; it takes effect when the task is dequeued or between
            // chunks.
            _stopTask[task.TransferKey] = true;
        }

        /// <summary>
        /// Обработчик очереди
        /// </summary>
        private void UploadToServer()
        {
            while (true)
            {
                ConnectionProxy<ITransferFileService> connector = null;
                try
                {
                    // A connector is taken only to test that the service can be reached and is
                    // closed at once; chunk calls go through WcfUtility with _regionFileTransfer.
                    connector = _regionFileTransfer.Connector();
                    if (connector == null || connector.Connector == null)
                    {
                        // While the service is unreachable, the worker waits up to three seconds,
                        // or less if a task arrives, then tries again.
                        handleLock.WaitEvent(TimeSpan.FromSeconds(3));
                        continue;
                    }
                    _regionFileTransfer.Close(connector);
                    if (_tasks.TryDequeue(out var task))
                    {
                        // Stopped keys and the listed statuses are dropped; only tasks in another
                        // status, such as RenameError from an earlier failure, go on to transfer.
                        if (_stopTask.ContainsKey(task.TransferKey)) continue;
                        if (task.TransferStatus == TransferFileToPpeStatus.Supports) continue;
                        if (task.TransferStatus == TransferFileToPpeStatus.Broken) continue;
                        if (task.TransferStatus == TransferFileToPpeStatus.Force) continue;
                        if (task.TransferStatus == TransferFileToPpeStatus.Supported) continue;
                        if (task.TransferStatus == TransferFileToPpeStatus.BreakUserLoop) continue;
                        if (task.TransferStatus == TransferFileToPpeStatus.Normal) continue;
                        if (task.TransferStatus == TransferFileToPpeStatus.Supports) continue;
                        if (task.TransferStatus == TransferFileToPpeStatus.Deleted) continue;

                        // This polls every two seconds until the connection state is Worked, and
                        // the whole queue waits with it.
                        while (_checkConnector.State != ServerConnectionState.Worked)
                        {
                            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(2));
                        }

                        TransferFile(task);
                    }
                    if (_tasks.Count == 0)
                    {
                        // Failed tasks come back only once the queue is empty, and AddtoUpload
                        // returns at once, so the worker goes Idle and waits until Upload wakes it
                        // with them.
                        if (_failtasks.Count > 0)
                        {
                            AddtoUpload();
                        }
                        UploadStatus = UploadStatus.Idle;
                        handleLock.WaitEvent();
                    }

                    // UploadStatus has a public setter; when it is Stop, the worker waits for the
                    // next signal instead of looping.
                    if (UploadStatus == UploadStatus.Stop)
                    {
                        handleLock.WaitEvent();
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged and the loop goes on.
                    _logger.Error(e, true);
                }
            }
        }

        /// <summary>
        /// Добавление заданий по выгрузке в очередь 
        /// </summary>
        private void AddtoUpload()
        {
            TaskPool.WorkItem(() =>
            {
                // The five-second pause runs on its own work item, which spaces out retries
                // without holding the worker; each task comes back through Upload, which wakes the
                // worker.
                System.Threading.Thread.Sleep(5000);
                while (_failtasks.Count > 0)
                {
                    if (_failtasks.TryDequeue(out var task))
                    {
                        Upload(task);
                    }
                }
            });
        }

        /// <summary>
        /// Получение файлов с сервера
        /// </summary>
        /// <param name="task">Задание</param>
        private void TransferFile(HeaderTransferFileDto task)
        {
            try
            {
                while (_checkConnector.State != ServerConnectionState.Worked)
                {
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(2));
                }
                // This is the same path UploadChunkItem writes to.
                var filePath = Path.Combine(_enviroment.DownloadFolder, Path.GetFileName(task.Hash));

                while (!UploadChunkItem(task))
                {

                    // The stop mark is checked after each unfinished chunk. The server is asked to
                    // set BreakUserLoop, and the local status and the current size are updated
                    // only if its reply contains this TransferKey; either way the task ends
                    // without verification.
                    if (_stopTask.ContainsKey(task.TransferKey))
                    {
                        var result = WcfUtility.ExecuteSafetyWcf<ITransferFileService, int[]>(x => x.SetState(new System.Collections.Generic.Dictionary<int, TransferFileToPpeStatus> { { task.TransferKey, TransferFileToPpeStatus.BreakUserLoop } }),
                            _regionFileTransfer, _logger);
                        if (result?.Any(x => x == task.TransferKey) == true)
                        {
                            task.TransferStatus = TransferFileToPpeStatus.BreakUserLoop;
                            OnFileInfoChange(task, File.Exists(filePath) ? (int)new FileInfo(filePath).Length : 0);
                        }

                        return;
                    }
                }
                // UploadChunkItem sets Stop whenever a chunk is written; a task that ended on a
                // chunk with no data carries the server's state instead and is not verified here.
                if (task.TransferStatus == TransferFileToPpeStatus.Stop ||
                    task.TransferStatus == TransferFileToPpeStatus.ForceStop)
                {

                    // Verification runs only when the file size equals Length exactly.
                    if (task.Length == (File.Exists(filePath) ? (int)new FileInfo(filePath).Length : 0))
                    {
                        if (task.Length > 0)
                        {
                            string hash;
                            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                            {
                                hash = fileStream.GetMd5Hash();
                            }
                            if (hash != task.Hash)
                            {
                                // On a mismatch the file is deleted and progress reset to zero,
                                // but the status stays Stop, and Stop is what SetState sends
                                // below.
                                File.Delete(filePath);
                                OnFileInfoChange(task, 0);
                                _logger.Info($"У файла {task.FilePath} не сошелся хэш");
                            }
                            else
                            {
                                task.TransferStatus = TransferFileToPpeStatus.Supported;
                                OnFileInfoChange(task, task.Length);
                            }
                        }
                        else
                        {
                            // A zero-length task gets an empty file without any chunk request and
                            // is marked Supported directly.
                            File.Create(filePath).Dispose();
                            task.TransferStatus = TransferFileToPpeStatus.Supported;
                            OnFileInfoChange(task, task.Length);
                        }
                        // The resulting status, Supported or Stop, is sent to the service; its
                        // reply is not checked.
                        WcfUtility.ExecuteSafetyWcf<ITransferFileService, int[]>(x => x.SetState(new System.Collections.Generic.Dictionary<int, TransferFileToPpeStatus> { { task.TransferKey, task.TransferStatus } }),
                             _regionFileTransfer, _logger);
                        _logger.Info($"У файла {task.FilePath} изменен статус на {task.TransferStatus.GetDescription()} ");
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception during the transfer is reported as RenameError with zero progress,
                // and the task is retried once the queue drains.
                task.TransferStatus = TransferFileToPpeStatus.RenameError;
                OnFileInfoChange(task, 0);
                _failtasks.Enqueue(task);
                _logger.Error(e, true);
            }
        }

        /// <summary>
        /// Получение с сервера куска файла
        /// </summary>
        /// <param name="headerTransferFileDto">Задание</param>
        private bool UploadChunkItem(HeaderTransferFileDto headerTransferFileDto)
        {
            var filePath = Path.Combine(_enviroment.DownloadFolder, Path.GetFileName(headerTransferFileDto.Hash));
            // The offset is the file's current length, so downloads resume where the file stopped.
            int lastUploadedChunck = File.Exists(filePath) ? (int)new FileInfo(filePath).Length : 0;
            if (lastUploadedChunck < headerTransferFileDto.Length)
            {

                var fileChunc = WcfUtility.ExecuteSafetyWcf<ITransferFileService, TransferChunkDto>(
                    x => x.GetFileChunk(headerTransferFileDto.TransferKey, lastUploadedChunck),
                    _regionFileTransfer, _logger);



                if (fileChunc.TransferData != null)
                {
                    // Each written chunk sets Stop, which TransferFile treats as ready to verify.
                    headerTransferFileDto.TransferStatus = TransferFileToPpeStatus.Stop;
                    using (var fileStream = new FileStream(filePath,
                        FileMode.OpenOrCreate))
                    {
                        fileStream.Position = lastUploadedChunck;
                        fileStream.Write(fileChunc.TransferData, 0,
                            fileChunc.TransferData.Length);
                    }
                    lastUploadedChunck += fileChunc.TransferData.Length;
                }
                else
                {
                    // With no data the server's state replaces the task's and the download ends
                    // there, which lets the server end or redirect it.
                    headerTransferFileDto.TransferStatus = fileChunc.State;
                    OnFileInfoChange(headerTransferFileDto, lastUploadedChunck);
                    return true;
                }
            }



            // This is also reported when no request was made because the file already held Length
            // bytes.
            OnFileInfoChange(headerTransferFileDto, lastUploadedChunck);
            // Example: with a Length of 300 and 100-byte chunks, the offsets are 0, 100 and 200,
            // and then 300 == 300 ends the caller's loop.
            return lastUploadedChunck == headerTransferFileDto.Length;
        }

        #endregion
    }
}
