/*
 * Downloads full packages from the server one at a time on a background loop, each into a single
 * file that resumes from its current size. It then checks the file's MD5 against the package hash
 * and reports the OnClient status to the server. RunTask queues packages and signals the event
 * lock, and UploadToServer stores each dequeued package in _currentTask and calls TransferFile,
 * which repeats UploadChunkItem. StopTasks empties the queue and clears _currentTask, which the
 * chunk loop reads again after each unfinished chunk, so a running download stops at the next
 * chunk boundary. OnFileInfoChange reports progress as bytes of the file.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;
using Evvetia.Common.Services;
using Evvetia.Extension;
using StationClient.Core.CheckConnectors;
using StationClient.Core.Utils;

namespace StationClient.Core.Core.Download
{
    /// <summary>
    /// Прокси для выгрузки файлов из сервера
    /// </summary>
    public class FileDownloadQueue
    {
        #region Fields
        private readonly ILogger _logger;
        private readonly IAuthorizationHelper _authorizationHelper;
        private readonly Enviroment _enviroment;
        private readonly IFileDownloadClient _fileDownloadClient;
        #endregion

        #region Proprrties
        /// <summary>
        /// очередь для выгрузки
        /// </summary>
        private readonly ConcurrentQueue<ClientConnectors.DataContracts.Federal.FullPackageDto> _tasks =
            new ConcurrentQueue<ClientConnectors.DataContracts.Federal.FullPackageDto>();

        /// <summary>
        /// Обьект блокировки
        /// </summary>
        private readonly EventHandleLock _handleLock = new EventHandleLock();

        /// <summary>
        /// Текущее выполняемое задание
        /// </summary>
        private ClientConnectors.DataContracts.Federal.FullPackageDto _currentTask;
        #endregion

        #region Actions
        /// <summary>
        /// Действие при смене статуса загрузки (при получении файла с сервера)
        /// </summary>
        public event Action<ClientConnectors.DataContracts.Federal.FullPackageDto, long> OnFileInfoChange = (a, b) => { };
        #endregion

        #region Constructors
        public FileDownloadQueue(ILogger logger,
            IAuthorizationHelper authorizationHelper,
            Enviroment enviroment, IFileDownloadClient fileDownloadClient
            )
        {
            _logger = logger;
            _authorizationHelper = authorizationHelper;
            _enviroment = enviroment;
            _fileDownloadClient = fileDownloadClient;
            // The queue loop is handed to TaskPool at construction and never exits.
            TaskPool.WorkItem(UploadToServer);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Остановка заданий
        /// </summary>
        public void StopTasks()
        {
            // The queue is emptied on the caller's thread while the worker may be inside a chunk
            // request; that request still finishes before the worker sees the cleared task.
            while (!_tasks.IsEmpty)
                _tasks.TryDequeue(out var task);
            _currentTask = null;
        }

        /// <summary>
        /// Старт задания для получения с сервера
        /// </summary>
        /// <param name="task">Задание</param>
        public void RunTask(ClientConnectors.DataContracts.Federal.FullPackageDto task)
        {
            // Duplicates are matched by package Number only among tasks still waiting, not against
            // _currentTask.
            if (_tasks.All(x => x.Number != task.Number))
            {
                _tasks.Enqueue(task);
            }
            // The event is set even for a duplicate, so the worker is woken either way.
            _handleLock.Set();
        }

        /// <summary>
        /// Обработчик очереди
        /// </summary>
        private void UploadToServer()
        {
            while (true)
            {
                try
                {
                    if (_tasks.TryDequeue(out var task))
                    {
                        // Packages whose CanProcessed is false are dropped without any request.
                        if (!task.CanProcessed) continue;
                        _currentTask = task;
                        TransferFile();
                    }
                    // The worker blocks only when the queue is empty.
                    if (_tasks.Count == 0)
                    {
                        _handleLock.WaitEvent();
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(e, true);
                }

            }
        }

        /// <summary>
        /// Получение файлов с сервера
        /// </summary>
        private void TransferFile()
        {
            long sum = 0;
            ClientConnectors.DataContracts.Federal.FullPackageDto task;
            try
            {
                // The task is copied into a local, so the checks below keep working on it even if
                // StopTasks clears the field.
                task = _currentTask;

                while (task != null && !UploadChunkItem(task)) { task = _currentTask; };

                // A null here means StopTasks ran during the download, so no verification or
                // status change follows.
                if (task == null) return;
            }
            catch (Exception e)
            {
                _logger.Error(e, true);
                return;
            }
            sum = 0;
            // The file is named by the package Number under the folder for its FullPackageType,
            // which is the same path UploadChunkItem writes to.
            var filePath = Path.Combine(_enviroment.Folder(task.FullPackageType), task.Number.ToString());
            if (task.CanDownload)
            {
                // A file at least FileLength long is hashed; a shorter one leaves sum at zero, so
                // no status is sent.
                if (task.FileLength <= (File.Exists(filePath) ? new FileInfo(filePath).Length : 0))
                {
                    var hash = string.Empty;
                    using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        hash = fileStream.GetMd5Hash();
                    }
                    if (hash != task.PackageHash)
                    {
                        _logger.Error($"У файла {task.PackagePath} не сошелся хэш", true);
                        // The file is deleted so that the next download of this package starts at
                        // offset zero, and progress is reported as 0.
                        File.Delete(filePath);
                        OnFileInfoChange(task, sum);
                        return;
                    }
                    sum += task.FileLength;
                }
            }
            // Example: a FileLength of 500 and a matching 500-byte file give sum 500, so OnClient
            // is sent; the Downloaded check skips packages already marked that way.
            if (sum == task.FileLength && !task.Downloaded)
            {
                var argument = new ClientConnectors.DataContracts.Federal.FullPackageArgument()
                {
                    RegionCode = _authorizationHelper.RegionCode,
                    StationCode = _authorizationHelper.StationCode,
                    FullPackageNumber = task.Number,
                    FullPackageType = task.FullPackageType
                };

                // The server status changes before the local one, so a throw from ChangeStatus
                // reaches the queue loop's handler and leaves the task unchanged.
                _fileDownloadClient.ChangeStatus(argument, FullPackageStatuses.OnClient);
                  
                task.SetStatusToDownloaded();
                _logger.Info($"Изменили статус на {FullPackageStatuses.OnClient.ToString()} у пакета  {Path.GetFileName(task.PackagePath)}");
            }
            OnFileInfoChange(task, sum);
            
        }

        /// <summary>
        /// Получение с сервера куска файла
        /// </summary>
        /// <param name="task">Задание</param>
        private bool UploadChunkItem(ClientConnectors.DataContracts.Federal.FullPackageDto task)
        {
            var filePath = Path.Combine(_enviroment.Folder(task.FullPackageType), task.Number.ToString());
            // The offset is the file's current length, so a partial file resumes and a missing one
            // starts at zero.
            var lastUploadedChunk = File.Exists(filePath) ? new FileInfo(filePath).Length : 0;
            if (lastUploadedChunk < task.FileLength)
            {

                var argument = new ClientConnectors.DataContracts.Federal.FullPackageArgument()
                {
                    RegionCode = _authorizationHelper.RegionCode,
                    StationCode = _authorizationHelper.StationCode,
                    FullPackageNumber = task.Number,
                    FullPackageType = task.FullPackageType
                };

                var fileChunc = _fileDownloadClient.GetFileChunk(argument, lastUploadedChunk);
                if (fileChunc == null)
                {
                    _logger.Info($"Сервер вернул null для файла {task.PackagePath}");
                    // Every queued package is cleared and the worker waits five seconds; false
                    // then makes TransferFile ask for the same offset again, unless StopTasks has
                    // cleared _currentTask in the meantime.
                    while (!_tasks.IsEmpty)
                        _tasks.TryDequeue(out var t);
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(5));
                    return false;
                }

                

                    // The Download status is sent before any bytes are written, on each chunk
                    // while InProgress is false and CanDownload is true.
                    if (!task.InProgress && task.CanDownload)
                    {
                            _fileDownloadClient.ChangeStatus(argument, FullPackageStatuses.Download);
                            _logger.Info($"Изменили статус на {FullPackageStatuses.Download.ToString()} у пакета  {Path.GetFileName(task.PackagePath)}");
                    }

                if (task.CanDownload && fileChunc.TransferData?.Length > 0)
                {
                    task.SetStatusToDownloading();
                    using (var fileStream = new FileStream(filePath,
                        FileMode.OpenOrCreate))
                    {
                        // OpenOrCreate keeps the existing bytes, and the chunk is written at the
                        // old length.
                        fileStream.Position = lastUploadedChunk;
                        fileStream.Write(fileChunc.TransferData, 0,
                            fileChunc.TransferData.Length);
                    }
                    lastUploadedChunk += fileChunc.TransferData.Length;
                }
                else
                {
                    // Nothing to write, or a package that is not to be downloaded: the same offset
                    // would bring the same answer, so the caller's loop ends and the next listing
                    // queues the package again.
                    return true;
                }
                // Progress is the absolute byte count of this one file, not offset by any other
                // package.
                OnFileInfoChange(task, lastUploadedChunk);
            }
            // True ends the caller's loop; false means data was written and the next offset is
            // asked for.
            return lastUploadedChunk >= task.FileLength;
        }

        #endregion
    }
}
