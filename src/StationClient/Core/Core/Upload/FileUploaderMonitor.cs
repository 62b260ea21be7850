/*
 * Runs one long-running loop that wakes on a shared EventHandleLock or after the configured
 * interval. While started and while the region connection is Ok, each pass sends the station's
 * file list to the region service and applies the answers. Start, ForceUpdate, a connection change
 * to Ok and application exit all set the lock, so each cuts the current wait short. The loop
 * begins in the constructor and ends only after the app's OnExit handler sets the exit flag.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using ClientConnectors.Connectors;
using ClientConnectors.Utils;
using Evvetia.Common.Entitis;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.DataTransfer;
using RegionService.Infrastructure.Enums;
using RegionService.Interfaces;
using StationClient.Core.CheckConnectors;
using StationClient.Core.DatabaseEntities;

namespace StationClient.Core.Core.Upload
{
    /// <summary>
    /// Монитор состояний переданных файлов: after Start, every UpdateStatesInterval seconds (60 by
    /// default) or on ForceUpdate, sends РЦОИ the station's files and applies the states РЦОИ returns
    /// (saved, refused, deleted, its comment), then raises both refresh events.
    /// </summary>
    public class FileUploaderMonitor : IFileUploaderMonitor
    {
        private readonly ILogger _logger;
        private readonly IDatasourceService _datasource;
        private readonly BaseConnector<IRegionService> _connector;
        private readonly IRegionCheckConnector _checkConnector;
        /// <summary>
        /// Shared wake-up signal; it only ends a wait, and the loop re-reads _exit and _isStart
        /// after each wake.
        /// </summary>
        private readonly EventHandleLock _handleLock = new EventHandleLock();
        private bool _exit;
        private bool _isStart;

        public event Action RefreshStationCompleteState = () => { };

        public event Action RefreshTransferHeaders = () => { };

        public FileUploaderMonitor(ILogger logger, IDatasourceService datasource, BaseConnector<IRegionService> connector,
            IRegionCheckConnector checkConnector, IApp app)
        {
            _logger = logger;
            _datasource = datasource;
            _connector = connector;
            _checkConnector = checkConnector;
            // Regaining the connection wakes the loop at once instead of waiting out the interval;
            // other states leave the lock alone.
            _checkConnector.OnConnectionChange += state =>
            {
                if (state == ServerConnectionState.Ok)
                {
                    _handleLock.Set();
                }
            };
            app.OnExit += () =>
            {
                // _exit is set before the lock so the woken loop sees it and leaves; an exit
                // during UpdateStates takes effect once that pass returns.
                _exit = true;
                _handleLock.Set();
            };
            // The loop runs from construction; until Start is called, it only waits and wakes.
            new Task(CheckChanges, TaskCreationOptions.LongRunning).Start();
        }

        public void Start()
        {
            _isStart = true;
            _handleLock.Set();
        }

        public void Stop()
        {
            // Stop only clears the flag: a pass already running finishes, and later wakes skip the
            // update.
            _isStart = false;
        }

        public void ForceUpdate()
        {
            _handleLock.Set();
        }

        private void CheckChanges()
        {
            // The setting is read once, when the loop begins; a missing or non-numeric value falls
            // back to 60.
            if (!int.TryParse(ConfigurationManager.AppSettings["UpdateStatesInterval"], out var interval))
            {
                interval = 60;
            }
            while (!_exit)
            {
                try
                {
                    if (_isStart && _checkConnector.State == ServerConnectionState.Ok)
                    {
                        UpdateStates();
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged and the loop goes on to its next wait, so one failed pass
                    // does not end monitoring.
                    _logger.Error(e, true);
                }
                _handleLock.WaitEvent(TimeSpan.FromSeconds(interval));
            }
        }

        /// <summary>
        /// РЦОИ answers only for the files whose state it decided; a failed call changes nothing.
        /// </summary>
        private void UpdateStates()
        {
            var station = _datasource.Get<StationInfo>();
            // Without StationInfo there is no station id for the call, so the pass ends before any
            // request or event.
            if (station == null)
            {
                return;
            }
            var files = _datasource.GetAll<FileTransferInfo>().ToList();
            // Each local file goes out with its current state and both comments, for the service
            // to compare with its own record.
            var request = files.Select(f => new FileTransferGeneration
            {
                Hash = f.Hash,
                TransferKey = f.TransferKey,
                SaveItemState = f.TransferStatus,
                SystemStatus = f.SystemStatus,
                LastChange = f.LastChange,
                CommentPpe = f.CommentPPE,
                CommentRcoi = f.CommentRCOI
            }).ToArray();
            // A null list, whether from the service or from the helper, is treated as empty below.
            var states = WcfUtility.ExecuteSafetyWcf(x => x.GetFileGeneration(station.StationId, request)?.ToList(), _connector, _logger);
            foreach (var state in states ?? Enumerable.Empty<FileTransferGeneration>())
            {
                // Answers are matched by TransferKey, and one without a local file is ignored.
                // From a match, only state, last change, РЦОИ comment and system status are
                // applied.
                files.FirstOrDefault(f => f.TransferKey == state.TransferKey)?
                    .UpdateItem(state.SaveItemState, state.LastChange, state.CommentRcoi, state.SystemStatus);
            }
            // Both events are raised after every pass that gets this far, even when no file
            // changed.
            RefreshTransferHeaders();
            RefreshStationCompleteState();
        }
    }
}
