/*
 * Polls the file download client for this station's full packages and hands them to
 * PackageRequestRefresh subscribers. One background loop starts in the constructor but does no
 * polling until Start. It blocks while the client is disconnected or the station record is
 * missing, and it is woken through the shared EventHandleLock by Start, a reconnect or application
 * exit. Between rounds it waits the configured interval.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.Entitis;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.DataTransfer;
using StationClient.Core.Core.Download;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.Utils;

namespace StationClient.Core.Core.Upload
{
    public class FullPackageRequestMonitor : IFullPackageRequestMonitor
    {
        private readonly ILogger _logger;
        private readonly IFileDownloadClient _fileDownloadClient;
        private readonly IDatasourceService _datasource;
        private readonly IAuthorizationHelper _authorizationHelper;
        public event Action<FullPackageDto[]> PackageRequestRefresh;
        private readonly EventHandleLock _handleLock = new EventHandleLock();
        private Task checkChanges;
        private bool _exit;
        private bool _isStart;

        public FullPackageRequestMonitor(ILogger logger, IFileDownloadClient fileDownloadClient,
            IDatasourceService datasource, IApp app, IAuthorizationHelper authorizationHelper)
        {
            _logger = logger;
            _fileDownloadClient = fileDownloadClient;
            _datasource = datasource;
            _authorizationHelper = authorizationHelper;
            checkChanges = Task.Factory.StartNew(CheckChanges);
            app.OnExit += () =>
            {
                _exit = true;
                _handleLock.Set();
            };

            _fileDownloadClient.OnConnectionStateChange += (ServerConnectionState s) =>
            {
                if (s == ServerConnectionState.Connected)
                {
                    _handleLock.Set();
                }
            };
        }

        private StationInfo _station;
        private StationInfo Station
        {
            get
            {
                // Caches the station once it is found; a null result is not cached, so later reads
                // query the data source again.
                return _station ?? (_station = _datasource.Get<StationInfo>());
            }
        }

        public void Start()
        {
            // Only a change from stopped to started signals the loop, so repeated Start calls do
            // nothing.
            if (!_isStart)
            {
                _isStart = true;
                _handleLock.Set();
            }
        }

        public void Stop()
        {
            // Just clears the flag: a wait in progress is not cut short, and the loop sees the
            // flag on its next pass.
            _isStart = false;
        }

        private int WaitInterval()
        {
            int interval;
            // The value is in seconds; a missing or non-numeric UpdateStatesInterval such as "abc"
            // falls back to 600, and the setting is read again on every round.
            if (!int.TryParse(System.Configuration.ConfigurationManager.AppSettings["UpdateStatesInterval"], out interval))
            {
                interval = 600;
            }
            return interval;
        }

        private void CheckChanges()
        {
            while (!_exit)
            {
                try
                {
                    if (_fileDownloadClient.EmConnection != ServerConnectionState.Connected)
                    {
                        _handleLock.WaitEvent();
                    }
                    if (Station == null)
                    {
                        // The continue still runs the finally block, so a missing station costs
                        // this 60 second wait plus a full interval, which is 660 seconds with the
                        // default.
                        _handleLock.WaitEvent(TimeSpan.FromSeconds(60));
                        continue;
                    }

                    if (!_isStart)
                    {
                        // A stopped monitor blocks here until Start or exit signals it. Woken by a
                        // reconnect or exit while still stopped, it does not poll.
                        _handleLock.WaitEvent();
                    }

                    if (_isStart)
                        UpdateUploadedFiles();
                }
                catch (Exception e)
                {
                    _logger.Error(e, true);
                }
                finally
                {
                    // Also runs after errors, so a failing round is retried only after the
                    // interval instead of spinning.
                    _handleLock.WaitEvent(TimeSpan.FromSeconds(WaitInterval()));
                }
            }
        }

        private void UpdateUploadedFiles()
        {
            try
            {
                // Polls only while the station is authorized and not in reserve mode; with no
                // helper it never polls.
                if (_authorizationHelper != null && _authorizationHelper.IsAuthorized && !_authorizationHelper.IsReserve)
                {
                    var arg = new FullPackageArgument
                    {
                        RegionCode = Station.RegionCode,
                        StationCode = Station.StationCode
                    };
                    var result = _fileDownloadClient.GetFullPackageDto(arg);

                    // Copied to a local so that the null check and the call use the same delegate.
                    var act = PackageRequestRefresh;
                    if (act != null && result != null)
                    {
                        // Flattens the per-result arrays and skips null ones; results holding 2
                        // packages, 3 packages and null give one array of 5.
                        act(result
                            .Where(x => x.ReturnValue != null)
                            .SelectMany(x => x.ReturnValue)
                            .ToArray());
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, true);
            }
        }
    }
}
