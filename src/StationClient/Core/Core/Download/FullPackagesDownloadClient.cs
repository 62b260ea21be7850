/*
 * Calls a service proxy for full package transfer and reports whether the server can be reached.
 * The proxy is resolved from the container and resolved again whenever it is null or a NullProxy.
 * Every call goes through SafeExecute, which turns failures into default results.
 * Endpoint-not-found errors are logged only while _logIfError is set, a flag shared by callers and
 * the poll loop. The constructor starts a loop that polls the connection state and raises
 * OnConnectionStateChange on each change; app exit sets _exit and signals _connectionLock so the
 * loop stops promptly.
 */
using System;
using System.Configuration;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.ServiceInterfaces;
using CommonServiceLocator;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Configurations;
using Evvetia.Common.Entitis;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;
using Evvetia.DataTransfer;
using RegionService.Infrastructure.Dto;
using StationClient.Core.Connectors;

namespace StationClient.Core.Core.Download
{
    public class FullPackagesDownloadClient : IFileDownloadClient, IAutoRegystry<IFileDownloadClient>
    {
        private readonly ILogger _logger;
        private readonly EventHandleLock _connectionLock = new EventHandleLock();
        private bool _logIfError;

        private IFullPackages _fullPackages;

        public FullPackagesDownloadClient(ILogger logger, IApp app)
        {
            _logger=logger;
            // The poll loop runs on a thread-pool thread, and the constructor does not wait for
            // it.
            Task.Run(CheckConnection);
            app.OnExit += () =>
            {
                _exit=true;
                // Signalling the lock wakes the loop from its wait, so it rechecks _exit instead
                // of sleeping out the interval.
                _connectionLock.Set();
            };
        }

        public ServerConnectionState EmConnection { get; set; } = ServerConnectionState.Disable;

        public event Action<ServerConnectionState> OnConnectionStateChange;

        private IFullPackages FullPackages
        {
            get
            {
                // A null or NullProxy value causes another lookup; a real proxy is cached and
                // reused.
                if (_fullPackages is NullProxy||_fullPackages==null)
                {
                    _fullPackages=AutofacBuilder.Get<IFullPackages>();
                }

                return _fullPackages;
            }
        }

        public FullPackageResult ChangeStatus(FullPackageArgument argument,FullPackageStatuses status)
        {
            // Turns on endpoint-not-found logging for this call, and it stays on until the poll
            // loop next sees an unchanged state.
            _logIfError = true;
            return SafeExecute(() => { return FullPackages.ChangeStatus(argument, status); });
        }

        public FullPackagesResult<FullPackageDto[]>[] GetFullPackageDto(FullPackageArgument argument)
        {
               // _locker is static, so calls to this method are serialized across all instances.
               lock (_locker)
               {
                   _logIfError = true;
                   return SafeExecute(() => { return FullPackages.GetPackageDto(argument); });
               }
             
           
        }

        public TransferChunkDto GetFileChunk(FullPackageArgument argument,long lastDownloadedChunk)
        {
            return SafeExecute(() => { return FullPackages.GetFileChunk(argument, lastDownloadedChunk); });
        }

        public ServerConnectionState ClientCanConnect()
        {
            // If the call throws, this returns the enum's zero value.
            return SafeExecute(() => { return FullPackages.ClientCanConnect(); });
        }

        private  void CheckConnection()
        {
            // For ExamCall the loop never starts, so EmConnection stays Disable and no state
            // change is raised.
            if (ConfigurationService.ConfigurationItem.ExamType == Scheduler.Core.Enums.ExamType.ExamCall)
            {
                return;
            }
            Thread.Sleep(TimeSpan.FromSeconds(5));
            while (!_exit)
            {
                var state = ClientCanConnect();
                // The event fires only on a change: two polls in a row returning the same state
                // raise it once at most.
                if (EmConnection!=state)
                {
                    _logIfError=true;
                    EmConnection=state;
                    OnConnectionStateChange?.Invoke(EmConnection);
                }
                else
                {
                    // An unchanged state turns logging off, so a server that stays unreachable is
                    // not logged on every poll.
                    _logIfError=false;
                }
     
                _connectionLock.WaitEvent(WaitInterval());
            }
        }

        private TimeSpan WaitInterval()
        {
            // A missing or non-numeric setting falls back to 60 seconds; a value of "30" gives a
            // 30-second wait.
            if (!int.TryParse(ConfigurationManager.AppSettings["UpdateStatesInterval"], out var value))
            {
                value = 60;
            }

            return TimeSpan.FromSeconds(value);
        }

        private  T SafeExecute<T>(Func<T> func)
        {
            try
            {
                 return func.Invoke();
            }
            catch(EndpointNotFoundException ex)
            {
                if (_logIfError)
                    _logger.Error(ex, true);
                // Failures give default: null for reference results, zero for value types.
                return default;
            }
            catch (ActivationException )
            {
                // Unlike the other exceptions, this one is swallowed without logging.
                return default;
            }
            catch (Exception ex)
            {
                _logger.Error(ex,true);
                return default;
            }
           

        }

        /// <summary>
        /// Set only by the exit handler and read by the poll loop on each pass.
        /// </summary>
        private bool _exit;

        private static object _locker=new object();
    }
}
