/*
 * Downloads each invoice's package files from the server in chunks on one background loop, and
 * resumes each file from its current size on disk. It then checks every file's MD5 against its
 * package hash and marks the invoice Approve on the server once all of them are complete and
 * match. RunTask adds invoices to a concurrent queue and signals the event lock. UploadToServer,
 * started from the constructor, dequeues each invoice and calls TransferFile, which repeats
 * UploadChunkItem for every package. OnFileInfoChange reports progress as a byte count across all
 * of an invoice's packages.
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
using StationClient.Core.Core.Upload;
using StationClient.Core.Utils;

namespace StationClient.Core.Core.Download
{
    using ClientConnectors.DataContracts.Federal;
    using ClientConnectors.ServiceInterfaces;
    /// <summary>
    /// Прокси для выгрузки файлов из сервера
    /// </summary>
    public class FileDownloadPackageQueue
    {
        #region Fields
        private readonly ILogger _logger;
        private readonly IQualeRexManager _qualeRexManager;
        private readonly Enviroment _enviroment;
        #endregion

        #region Proprrties
        /// <summary>
        /// очередь для выгрузки
        /// </summary>
        private readonly ConcurrentQueue<ClientConnectors.DataContracts.Federal.InvoiceDto> _tasks =
            new ConcurrentQueue<ClientConnectors.DataContracts.Federal.InvoiceDto>();

        /// <summary>
        /// Обекст блокировки
        /// </summary>
        EventHandleLock handleLock = new EventHandleLock();

        /// <summary>
        /// Статус выгрузки
        /// </summary>
        public UploadStatus UploadStatus { get; set; }
        #endregion

        #region Actions
        /// <summary>
        /// Действие при смене статуса загрузки (при получении файла с сервера)
        /// </summary>
        public event Action<ClientConnectors.DataContracts.Federal.InvoiceDto, long> OnFileInfoChange = (a, b) => { };
        #endregion

        #region Constructors
        public FileDownloadPackageQueue(ILogger logger, IQualeRexManager qualeRexManager, Enviroment enviroment)
        {
            _logger = logger;
            _qualeRexManager = qualeRexManager;
            _enviroment = enviroment;
            UploadStatus = UploadStatus.Idle;
            // The queue loop is handed to TaskPool at construction and never exits, so each
            // instance keeps one worker for its lifetime.
            TaskPool.WorkItem(UploadToServer);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Старт задания для получения с сервера
        /// </summary>
        /// <param name="task">Задание</param>
        public void RunTask(ClientConnectors.DataContracts.Federal.InvoiceDto task)
        {
            // Duplicates are matched by invoice Number only among tasks still waiting, so an
            // invoice already dequeued and being transferred can be queued again.
            if (_tasks.All(x => x.Number != task.Number))
            {
                _tasks.Enqueue(task);
            }
            // The event is set even when the task was a duplicate, so the worker is woken either
            // way.
            handleLock.Set();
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

                        // Invoices that already failed or are complete are dropped without any
                        // request to the server.
                        if (task.Status == InvoiceInfoStatuses.Fail) continue;
                        if (task.Status == InvoiceInfoStatuses.Complete) continue;
                        TransferFile(task);

                    }
                    // The worker blocks only when the queue is empty; otherwise it goes straight
                    // to the next item.
                    if (_tasks.Count == 0)
                    {
                        handleLock.WaitEvent();
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged and the loop goes on, so one bad invoice does not stop the
                    // worker.
                    _logger.Error(e, true);
                }

            }
        }

        /// <summary>
        /// Получение файлов с сервера
        /// </summary>
        /// <param name="task">Задание</param>
        private void TransferFile(ClientConnectors.DataContracts.Federal.InvoiceDto task)
        {
            // sum holds the bytes of the packages already handled, so progress for a later package
            // is offset by the lengths of those before it.
            long sum = 0;
            try
            {
                foreach (var invoicePackage in task.Packages)
                {


                    // All packages of an invoice share a folder named by the invoice Number, and
                    // each file in it is named by its InvoicePackageId.
                    var filePath = Path.Combine(_enviroment.PackagesFolder, task.Number.ToString());
                    if (!Directory.Exists(filePath))
                    { Directory.CreateDirectory(filePath); }

                    // Repeats chunk requests until this package's file reaches its FileLength or
                    // the server has no more bytes for it.
                    while (!UploadChunkItem(task, invoicePackage, sum))
                    {
                    }

                    // The full FileLength is added even when the chunk loop ended early on a null
                    // or empty chunk.
                    sum += invoicePackage.FileLength;
                }
            }
            catch (Exception e)
            {
                // A failure while downloading skips the verification below, so the invoice is
                // neither approved nor reported in this pass.
                _logger.Error(e, true);
                return;
            }
            // Verification counts again from zero and adds only files that are complete and match
            // their hash.
            sum = 0;

            foreach (var file in task.Packages)
            {
                var filePath = Path.Combine(_enviroment.PackagesFolder, task.Number.ToString(), file.InvoicePackageId.ToString());

                // Files are checked only while the invoice status is Part, Header or Approve; in
                // any other status sum stays zero, and no approval follows unless the packages
                // total zero bytes.
                if (task.Status == InvoiceInfoStatuses.Part || task.Status == InvoiceInfoStatuses.Header || task.Status == InvoiceInfoStatuses.Approve)
                {
                    // A file shorter or longer than FileLength is neither hashed nor counted,
                    // which keeps sum below the total.
                    if (file.FileLength == (File.Exists(filePath) ? (int)new FileInfo(filePath).Length : 0))
                    {
                        var hash = String.Empty;
                        using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                        {
                            hash = fileStream.GetMd5Hash();
                        }
                        if (hash != file.PackageHash)
                        {
                            _logger.Error($"У файла {file.PackagePath} не сошелся хэш", true);
                            // The bad file is deleted, so the next transfer of this invoice finds
                            // no file and asks for it from offset zero; progress is reported with
                            // the bytes verified so far.
                            File.Delete(filePath);
                            OnFileInfoChange(task, sum);
                            return;
                        }
                        sum += file.FileLength;
                    }

                }
            }

            // Example: packages of 100 and 50 bytes that both match give sum 150, equal to the
            // total of 150, so the invoice is approved; if only the first matches, 100 falls short
            // and nothing is sent.
            if (sum == task.Packages.Sum(x => (long)x.FileLength))
            {
                // The server is told Approve before the local status changes, so if this call
                // throws, the task keeps its old status and the exception reaches the queue loop.
                _qualeRexManager.Execute<IInvoicePackages>(c =>
              {
                  c.ChangeInvoiceSatatus(task.Number, InvoiceInfoStatuses.Approve);
              });

                task.Status = InvoiceInfoStatuses.Approve;
            }
            // Progress is reported whether or not the approval happened.
            OnFileInfoChange(task, sum);

        }

        /// <summary>
        /// Получение с сервера куска файла
        /// </summary>
        /// <param name="task">Задание</param>
        /// <param name="invoicePackage">метаданные файла</param>
        /// <param name="sum">отправленная часть</param>
        private bool UploadChunkItem(ClientConnectors.DataContracts.Federal.InvoiceDto task, ClientConnectors.DataContracts.Federal.InvoicePackagesDto invoicePackage, long sum)
        {
            var filePath = Path.Combine(_enviroment.PackagesFolder, task.Number.ToString(), invoicePackage.InvoicePackageId.ToString());
            // The offset is the file's current length, so a partial file resumes where it stopped
            // and a missing file starts at zero.
            int lastUploadedChunk = File.Exists(filePath) ? (int)new FileInfo(filePath).Length : 0;
            if (lastUploadedChunk < invoicePackage.FileLength)
            {

                var fileChunc = _qualeRexManager.Execute<IInvoicePackages, RegionService.Infrastructure.Dto.TransferChunkDto>(
                  c =>
              {
                  return c.GetFileChunk(task.Number, invoicePackage.InvoicePackageId, lastUploadedChunk);
              });
                if (fileChunc == null)
                {
                    _logger.Error($"Сервер вернул null для файла {invoicePackage.PackagePath}", true);
                    // A null chunk clears all queued invoices and ends the requests for this
                    // package; the invoice's other packages are still asked for.
                    while (!_tasks.IsEmpty)
                        _tasks.TryDequeue(out var t);
                    return true;
                }

                else
                {

                    // The server is told Part as long as the local status differs; once a chunk
                    // with data sets Part below, later chunks skip this call.
                    if (task.Status != InvoiceInfoStatuses.Part)
                    { 
                    _qualeRexManager.Execute<IInvoicePackages>(c =>
                      {
                          c.ChangeInvoiceSatatus(task.Number, InvoiceInfoStatuses.Part);
                      });
                    }
                  
                   
                }

                if (fileChunc.TransferData != null)
                {
                        task.Status = InvoiceInfoStatuses.Part;
                        using (var fileStream = new FileStream(filePath,
                            FileMode.OpenOrCreate))
                        {
                            // OpenOrCreate keeps the existing bytes, and setting the position to
                            // the old length puts the chunk right after them.
                            fileStream.Position = lastUploadedChunk;
                            fileStream.Write(fileChunc.TransferData, 0,
                                fileChunc.TransferData.Length);
                        }
                        lastUploadedChunk += fileChunc.TransferData.Length;
                }
                

               
                // Example: with an earlier 100-byte package and 30 bytes of this one on disk, 130
                // is reported.
                OnFileInfoChange(task, sum + lastUploadedChunk);
                // A chunk without bytes would come again for the same offset: the requests end.
                if (fileChunc.TransferData == null || fileChunc.TransferData.Length == 0)
                    return true;
            }
            // Returns false while bytes are still missing, so TransferFile asks again; a file
            // already at or past FileLength needs no request.
            return lastUploadedChunk >= invoicePackage.FileLength;
        }

        #endregion
    }
}
