/*
 * Queues act files for upload and sends them one at a time on a background loop that the
 * constructor starts. Add enqueues an item and signals the event lock to wake the loop. When the
 * queue is empty, the loop waits up to five seconds, then dequeues one item and hands it to
 * Process. Process calls SendAct with an MD5 of the data and logs the outcome, catching its own
 * exceptions so the loop keeps running. UploadValidator separately compares a report's date,
 * region and station with the stored station info.
 */
using System;
using System.Collections.Concurrent;
using System.ServiceModel;
using ClientConnectors.Connectors;
using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.Entitis;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.DataTransfer;
using Evvetia.Extension;
using Evvetia.ProtocolEntities;
using Evvetia.ProtocolEntities.Acts;
using StationClient.Core.CheckConnectors;

namespace StationClient.Core.MVP.Presenters.DocumentUploads
{
    public class ActsUploadQueue : IActsUploadQueue
    {
        private readonly IApp _iApp;
        private readonly ILogger _logger;
        private readonly IQualeRexManager _qualeRexManager;
        private readonly IDatasourceService _datasourceService;

        /// <summary>
        /// Shared between callers of Add and the background loop; ConcurrentQueue lets both sides
        /// use it without extra locking.
        /// </summary>
        private ConcurrentQueue<ActsUploadItem> _queue = new ConcurrentQueue<ActsUploadItem>();

        public event Action Error;

        private EventHandleLock handleLock = new EventHandleLock();

        public ActsUploadQueue(IApp iApp, ILogger logger,
            IQualeRexManager qualeRexManager, IDatasourceService datasourceService)
        {
            _iApp = iApp;
            _logger = logger;
            _qualeRexManager = qualeRexManager;
            _datasourceService = datasourceService;

            // The loop starts in the constructor and runs until IsExit is set, so items added
            // right after construction are picked up.
            TaskPool.RunTask(run);
        }

        private void run()
        {
            while (!_iApp.IsExit)
            {
                // The wait is skipped while items remain, so a backlog drains without pauses. An
                // idle loop rechecks IsExit at least every five seconds.
                if (_queue.Count == 0)
                {
                    handleLock.WaitEvent(5 * 1000);
                }

                ActsUploadItem item = null;
                // After a wait that timed out, TryDequeue fails on the still-empty queue and the
                // loop simply goes round again.
                if (_queue.TryDequeue(out item))
                {
                    Process(item);
                }
            }
        }

        private void Process(ActsUploadItem item)
        {
            try
            {
                // When the federal connection is not in the Tested state, the dequeued item is not
                // sent: the failure is logged and reported through Error, as a failed send is.
                if (_qualeRexManager.State != ServerConnectionState.Tested)
                {
                    _logger.Info("Нет подключения к порталу, файл не передан: {0}, {1}", item.Report.ExamDate, item.Filename);
                    if (Error != null)
                    {
                        Error();
                    }
                    return;
                }

                // The hash is computed over the whole payload and passed to SendAct together with
                // the data.
                string md5 = item.Data.GetMd5Hash();

                _logger.Info(" Передача файла: {0}, {1}", item.Report.ExamDate, item.Filename);

                // A send counts as failed when Execute returns false; the failed item is not
                // requeued.
                if (!_qualeRexManager.Execute<IKeyService, bool>(c => c.SendAct(item.Report, item.Filename, md5, item.Data), false))
                {
                    _logger.Info("Ошибка при передаче файла: {0}, {1}", item.Report.ExamDate, item.Filename);
                    // A failed send returns here, so the station report date below is not saved
                    // and the "sent" message is not logged.
                    if (Error != null)
                    {
                        Error();
                    }
                    return;
                }

                if (item.Report is ActStationClientReport)
                {
                    // With no stored settings, a new instance with UseProxy false is created and
                    // then saved, carrying the send time.
                    SettingsStation settings = _datasourceService.Get<SettingsStation>() ??
                                               new SettingsStation(false) {UseProxy = false};

                    // Only ActStationClientReport items record this time; other report types skip
                    // the settings update.
                    settings.SendChannelTypeDate = DateTime.Now;
                    _datasourceService.Save(settings);
                }

                _logger.Info("Файл передан: {0}, {1}", item.Report.ExamDate, item.Filename);
            }
            catch (FaultException ex)
            {
                // Exceptions only log here and do not raise Error, unlike the two failure paths
                // above. The item is dropped either way.
                _logger.Info("Ошибка сервера: {0}, {1}", item.Report.ExamDate, item.Filename);
                _logger.Info(ex.Message ?? "");

                _logger.Error(ex ?? new FaultException(new FaultReason("Ошибка FaultException")));
            }
            catch (Exception ex)
            {
                _logger.Info("Ошибка передачи файла: {0}, {1}", item.Report.ExamDate, item.Filename);
                _logger.Error(ex);
            }
        }

        public void Add(BaseReport report, string filename, byte[] data)
        {
            // Add never blocks; sending happens later on the loop thread.
            _queue.Enqueue(new ActsUploadItem()
            {
                Report = report,
                Filename = filename,
                Data = data
            });
            // Set comes after Enqueue so that a woken loop finds the new item.
            handleLock.Set();
        }
    }

    /// <summary>
    /// One pending upload: the report, its file name and the raw bytes.
    /// </summary>
    class ActsUploadItem
    {
        public BaseReport Report { get; set; }
        public string Filename { get; set; }
        public byte[] Data { get; set; }
    }

    public class UploadValidator : IUploadValidator
    {
        private readonly IDatasourceService _datasource;

        public UploadValidator(IDatasourceService datasource)
        {
            _datasource = datasource;
        }

        /// <summary>
        /// With no StationInfo stored, the result is EmptyInfo alone. Otherwise the date outcome is
        /// chosen first: a null selectedDate gives WrongSelectedDate, and a mismatch gives
        /// WrongExamDate. Region and station mismatches are then added as flags.
        /// </summary>
        public UploadValidatorResult Validate(BaseReport doc, DateTime? selectedDate)
        {
            var config = _datasource.Get<StationClient.Core.DatabaseEntities.StationInfo>();

            UploadValidatorResult res = UploadValidatorResult.Ok;
            if (config != null)
            {
                if (selectedDate == null)
                {
                    res = UploadValidatorResult.WrongSelectedDate;
                }
                else if (doc.ExamDate != selectedDate)
                {
                    res = UploadValidatorResult.WrongExamDate;
                }

                // For example, a null selectedDate plus a different RegionCode yields
                // WrongSelectedDate | WrongRegion. If the region alone differs, the result is just
                // WrongRegion.
                if (doc.RegionCode != config.RegionCode)
                {
                    if (res == UploadValidatorResult.Ok)
                    {
                        res = UploadValidatorResult.WrongRegion;
                    }
                    else
                    {
                        res |= UploadValidatorResult.WrongRegion;
                    }
                }
                if (doc.StationCode != config.StationCode)
                {
                    if (res == UploadValidatorResult.Ok)
                    {
                        res = UploadValidatorResult.WrongStation;
                    }
                    else
                    {
                        res |= UploadValidatorResult.WrongStation;
                    }
                }
            }
            else
            {
                return UploadValidatorResult.EmptyInfo;
            }
            return res;
        }
    }
}
