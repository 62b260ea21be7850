/*
 * Polls the QualeRex invoice service for this station's invoices on a chosen exam date and passes
 * them to PackageRequestRefresh subscribers. A background loop begins in the constructor and idles
 * until Start supplies the date. It waits while the manager is disconnected or the station record
 * is missing. Start, a reconnect or application exit wake it through the shared EventHandleLock,
 * and rounds are separated by the configured interval.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading.Tasks;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.ServiceInterfaces;
using InvoicesArg = ClientConnectors.ServiceInterfaces.InvoicesArg;
using Evvetia.Common.Entitis;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.DataTransfer;
using StationClient.Core.CheckConnectors;
using StationClient.Core.DatabaseEntities;

namespace StationClient.Core.Core.Upload
{
    public class PackageRequestMonitor : IPackageRequestMonitor
    {
        private readonly ILogger _logger;
        private readonly IDatasourceService _datasource;
        private readonly IQualeRexManager _qualeRexManager;

        public event Action<IEnumerable<InvoiceDto>> PackageRequestRefresh;
        private readonly EventHandleLock _handleLock = new EventHandleLock();
        private Task checkChanges;
        private bool _exit;
        private bool _isStart;
        private DateTime _examDate;

        public PackageRequestMonitor(ILogger logger, IDatasourceService datasource, IApp app, IQualeRexManager qualeRexManager)
        {
            _logger = logger;
            _datasource = datasource;
            _qualeRexManager = qualeRexManager;
            checkChanges = new Task(CheckChanges);
            checkChanges.Start();
            _qualeRexManager.OnConnectionStateChanged += (sender, e) =>
                                                                   {
                                                                       if (e.CurrentState ==
                                                                           ServerConnectionState.Connected)
                                                                       {
                                                                           _handleLock.Set();
                                                                       }
                                                                   };
            app.OnExit += () =>
                              {
                                  _exit = true;
                                  _handleLock.Set();
                              };
        }

        private StationInfo _station;

        private StationInfo Station
        {
            get
            {
                return _station ?? (_station = _datasource.Get<StationInfo>());
            }
        }

        public void Start(DateTime examDate)
        {
            _isStart = true;
            // Every call signals the lock, so a second Start with another date can wake the loop
            // early for that date.
            _examDate = examDate;
            _handleLock.Set();
        }

        public void Stop()
        {
            // Only clears the flag; the loop stops asking from its next check onward.
            _isStart = false;
        }

        private void CheckChanges()
        {
            int interval;
            // Read once when the loop begins, in seconds; missing or unparsable values fall back
            // to 60, and later changes to the setting are not seen by this loop.
            if (!int.TryParse(ConfigurationManager.AppSettings["UpdateStatesInterval"], out interval))
            {
                interval = 60;
            }
            while (!_exit)
            {
                try
                {
                    if (_qualeRexManager.State != ServerConnectionState.Connected)
                    {
                        // Waits, with no timeout given, until a reconnect, Start or exit signals
                        // the lock.
                        _handleLock.WaitEvent();
                    }

                    if (Station == null)
                    {
                        // Because continue runs the finally block, a missing station means this 60
                        // second wait plus the interval before the next look.
                        _handleLock.WaitEvent(TimeSpan.FromSeconds(60));
                        continue;
                    }

                    if (!_isStart)
                    {
                        _handleLock.WaitEvent();
                    }

                    // A reconnect or exit also ends the wait above: only a started monitor asks.
                    if (_isStart && !_exit)
                    {
                        UpdateUploadedFiles();
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(e, true);
                }
                finally
                {
                    // Runs after every pass, including failed ones and the continue above, so the
                    // loop does at most one round per interval unless the lock is signalled.
                    _handleLock.WaitEvent(TimeSpan.FromSeconds(interval));
                }
            }
        }

        private void UpdateUploadedFiles()
        {
            try
            {
                // Station is read twice here and must be non-null, which the loop checks before
                // calling; the call passes a service timeout of 120 and keeps only the result's
                // ReturnValue.
                var packages = _qualeRexManager.Execute<IInvoicePackages, FullPackagesResult<InvoiceDto[]>>(c => c.GetInvoices(new InvoicesArg { RegionCode = Station.RegionCode, StationCode = Station.StationCode, ExamDate = _examDate }), serviceTimeout: 120).ReturnValue;
                if (PackageRequestRefresh != null)
                {
                    // Subscribers receive ReturnValue exactly as returned, with no filtering.
                    PackageRequestRefresh(packages);
                }
            }
            catch (Exception e)
            {
                // Service errors are logged here, so the loop's own catch only sees failures
                // outside this call.
                _logger.Error(e, true);
            }
        }
    }
}
