/*
 * Routes service calls for the federal portal to connectors picked by contract type, and runs two
 * background polling loops, one for the main portal and one for the reserve portal. Each loop
 * reports the state it observes through SetActiveConnectionState, which serializes updates under
 * one lock and may switch every connector between the main and reserve schemas. The loops block on
 * EventHandleLock objects. Start releases them early, a run of main-portal failures wakes the
 * reserve loop, and the application's exit handler releases both. Switching to the reserve
 * suspends main polling, and going back to the main resumes it.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ClientConnectors.Connectors;
using Evvetia.Common.Helper;
using Evvetia.DataTransfer;
using Evvetia.Common.Services;
using Evvetia.Common.Infrastructure;
using Evvetia.Common;
using Evvetia.Common.Entitis;
using Evvetia.Common.MVP;
using Evvetia.Common.MVP.Interfaces;
using Evvetia.Common.MVP.Presenters;
using Evvetia.Common.AutofacImpl;


using Evvetia.Extension;
using Evvetia.Common.Extensions;
using ClientConnectors.ServiceInterfaces;
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common.Configurations;
using CommonServiceLocator;
using Scheduler.Core.Enums;

namespace StationClient.Core.CheckConnectors
{
    /// <summary>
    /// Owns the connection schema state shared by both polling threads and by every Execute caller.
    /// CurrentConnection decides which portal's state State reports and which schema the registered
    /// connectors use.
    /// </summary>
    public class QualeRexManager : IQualeRexManager
    {
        /// <summary>
        /// The same instance is registered in _contracts for the check contract, so
        /// SwitchToReserveSchema re-targets this connector as well as the ones used by Execute.
        /// </summary>
        private readonly ClientConnectors.Connectors.FederalCheckConnnectionServiceConnector _mainCheckConnector;
        /// <summary>
        /// Built inside CheckReserve and switched permanently to the reserve schema, so reserve
        /// polling never depends on the current schema of the shared connectors.
        /// </summary>
        private ClientConnectors.Connectors.FederalCheckConnnectionServiceConnector _reserveCheckConnector;

        private readonly IDatasourceService _datasourceService;

        private readonly ILogger _logger;        

        /// <summary>
        /// Set once by the application exit handler. Both polling loops test it before each
        /// iteration.
        /// </summary>
        private bool _exit;


        /// <summary>
        /// Consecutive NoConnection reports for the main portal while the main schema is active and
        /// a reserve address is usable. Once it exceeds Settings.AttemptCount, reserve polling is
        /// woken.
        /// </summary>
        private int _faultAttemptCount;

        /// <summary>
        /// Raised after the main check sees FullConnected, carrying the full-package URL and the
        /// result of probing that service (NoConnection if the probe throws).
        /// </summary>
        public event Action<string, ServerConnectionState> OnFullPackageAdressChange;

        /// <summary>
        /// Raised only when ActiveIsReserve actually changes value.
        /// </summary>
        public event Action<bool> OnFederalPortalStateChanged;

        /// <summary>
        /// Изменение состояния схемы подключения к ФП
        /// </summary>
        public event EventHandler<FederalConnectionStateChangedEventArgs> OnConnectionStateChanged;

        /// <summary>
        ///Изменение кэширования истории запросов тестов
        /// </summary>
        public event Action<bool> OnOldVersionModeChanged;

        /// <summary>
        /// Изменение активного соединения
        /// </summary>
        public event EventHandler<FederalConnectionStateChangedEventArgs> OnConnectionTypeChanged;

        /// <summary>
        /// The polling loops wait on these locks between checks. Calling Set wakes a waiting loop
        /// before its timeout runs out.
        /// </summary>
        private readonly EventHandleLock _mainHandleLock = new EventHandleLock();
        private readonly EventHandleLock _reserveHandleLock = new EventHandleLock();

        private ServerConnectionState _currentMainState;//фактическое состояние основного портала
        private ServerConnectionState _currentReserveState;//фактическое состояние резервного портала

        /// <summary>
        /// Адрес сервиса основного федерального портала
        /// </summary>
        public string FederalAddress
        {
            get
            {
                // Each read goes through Settings, which loads the stored settings again, so
                // address changes saved by ReloadReconnnectSettings show up on the next read.
                return Settings.FederalAdress;
            }
        }

        /// <summary>
        /// Адрес сервиса резервного федерального портала
        /// </summary>
        public string ReserveFederalAddress
        {
            get
            {
                return Settings.ReserveQualeRexAddress;
            }
        }

        /// <summary>
        /// Можно ли использовать резервный портал
        /// </summary>
        public bool CanUseReserve
        {
            get
            {
                // False for null, empty or relative strings, since only an absolute well-formed
                // URI counts. This gates failover counting and ends the reserve loop.
                return IsWellFormedUriString(Settings.ReserveQualeRexAddress);
            }
        }

        public KeyConnector KeyServiceConnector { get; private set; }
        
        public SettingsStation Settings
        {
            get
            {
                // Never null: if nothing is stored, an unsaved default with UseProxy off is
                // returned.
                return LoadSettings();
            }
        }
        
        /// <summary>
        /// Main polling updates this from the server's IsReserve answer while the main schema is
        /// active. Reserve polling sets it to true while the reserve schema is active.
        /// </summary>
        public bool ActiveIsReserve { get; private set; }
        
        /// <summary>
        /// Кэшировать историю запросов
        /// </summary>
        public bool OldVersionMode { get; private set; }        
        
        /// <summary>
        /// Активная схема подключения
        /// </summary>
        public ConnectionType CurrentConnection { get; private set; }

        /// <summary>
        /// Получает состояние текущего подключения к федеральному адресу
        /// </summary>
        public ServerConnectionState State
        {
            get
            {
                // Reports the stored state of whichever portal the active schema points at, not a
                // fresh check.
                return CurrentConnection == ConnectionType.Main ? _currentMainState : _currentReserveState;
            }
        }

        /// <summary>
        /// Maps each service contract interface to the connector instance that serves it. Execute
        /// looks connectors up here by typeof(TContract), and SwitchToReserveSchema iterates over
        /// all of them.
        /// </summary>
        private readonly Dictionary<Type, IQualeRexConnector> _contracts;

        public QualeRexManager(
            IDatasourceService datasourceService,
            ILogger logger,
            IApp app,
            FederalCheckConnnectionServiceConnector federalCheckConnnectionServiceConnector,
            KeyConnector keyServiceConnector,
            CommonConnector commonServiceConnector,
            LogUploadDataConnector logUploadDataServiceConnector,
            InvoicePackagesConnector invoicePackagesConnector)
        {
            _datasourceService = datasourceService;
            _logger = logger;
            // Exactly these five contracts can be used with Execute. Any other TContract fails the
            // lookup.
            _contracts = new Dictionary<Type, IQualeRexConnector>
            {
                { typeof (IFederalCheckConnectionSerivce), federalCheckConnnectionServiceConnector },
                { typeof (IKeyService), keyServiceConnector },
                { typeof (ICommonService), commonServiceConnector },
                { typeof (ILogUploadDataService), logUploadDataServiceConnector },
                { typeof (IInvoicePackages), invoicePackagesConnector }
            };

            _mainCheckConnector = federalCheckConnnectionServiceConnector;            
            KeyServiceConnector = keyServiceConnector;

            // The main portal starts as FaultConnected rather than NoConnection, so the first
            // NoConnection or FullConnected report counts as a change and raises
            // OnConnectionStateChanged.
            _currentMainState = ServerConnectionState.FaultConnected;
            _currentReserveState = ServerConnectionState.NoConnection;

            // Both loops start on pool threads right away but block for up to 60 seconds, or until
            // Start or the exit handler releases their locks.
            Task.Factory.StartNew(CheckReserve);
            Task.Factory.StartNew(CheckMain);

            // Releasing both locks after setting _exit wakes loops blocked in waits, including the
            // untimed wait used while main checking is suspended, so they can see the flag and
            // finish.
            app.OnExit += () =>
            {
                _exit = true;
                _mainHandleLock.Set();
                _reserveHandleLock.Set();//разблокирование резервного потока
            };
        }

        /// <summary>
        /// Задает резервную схему подключения к федеральному сервису
        /// </summary>        
        public void SwitchToReserveSchema(bool useReserveSchema)
        {
            // When switching to the reserve, main polling is suspended first. It stays suspended
            // even when the reserve is already active and the method returns without propagating
            // or raising events.
            if (useReserveSchema)
            {
                SuspendCheckMain();
                if (CurrentConnection == ConnectionType.Reserve)
                {
                    return;
                }
                CurrentConnection = ConnectionType.Reserve;
                _logger.Info("QualeRexManager - Используется резервная схема подключения к ФП {0}", ReserveFederalAddress);
            }
            else
            {
                // The main branch has no early return. Every call with false resumes main polling,
                // re-propagates the schema to all connectors and raises OnConnectionTypeChanged,
                // even if the main schema was already active.
                ResumeCheckMain();
                CurrentConnection = ConnectionType.Main;
                _logger.Info("QualeRexManager - Используется основная схема подключения к ФП {0}", FederalAddress);
            }

            // Every registered connector, including _mainCheckConnector, is switched, so later
            // Execute calls go to the chosen portal.
            foreach (var item in _contracts.Values)
            {
                item.SwitchToReserveSchema(useReserveSchema);
            }
            // State in the event args is read after CurrentConnection changed, so it reflects the
            // newly active portal.
            OnConnectionTypeChanged?.Invoke(this, new FederalConnectionStateChangedEventArgs
            {
                CurrentState = State,
                CurrentConnectionType = CurrentConnection,
                MainAddress = FederalAddress,
                ReserveAddress = ReserveFederalAddress
            });
        }
      
        /// <summary>
        /// Cleared by the first ReloadReconnnectSettings call, so reconnect settings are fetched
        /// from the portal at most once per instance.
        /// </summary>
        private bool _needUpdateSettings = true;

        /// <summary>
        /// Guards SetActiveConnectionState so reports from the main and reserve threads are
        /// processed one at a time.
        /// </summary>
        private readonly object _locker = new object();

        /// <summary>
        /// Read by CheckMain after each check. When it is false, the main loop waits without a
        /// timeout until ResumeCheckMain or exit releases the lock.
        /// </summary>
        private bool _needCheckMain = true;
        private void SuspendCheckMain()
        {
            // The flag and main state are changed on a pool thread, so they take effect shortly
            // after SwitchToReserveSchema returns rather than before it.
            Task.Factory.StartNew(() =>
            {
                _needCheckMain = false;
                // Marking the main portal as NoConnection means the first real report after
                // resuming, for example FullConnected, counts as a change.
                _currentMainState = ServerConnectionState.NoConnection;
                _logger.Info("QualeRexManager - проверка соединения с основным порталом приостановлена");
            });
        }

        private void ResumeCheckMain()
        {
            _needCheckMain = true;
            // Only a lock that is currently held is released, which wakes a main loop parked in
            // its untimed wait.
            if (_mainHandleLock.IsLock)
            {
                _mainHandleLock.Set();
            }
        }

        /// <summary>
        /// Lets both polling loops begin before their 60-second startup wait runs out.
        /// </summary>
        public void Start()
        {
            _reserveHandleLock.Set();
            _mainHandleLock.Set();
        }

        /// <summary>
        /// Запрос данных от службы
        /// </summary>
        public TResult Execute<TContract, TResult>(Func<TContract, TResult> command, bool showError = false, int timeout = 120, string uri = null, bool throwException = false, string login = null, string password = null, SettingsStation settings = null, int? serviceTimeout = null, bool doWaitReceipt = false)
        {
            // serviceTimeout, when given, replaces timeout. doWaitReceipt forces exceptions to
            // propagate the same way throwException does. The call has no owner, so error dialogs
            // are never shown from this path.
            return Execute(null, command, showError, serviceTimeout ?? timeout, uri, throwException || doWaitReceipt, login, password, settings);
        }
        
        /// <summary>
        /// Запрос данных от службы
        /// </summary>
        public TResult Execute<TContract, TResult>(IWin32Window owner, Func<TContract, TResult> command, bool showError = false, int timeout = 120, string uri = null, bool throwException = false, string login = null, string password = null, SettingsStation settings = null)
        {
            ConnectionProxy<TContract> proxy = null;
            IQualeRexConnector connector = null;
            try
            {
                // An unregistered contract throws here, and the catch below handles it like any
                // call failure: it is rethrown or logged, and default(TResult) is returned.
                if (!_contracts.TryGetValue(typeof(TContract), out connector))
                {
                    throw new Exception($"Контракт '{typeof(TContract)}' не зарегистрирован в списке сервисов Федерального портала");
                }

                // A bare uri with no settings builds throwaway settings with no proxy that target
                // that address. When settings are supplied, uri is ignored.
                if (settings == null && !string.IsNullOrEmpty(uri))
                {
                    settings = new SettingsStation(false);
                    settings.UseProxy = false;
                    settings.FederalAdress = uri;
                }

                var baseConnector = (QualeRexConnector<TContract>)connector;
                // Credentials are set on the shared connector instance registered for this
                // contract, not on a per-call copy.
                baseConnector.SetCredentials(login, password);
                // The timeout is given in seconds. With the default of 120, the connection gets
                // TimeSpan.FromSeconds(120).
                proxy = baseConnector.Connector(true, settings, TimeSpan.FromSeconds(timeout));

                return command(proxy.Connector);
            }
            catch (Exception e)
            {
                // With throwException set, the exception leaves the method before being logged,
                // and the finally block still closes the proxy.
                if (throwException)
                {
                    throw;
                }                
                // A dialog is shown only when asked for and when the owner is a UserControl.
                // DoInvoke wraps the call so the modal window is opened through the control.
                if (showError && owner is UserControl)
                {
                    ((UserControl)owner).DoInvoke(() => ProcessException(e, owner));
                }
                // Failures that are not rethrown are always logged, whether or not a dialog was
                // shown.
                _logger.Error(e, true);
            }
            finally
            {
                // Close runs even when connecting failed, in which case proxy is still null when
                // it is passed in.
                if (connector != null)
                {
                    ((QualeRexConnector<TContract>)connector).Close(proxy);
                }
            }
            // Reached only after a swallowed exception. The caller gets null for reference types,
            // or zero and false for value types.
            return default(TResult);
        }

        /// <summary>
        /// Запрос данных от службы
        /// </summary>
        public void Execute<TContract>(Action<TContract> command, bool showError = false, int timeout = 120, bool throwException = false, string login = null, string password = null, SettingsStation settings = null, bool useCache = false, int? timeoutSecond = null, bool doRetrySendCheck = false)
        {
            // timeoutSecond, when given, replaces timeout, and doRetrySendCheck forces exceptions
            // to propagate. No owner is passed, so no dialog is shown.
            Execute(null, command, showError, timeoutSecond ?? timeout, throwException || doRetrySendCheck, login, password, settings);
        }
        /// <summary>
        /// Запрос данных от службы
        /// </summary>
        public void Execute<TContract>(IWin32Window owner, Action<TContract> command, bool showError = false, int timeout = 120, bool throwException = false, string login = null, string password = null, SettingsStation settings = null, bool ignoreException = false)
        {
            IQualeRexConnector baseConnector = null;
            ConnectionProxy<TContract> proxy = null;
            try
            {
                // Unlike the Func overload, a missing contract throws KeyNotFoundException from
                // the indexer. baseConnector then stays null, so the finally block closes nothing.
                baseConnector = _contracts[typeof(TContract)];
                ((QualeRexConnector<TContract>)baseConnector).SetCredentials(login, password);
                proxy = ((QualeRexConnector<TContract>)baseConnector).Connector(true, settings, TimeSpan.FromSeconds(timeout));

                command(proxy.Connector);
            }
            catch (Exception e)
            {
                // ignoreException overrides throwException and showError, leaving only logging.
                if (throwException && !ignoreException)
                {
                    throw;
                }                
                if (showError && !ignoreException && owner is UserControl)
                {
                    ((UserControl)owner).DoInvoke(() => ProcessException(e, owner));
                }
                _logger.Error(e, true);
            }
            finally
            {
                // Closes the proxy through the same connector that opened it, even when connecting
                // threw and proxy is null.
                if (baseConnector != null)
                {
                    ((QualeRexConnector<TContract>)baseConnector).Close(proxy);
                }
            }
        }
        
        public void ResetCurrentConnection()
        {
            // Both portals are marked NoConnection before the main state is processed again, so
            // the call below does not count as a change and raises no connection event.
            _currentMainState = ServerConnectionState.NoConnection;
            _currentReserveState = ServerConnectionState.NoConnection;

            _faultAttemptCount = 0;
            _logger.Info($"QualeRexManager - сброс текущего подключения");
            // Because the reserve state was just cleared, the reserve-active early return in
            // ProcessMainConnectionState does not apply. With the main schema active and a usable
            // reserve address, this counts the first failed attempt, leaving the counter at 1.
            SetActiveConnectionState(ConnectionType.Main, _currentMainState);
        }

        /// <summary>
        /// Возвращает признак, указывающий на то, что заданный URI является допустимым (то есть может использоваться для создания объекта Uri).
        /// </summary>
        public bool IsWellFormedUriString(string uri)
        {
            // Relative strings, malformed strings and null all give false.
            return Uri.IsWellFormedUriString(uri, UriKind.Absolute);
        }

        private void ProcessException(Exception e, IWin32Window owner)
        {
            // Picks the dialog text and severity from the exception type.
            // EndpointNotFoundException gets a fixed connectivity explanation as the message and
            // the exception details as the error text.
            if (e is EndpointNotFoundException)
            {
                const string message = "Не удалось установить соединение с сервером. Обратитесь к техническому специалисту.\n" +
                                       "Возможные причины:\n" +
                                       " – отсутствие на рабочей станции интернет-соединения;\n" +
                                       " – не настроен прокси-сервер;\n" +
                                       " – доступ закрыт на уровне провайдера по политике безопасности;\n" +
                                       " – используется интернет-фильтр.";
                // The detail text joins the exception message and a value taken from the inner
                // exception, separated by a newline.
                var error = e.Message + Environment.NewLine + e.InnerException.Return(inner => inner.Message, string.Empty);

                ShowError(owner, message, error, ErrorState.Error);
            }
            else if (e is SecurityAccessDeniedException)
            {
                const string message = "На сервере нет данных о сертификате члена ГЭК. Обратитесь в Ваш РЦОИ.";
                // In both security branches the exception's message goes into the message slot and
                // the fixed text into the error slot, the reverse of the endpoint branch.
                ShowError(owner, e.Message, message, ErrorState.Warning);
            }
            else if (e is MessageSecurityException)
            {
                const string message = "На сервере нет данных о сертификате члена ГЭК. Обратитесь в Ваш РЦОИ.";
                ShowError(owner, e.Message, message, ErrorState.Warning);
            }
            else
            {
                // Any other exception shows its message with the full ToString output as the
                // detail.
                ShowError(owner, e.Message, e.ToString(), ErrorState.Default);
            }
        }

        private static void ShowError(IWin32Window owner, string message, string error, ErrorState reason)
        {
            // A fresh presenter is resolved from the container for each error and shown modally
            // over owner.
            var errorWindowPresenter = AutofacBuilder.Get<ErrorWindowPresenter>();
            errorWindowPresenter.SetMessage(message, reason, false);
            errorWindowPresenter.SetError(error);
            FormViewer.ShowModal(owner, errorWindowPresenter.ViewControl, "Ошибка");
        }

        private void SetFullPackageService(ConnectionProxy<IFederalCheckConnectionSerivce> proxy)
        {
            // Asks the portal for the current full-package service URL and keeps it in the stored
            // settings.
            var fullPackageUrl = proxy.Connector.GetFullPackageUrl();
            var settings = _datasourceService.Get<SettingsStation>();
            // With no stored settings, defaults are created with this URL and saved, so the
            // comparison below finds them equal and does not save again.
            if (settings == null)
            {
                settings = new SettingsStation(false)
                {
                    UseProxy = false,
                    FullPackageUrl = fullPackageUrl
                };
                _datasourceService.Save(settings);
            }
            // Settings are saved only when the URL actually changed, to avoid a write on every
            // poll.
            if (settings.FullPackageUrl != fullPackageUrl)
            {
                settings.FullPackageUrl = fullPackageUrl;
                _datasourceService.Save(settings);
            }

            try
            {
                // The service is resolved through the service locator and asked whether it can
                // connect, and the result is passed to subscribers along with the URL.
                var state = ServiceLocator.Current.GetInstance<IFullPackages>().ClientCanConnect();
                OnFullPackageAdressChange?.Invoke(fullPackageUrl, state);
            }
            catch (Exception)
            {
                // Any failure while probing is reported as NoConnection for that URL rather than
                // passed on.
                OnFullPackageAdressChange?.Invoke(fullPackageUrl, ServerConnectionState.NoConnection);
            }
        }

        public enum ConnectionType
        {
            Main,
            Reserve
        }

        private void SetActiveConnectionState(ConnectionType connectionType,
            ServerConnectionState state)
        {
            // Both polling threads, and ResetCurrentConnection, funnel state reports through here,
            // so the schema switches made by the handlers below never interleave.
            lock (_locker)
            {
                switch (connectionType)
                {
                    case ConnectionType.Main:
                        ProcessMainConnectionState(state);
                        break;
                    case ConnectionType.Reserve:
                        ProcessReserveConnectionState(state);
                        break;
                }
                // Logged after processing, so CurrentConnection and State show the result of any
                // switch made above.
                _logger.Debug("Действующее подключение: {0}, состояние: {1}", CurrentConnection, State);

                if (connectionType == ConnectionType.Main)
                {
                    _logger.Debug("Проверка подключения к основному порталу - состояние {0}\n\r" +
                              "Кол-во неудачных попыток подключения {1}\n\r" +
                              "Возможность использования резервного портала {2}\n\r" +
                              "Адрес резервного портала {3}",
                    state,
                    _faultAttemptCount,
                    CanUseReserve, ReserveFederalAddress);
                }
                else
                {
                    _logger.Debug("Проверка подключения к резервному порталу {0} - состояние {1}",
                    ReserveFederalAddress, state);
                }
            }
        }

        private void RaiseConnectionChanged(ConnectionType connectionType,
            ServerConnectionState state)
        {
            // The addresses are read fresh from stored settings when the event is raised.
            OnConnectionStateChanged?.Invoke(this, new FederalConnectionStateChangedEventArgs
            {
                CurrentConnectionType = connectionType,
                CurrentState = state,
                MainAddress = Settings.FederalAdress,
                ReserveAddress = Settings.ReserveQualeRexAddress
            });
        }

        private void ProcessMainConnectionState(ServerConnectionState state)
        {
            // While the reserve is active and fully connected, main reports are dropped
            // completely, and _currentMainState is not updated.
            if (CurrentConnection == ConnectionType.Reserve && _currentReserveState == ServerConnectionState.FullConnected)
            {
                return;
            }
            // Computed before the stored state is overwritten, so it is true only on a real
            // transition.
            var stateChanged = state != _currentMainState;
            _currentMainState = state;
            switch (state)
            {
                case ServerConnectionState.FullConnected:
                    _logger.Info("QualeRexManager - Установлено подключение с основным порталом {0}", FederalAddress);
                    // A usable main connection returns every connector to the main schema and
                    // resumes main polling.
                    SwitchToReserveSchema(false);
                    // Runs only on the first main FullConnected report for this instance, via
                    // _needUpdateSettings.
                    ReloadReconnnectSettings();
                    break;
                case ServerConnectionState.NoConnection:
                    // Failures count only while the main schema is active and the reserve address
                    // is well formed. Otherwise the counter is reset below.
                    if (CurrentConnection != ConnectionType.Reserve && CanUseReserve)
                    {
                        Interlocked.Increment(ref _faultAttemptCount);
                        _logger.Debug("QualeRexManager - неудачная попытка подключения к основному порталу {0}", _faultAttemptCount);
                        //Задеиствуем резервную схему, если кол-во неудачных попыток привысило AttemptCount                        
                        if (_faultAttemptCount > Settings.AttemptCount)
                        {
                            _logger.Info("QualeRexManager - Превышено количество неудачных подключений {0} к основному порталу {1}.", Settings.AttemptCount, FederalAddress);
                            _faultAttemptCount = 0;
                            // Cuts the reserve loop's current wait short, so it checks the reserve
                            // portal immediately instead of after its timeout.
                            _reserveHandleLock.Set();//запуск отслеживания резервного доступа
                            _logger.Info("QualeRexManager - проверка соединения с резервным порталом запущена");
                        }
                    }
                    else
                    {
                        _faultAttemptCount = 0;
                    }
                    break;
            }
            // The non-short-circuit & gives the same result as && here because both operands are
            // plain bools.
            if (CurrentConnection == ConnectionType.Main
                & stateChanged)
            {
                RaiseConnectionChanged(ConnectionType.Main, _currentMainState);
            }
        }

        private void ReloadReconnnectSettings()
        {
            // One attempt per instance: the flag is cleared before the fetch, so a failed fetch or
            // missing settings is not retried.
            if (!_needUpdateSettings)
            {
                return;
            }

            _needUpdateSettings = false;

            var settings = _datasourceService.Get<SettingsStation>();
            // Without stored settings there is nothing to update, and the portal is not queried.
            if (settings == null)
            {
                return;
            }

            // This Execute overload logs failures and returns null, which the check below treats
            // as no update.
            var reconnnectSettings = Execute<IFederalCheckConnectionSerivce, ReconnectSetting>(c => c.GetReconnectSetting());
            if (reconnnectSettings != null)
            {
                // Overwrites the reserve address and failover threshold with the values from the
                // portal. CanUseReserve and the attempt limit read them through Settings from then
                // on.
                settings.ReserveQualeRexAddress = reconnnectSettings.ReserveAddress;
                settings.AttemptCount = reconnnectSettings.AttemptCount;
                _datasourceService.Save(settings);
            }
        }

        private void ProcessReserveConnectionState(ServerConnectionState state)
        {
            // As in ProcessMainConnectionState, the flag is true only on a real change.
            var stateChanged = _currentReserveState != state;
            _currentReserveState = state;
            switch (state)
            {
                case ServerConnectionState.FullConnected:
                    // Reaching the reserve switches every connector to the reserve schema and
                    // suspends main checking. The early return below skips the log and the change
                    // event when the reserve was already active before this switch.
                    var wasReserve = CurrentConnection == ConnectionType.Reserve;
                    SwitchToReserveSchema(true);
                    if (wasReserve)
                    {
                        return;
                    }
                    _logger.Info("QualeRexManager - установлено подключение к резервному порталу {0}", ReserveFederalAddress);
                    break;
                // Any reserve state other than FullConnected, including FaultConnected, sends the
                // connectors back to the main schema and resumes main polling.
                default:
                    SwitchToReserveSchema(false);
                    break;
            }
            // The reserve change event is raised only while the reserve schema is active. A
            // reserve failure handled above has already switched back to Main, so it raises no
            // reserve event.
            if (CurrentConnection == ConnectionType.Reserve
                & stateChanged)
            {
                RaiseConnectionChanged(ConnectionType.Reserve, _currentReserveState);
            }
        }

        private SettingsStation LoadSettings()
        {
            // Reads the datasource on every call. The fallback object is not saved.
            var settings = _datasourceService.Get<SettingsStation>();
            if (settings == null)
            {
                settings = new SettingsStation(false) { UseProxy = false };                
            }

            return settings;
        }

        private void CheckMain()
        {
            // Blocks until Start or exit releases the lock, or for 60 seconds at most, before the
            // first check.
            _mainHandleLock.WaitEvent(TimeSpan.FromSeconds(60));
            _logger.Info("FederalServcieMananger - Включен мониторинг проверки соединения с основным порталом {0}", FederalAddress);
            // Delay in seconds between checks. It is reset to 5 after each successful connect, and
            // specific failures raise it to 10, 20 or 25.
            var timeout = 5;
            while (!_exit)
            {
                // A null proxy means no connection could be made. It is reported as NoConnection
                // and retried after the current delay, skipping the try/finally.
                var proxy = _mainCheckConnector.Connector(false);
                if (proxy == null)
                {
                    SetActiveConnectionState(ConnectionType.Main, ServerConnectionState.NoConnection);
                    _mainHandleLock.WaitEvent(TimeSpan.FromSeconds(timeout));
                    continue;
                }

                try
                {
                    timeout = 5;
                    var state = proxy.Connector.ClientCanConnect();
                    // The server's IsReserve answer drives ActiveIsReserve only while the main
                    // schema is active.
                    if (CurrentConnection == ConnectionType.Main)
                    {
                        SetActivePortalState(proxy.Connector.IsReserve());
                    }
                    SetIsOldVersionMode(proxy.Connector.IsOldVersionMode());
                    // The full-package URL is refreshed only on a full main connection, and not
                    // when the configured exam type is Individual.
                    if (state == ServerConnectionState.FullConnected
                        && CurrentConnection == ConnectionType.Main
                        && ConfigurationService.ConfigurationItem.ExamType != ExamType.Individual)
                    {
                        SetFullPackageService(proxy);
                    }
                    // An unchanged state is not passed to SetActiveConnectionState, so a steady
                    // main failure does not advance the fault counter. Only the exception paths
                    // below report on every pass.
                    if (state != _currentMainState)
                    {
                        //устанавливаем состояние основного портала
                        SetActiveConnectionState(ConnectionType.Main, state);
                    }
                    else
                    {
                        // An unchanged state waits here and then again in finally, so steady-state
                        // polling takes up to twice the delay, about 10 seconds at the default 5.
                        _mainHandleLock.WaitEvent(TimeSpan.FromSeconds(timeout));
                    }
                }
                catch (EndpointNotFoundException)
                {
                    SetActiveConnectionState(ConnectionType.Main, ServerConnectionState.NoConnection);
                }
                catch (ProtocolException)
                {
                    SetActiveConnectionState(ConnectionType.Main, ServerConnectionState.NoConnection);
                    timeout = 20;
                }
                catch (TimeoutException)
                {
                    SetActiveConnectionState(ConnectionType.Main, ServerConnectionState.NoConnection);
                    timeout = 10;
                }
                catch (MessageSecurityException)
                {
                    // A message-security failure means the server answered, so it is reported as
                    // FullConnected with a longer 25-second delay. Each such report goes through
                    // SwitchToReserveSchema(false) again.
                    SetActiveConnectionState(ConnectionType.Main, ServerConnectionState.FullConnected);
                    timeout = 25;
                }
                catch (Exception e)
                {
                    SetActiveConnectionState(ConnectionType.Main, ServerConnectionState.NoConnection);
                    _logger.Debug(e);
                }
                finally
                {
                    // The proxy is closed on every path before waiting, including after
                    // exceptions.
                    _mainCheckConnector.Close(proxy);
                    
                    // While the reserve is active, _needCheckMain is false and the loop parks here
                    // with no timeout until ResumeCheckMain or exit sets the lock.
                    if (_needCheckMain)
                    {
                        _mainHandleLock.WaitEvent(TimeSpan.FromSeconds(timeout));

                    }
                    else
                    {
                        _mainHandleLock.WaitEvent();
                    }
                }
            }
            _logger.Info("FederalServcieMananger - Выключен мониторинг проверки соединения с основным порталом");
        }

        /// <summary>
        /// Мониторинг соединения с резервным порталом
        /// </summary>
        private void CheckReserve()
        {
            // Waits for Start, a failover trigger or exit, or 60 seconds at most, before reserve
            // polling begins.
            _reserveHandleLock.WaitEvent(TimeSpan.FromSeconds(60));

            _logger.Info("FederalServcieMananger - Включен мониторинг проверки соединения с резервным порталом {0}", ReserveFederalAddress);

            var timeout = 15;
            // A separate connector is resolved from the container for the reserve loop, so
            // switching the shared connectors never redirects it.
            _reserveCheckConnector = AutofacBuilder.Get<FederalCheckConnnectionServiceConnector>();
            _reserveCheckConnector.SwitchToReserveSchema(true);

            while (!_exit)
            {
                var proxy = _reserveCheckConnector.Connector(false);
                try
                {
                    // With no reserve address configured, the loop waits 30 seconds, and because
                    // of continue the finally block adds its own wait as well.
                    if (Settings.ReserveQualeRexAddress == null)
                    {
                        _reserveHandleLock.WaitEvent(TimeSpan.FromSeconds(30));
                        continue;
                    }
                    // An address that is present but not an absolute URI ends the reserve loop for
                    // good, without the exit log line. Only a new instance polls the reserve
                    // again.
                    if (!CanUseReserve)
                    {
                        return;
                    }
                    // Reset on each pass that reaches the server, so a delay raised after an
                    // exception lasts only until the next call gets past this point.
                    timeout = 15;
                    var state = proxy.Connector.ClientCanConnect();
                    // While the reserve schema is active, the portal in use is marked as the
                    // reserve.
                    if (CurrentConnection == ConnectionType.Reserve)
                    {
                        SetActivePortalState(true);
                    }
                    // Only real changes are passed on, so a steady reserve state does not trigger
                    // repeated schema switches.
                    if (state != _currentReserveState)
                    {
                        //устанавливаем состояние резервного портала
                        SetActiveConnectionState(ConnectionType.Reserve, state);
                    }

                    SetIsOldVersionMode(proxy.Connector.IsOldVersionMode());
                }
                catch (EndpointNotFoundException)
                {
                    SetActiveConnectionState(ConnectionType.Reserve, ServerConnectionState.NoConnection);
                }
                catch (ProtocolException)
                {
                    SetActiveConnectionState(ConnectionType.Reserve, ServerConnectionState.NoConnection);
                    timeout = 20;
                }
                catch (TimeoutException)
                {
                    SetActiveConnectionState(ConnectionType.Reserve, ServerConnectionState.NoConnection);
                    timeout = 10;
                }
                catch (MessageSecurityException)
                {
                    SetActiveConnectionState(ConnectionType.Reserve, ServerConnectionState.FullConnected);
                    timeout = 25;
                }
                catch (Exception e)
                {
                    SetActiveConnectionState(ConnectionType.Reserve, ServerConnectionState.NoConnection);
                    _logger.Debug(e);
                }
                finally
                {
                    _reserveCheckConnector.Close(proxy);

                    // Unlike the main loop, reserve polling always waits with a timeout, 15
                    // seconds by default, and only Set on _reserveHandleLock cuts the wait short.
                    _reserveHandleLock.WaitEvent(TimeSpan.FromSeconds(timeout));
                }
            }
            _logger.Info("FederalServcieMananger - Выключен мониторинг проверки соединения с резервным порталом");
        }

        private void SetActivePortalState(bool isReserve)
        {
            // The event fires only on a real change, so repeated polls that report the same value
            // stay silent.
            if (ActiveIsReserve != isReserve)
            {
                ActiveIsReserve = isReserve;
                OnFederalPortalStateChanged?.Invoke(isReserve);
            }
        }

        private void SetIsOldVersionMode(bool oldVersionMode)
        {
            // Both loops report this value, so the most recent report from either portal decides
            // it. The event fires only when the value changes.
            if (OldVersionMode != oldVersionMode)
            {
                OldVersionMode = oldVersionMode;
                OnOldVersionModeChanged?.Invoke(oldVersionMode);
            }
        }
    }
}
