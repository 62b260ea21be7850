/*
 * Runs the station settings screen. The constructor subscribes to view events, and each handler
 * reads the view's fields, normalizes addresses, and then either probes remote endpoints or writes
 * SettingsStation and StationInfo records through Datasource. Connection checks run on background
 * tasks and wrap the remote call in SafeExecute, which turns failures into error text for the
 * view; results go back to the UI through ViewControl.DoInvoke. Saving goes through View_OnSave,
 * which stores station and region data via View_OnSaveStationAndRegion before the connection
 * settings, and raises an application message for each changed value. Authorization, reserve flag
 * and federal connection changes all lead to RefreshAuthorizedState, which decides which controls
 * are enabled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using ClientConnectors.Connectors;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.ServiceInterfaces;
using FP.UrlManagement;
using Evvetia.Common;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Configurations;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.MVP.Presenters;
using Evvetia.Common.Services;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.Interfaces.Entities;
using Evvetia.Crypto.Rsa.Entities;
using Evvetia.Crypto.UI;
using Evvetia.DataTransfer;
using Evvetia.DataTransfer.HttpBindings;
using Evvetia.Extension;
using Evvetia.Serializer.Serializer;
using Scheduler.Core.Enums;
using StationClient.Core.CheckConnectors;
using StationClient.Core.Connectors;
using StationClient.Core.Core;
using StationClient.Core.Core.Cache;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Interfaces.Settings;
using StationClient.Core.Utils;
using Region = StationClient.Core.DatabaseEntities.Region;

namespace StationClient.Core.MVP.Presenters.Settings
{
    using Evvetia.Common.Infrastructure;

    /// <summary>
    /// The region check handler is the only subscription that comes and goes: DisplayStep adds it
    /// and View_OnDetachEvents removes it.
    /// </summary>
    public class SettingsPresenter : BasePresenter<ISettingsView>
    {
        private readonly ICryptoService _cryptoService;
        private readonly IRegionCheckConnector _regionCheckConnector;
        private readonly IQualeRexManager _qualeRexManager;
        private readonly IUrlManager _urlManager;
        private readonly ILogger _logger;
        private readonly IAuthorizationHelper _authorizationHelper;
        private readonly IFederalExamDate _federalExamDate;
        /// <summary>
        /// Cleared whenever the federal connection choice changes, before the manager's current
        /// connection is reset.
        /// </summary>
        private readonly AuditoriumExamsCache _auditoriumExamsCache;
        private readonly IApplicationMessage _applicationMessage;
        private readonly IBSerializer _serializer;
        /// <summary>
        /// Shows the login dialog whose resulting state decides whether a newly loaded OGE token is
        /// accepted and stored.
        /// </summary>
        private readonly LogInFormService _logInFormService;

        /// <summary>
        /// The base presenter keeps the view and datasource. The constructor then wires view and
        /// application events and fills the wave and channel lists before DisplayStep binds saved
        /// settings.
        /// </summary>
        public SettingsPresenter(ISettingsView view, ICryptoService cryptoService, IDatasourceService datasource,
            IRegionCheckConnector regionCheckConnector, ILogger logger, IAuthorizationHelper authorizationHelper,
            IFederalExamDate federalExamDate, AuditoriumExamsCache auditoriumExamsCache, IApplicationMessage applicationMessage,
            IBSerializer serializer, LogInFormService logInFormService, IQualeRexManager qualeRexManager, IUrlManager urlManager)
            : base(view, datasource)
        {
            _cryptoService = cryptoService;
            _regionCheckConnector = regionCheckConnector;
            _logger = logger;
            _authorizationHelper = authorizationHelper;
            _federalExamDate = federalExamDate;
            _auditoriumExamsCache = auditoriumExamsCache;
            _applicationMessage = applicationMessage;
            _serializer = serializer;
            _logInFormService = logInFormService;
            _qualeRexManager = qualeRexManager;
            _urlManager = urlManager;

            // View handlers are attached once here and are not detached anywhere in this class.
            View.OnCheckFederalConnection += OnCheckFederalConnection;
            View.OnCheckConnectFullPackage += View_OnCheckConnectFullPackage;
            View.OnCheckRegionConnection += OnCheckRegionConnection;
            View.OnGetSettings += View_OnGetSettings;
            View.OnSaveConnections += View_OnSave;
            View.OnDetachEvents += View_OnDetachEvents;
            View.OnGetCertificate += View_OnGetCertificate;
            View.OnQualeRexChanged += View_OnQualeRexChanged;
            View.OnTokenOgeSave += View_OnTokenOgeSave;
            View.OnDeleteTokenOge += View_OnDeleteTokenOge;
            View.OnRegionSelected += View_OnRegionSelected;

            // Federal manager state, authorization and reserve flag changes all refresh the
            // enabled state of the settings controls.
            _qualeRexManager.OnConnectionStateChanged += _checkConnector_OnConnectionChange;
            _applicationMessage.AuthorizationChange += _applicationMessage_AuthorizationChange;
            _applicationMessage.IsReserveChange += _applicationMessage_IsReserveChange;

            // RefreshWaves reads View.SelectedRegion, so the wave list shown at construction
            // depends on the region the view reports at that moment.
            RefreshWaves();
            RefreshChannels();
            View.OnAuth += View_OnAuth;
        }

        private void View_OnCheckConnectFullPackage(bool obj)
        {
            // The address is read and normalized on the calling thread before the task starts; the
            // proxy fields are read later, inside the task.
            string uri = View.FullPackageUrl;
            NormilizeAdress(ref uri, HttpProtocol.Https);

            Task.Factory.StartNew(delegate
            {
                Action<string> errorMessage = delegate(string message) { ViewControl.DoInvoke(() => View.ConnectionFederalErrorMessage(message)); };
                // isMain is passed as false, but SafeExecute still counts Ok and Ready as success.
                bool res = SafeExecute(() =>
                {
                    var settings = new EndpointAddressArgument()
                    {
                        Protocol = HttpProtocol.Https,
                        Url = uri,
                        UseProxy = View.UseProxy,
                        ProxyLogin = View.ProxyLogin,
                        ProxyPassword = View.ProxyPassword
                        
                    };
                    // The endpoint settings are handed to the resolved IFullPackages as the named
                    // parameter connectionSettings, so the probe uses the typed URL and proxy
                    // values rather than the stored ones.
                    return AutofacBuilder.Get<IFullPackages>(new Dictionary<string, object>() { { "connectionSettings", settings } }).ClientCanConnect();
                }, errorMessage, false);

                ViewControl.DoInvoke(() => View.CheckConnectionFullPackage = res);
            });
        }

        /// <summary>
        /// Allowed waves depend on the region, so the wave list is rebuilt on every region
        /// selection.
        /// </summary>
        private void View_OnRegionSelected(int regionCode)
        {
            RefreshWaves();
        }

        private void View_OnDeleteTokenOge()
        {
            // The cleared settings are saved before RefreshTokenOge reads them back, so the status
            // line shows the not-loaded state.
            var settings = Datasource.Get<SettingsStation>();
            settings.OgeTokenFileName = null;
            settings.OgeToken = null;
            Datasource.Save(settings);
            RefreshTokenOge();
            _authorizationHelper.IsAuthorized = false;
            View.ApplyOgeToken(null);
        }

        private void View_OnTokenOgeSave()
        {
            var settings = Datasource.Get<SettingsStation>();
            // An existing token is only replaced after the user confirms; any answer other than
            // Yes leaves the settings untouched.
            if (settings.OgeToken != null)
            {
                DialogResult res = MessageBox.Show(ViewControl, "Внимание! Ранее загруженный токен ОГЭ будет заменен.\nПродолжить загрузку?", "Загрузка токена ОГЭ", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (res != DialogResult.Yes)
                {
                    return;
                }
            }
            using (OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Filter = "Токена ОГЭ |*.tkn",
                DefaultExt = ".tkn"
            })
            {
                openFileDialog.Multiselect = true;
                if (openFileDialog.ShowDialog(ViewControl) == DialogResult.OK)
                {
                    OgeTokenContainer tokenContainer = null;
                    using (var fs = new FileStream(openFileDialog.FileName, FileMode.Open, FileAccess.Read))
                    {
                        try
                        {
                            tokenContainer = _serializer.Deserialize<OgeTokenContainer>(fs,
                                new VersionDeserialiser<OgeTokenContainer>());
                        }
                        catch (Exception ex)
                        {
                            // Deserialization failures are logged and swallowed. tokenContainer
                            // stays null, which triggers the corrupt-file message below.
                            _logger.Error(ex, true);
                        }
                    }

                    if (tokenContainer == null)
                    {
                        RefreshTokenOge("Выбранный файл повреждён или не является токеном ОГЭ");
                    }
                    else
                    {
                        // The token must pass the login dialog with state Registered; any other
                        // state abandons the load without saving anything.
                        var checkToken = CheckToken(tokenContainer);
                        if (checkToken != CheckTokenState.Registered)
                        {
                            return;
                        }
                        // Accepting a token resets the wave to the first one and clears both
                        // stored addresses. The station and region fields currently shown in the
                        // view are then persisted too.
                        settings.OgeTokenFileName = Path.GetFileName(openFileDialog.FileName);
                        settings.OgeToken = tokenContainer;
                        settings.Wave = Waves.FirstWave;
                        settings.FederalAdress = null;
                        settings.RegionAdress = null;
                        Datasource.Save(settings);
                        RefreshTokenOge();
                        View.ApplyOgeToken(tokenContainer);
                        View_OnSaveStationAndRegion();
                    }
                }
            }
        }

        /// <summary>
        /// Loads the token into the crypto service first, because the login dialog shown next works
        /// with that loaded container; returns the dialog's final state.
        /// </summary>
        private CheckTokenState CheckToken(OgeTokenContainer token)
        {
            _cryptoService.LoadContainer(token);
            return _logInFormService.ShowDialog(ViewControl.Handle).State;
        }

        /// <summary>
        /// With no token, the optional message takes the place of the file name in the status line
        /// (for example the corrupt-file text). With a token, the message is ignored and the stored
        /// file name is shown.
        /// </summary>
        private void RefreshTokenOge(string message = null)
        {
            var settings = Datasource.Get<SettingsStation>();
            if (settings.OgeToken == null)
            {
                View.RefreshTokenOge(message, "Не загружен", Color.Red);
            }
            else
            {
                View.RefreshTokenOge(settings
                                         .OgeTokenFileName,
                    "Загружен", Color.Green);

            }
        }

        private void RefreshWaves()
        {
            // Only waves the URL manager allows for the selected region are offered; each becomes
            // an EnumDescription built from its integer value and description text.
            var awailableWaves = _urlManager.GetAllowedWaves(View.SelectedRegion);
            View.InitWaves(awailableWaves
                .Select(w => new EnumDescription((int)w, w.GetDescription())).ToList());
        }

        private void RefreshChannels()
        {
            // Every ChannelTypes value is offered for both channel selectors.
            View.InitChannels(typeof(ChannelTypes).ToEnumList().ToList());
        }

        private void View_OnAuth()
        {
            var stationInfo = Datasource.Get<StationInfo>();
            var settings = Datasource.Get<SettingsStation>();
        }

        private void View_OnQualeRexChanged()
        {
            // The exam cache is cleared before the connection reset, so no exam data from the
            // previous connection survives the switch.
            _auditoriumExamsCache.Clear();
            _qualeRexManager.ResetCurrentConnection();
        }

        private void View_OnGetCertificate()
        {
            // Requests certificates for the authorized region and station codes. A null result
            // leaves the screen and stored settings unchanged.
            var certificateData = _qualeRexManager.Execute<IKeyService, RegionCertificateData>(ViewControl,
                c => c.GetRegionCertificates(_authorizationHelper.RegionCode, _authorizationHelper.StationCode));

            if (certificateData != null)
            {
                ViewControl.DoInvoke(() =>
                {
                    // The receive date is cleared first, so it stays null unless the bytes pass
                    // the MD5 check and the user actually saves them. Settings are saved and the
                    // federal address broadcast on every path inside this block.
                    SettingsStation settings = Datasource.Get<SettingsStation>() ?? new SettingsStation(false) { UseProxy = false };
                    settings.CertificatesReceiveDate = null;
                    View.CertificatesReceiveDate = null;
                    if (certificateData.Certificates == null)
                    {
                        _logger.Info("Получить настройки РЦОИ не получен");
                        MessageBox.Show(ViewControl, certificateData.ErrorMessage, @"Станция Авторизации");
                    }
                    else if (certificateData.Certificates.GetMd5Hash() == certificateData.Md5)
                    {

                        // Certificates are written only when their MD5 hash matches the one sent
                        // with them; a cancelled save dialog leaves the date cleared.
                        if (SaveCertificates(certificateData.Certificates, certificateData.FileName))
                        {
                            View.CertificatesReceiveDate = DateTime.Now;
                            settings.CertificatesReceiveDate = View.CertificatesReceiveDate;
                            _logger.Info("Получить настройки РЦОИ  получен");
                        }
                        else
                        {
                            _logger.Info("Получить настройки РЦОИ  отменен");
                        }
                    }
                    else
                    {
                        _logger.Info("Файл повврежден, хэш сертификата не совпадает");
                        MessageBox.Show(ViewControl, "Файл повврежден, хэш сертификата не совпадает", @"Станция Авторизации");
                    }
                    Datasource.Save(settings);
                    _applicationMessage.OnFederalConnectionStringChange(settings.FederalAdress);
                });
            }
        }

        private bool SaveCertificates(byte[] certificates, string name)
        {
            bool result = false;
            // The dialog runs through DoInvoke so it opens on the UI thread. result is captured by
            // the closure and becomes true only when the file was written without an exception.
            ViewControl.DoInvoke(() =>
            {
                string extension = Path.GetExtension(name);
                var saveFileDialog = new SaveFileDialog
                {
                    FileName = @name,
                    DefaultExt = extension,
                    Filter = $@"File ({extension})|*{extension}"
                };
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        Files.Core.FileManager.SaveFile(saveFileDialog.FileName, certificates, true, false, false);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex, true);
                        MessageBox.Show(ViewControl, ex.Message, @"Станция Авторизации");
                    }
                }
            });
            return result;
        }

        /// <summary>
        /// DisplayStep re-attaches this handler each time the step is shown, so these two calls
        /// must stay paired or the handler would fire more than once per event.
        /// </summary>
        private void View_OnDetachEvents()
        {
            _regionCheckConnector.OnConnectionChangeWithError -= _regionCheckConnector_OnConnectionChangeWithError;
        }

        private void _regionCheckConnector_OnConnectionChangeWithError(ServerConnectionState state, string message)
        {
            View.ConnectionRcoiErrorMessage(state, message);
        }

        private void View_OnGetSettings()
        {
            string uri = View.FederalAdress;
            NormilizeAdress(ref uri, HttpProtocol.Https);
            // The region code is read on the UI thread and handed to the work item as its state
            // object, which is cast back to int for GetRegionSettings.
            int regionCode = View.SelectedRegion;

            TaskPool.WorkItem(state =>
            {
                Action<string> errorMessage = delegate(string message) { ViewControl.DoInvoke(() => View.ConnectionRcoiErrorMessage(default(ServerConnectionState), message)); };
                bool res = SafeExecute(() =>
                {

                    // This temporary SettingsStation points both the main and reserve addresses at
                    // the typed URI for this check only; it is not saved.
                    var endpointAddressArgument = new SettingsStation(false)
                    {
                        FederalAdress = uri,
                        ReserveQualeRexAddress = uri,
                        UseProxy = View.UseProxy,
                        ProxyLogin = View.ProxyLogin,
                        ProxyPassword = View.ProxyPassword
                    };
                    var connectionState = _qualeRexManager.Execute<IFederalCheckConnectionSerivce, ServerConnectionState>(c => c.ClientCanConnect(), false, 10, null, true, settings: endpointAddressArgument);

                    if (connectionState == ServerConnectionState.Ok)
                    {
                        // Region settings are requested only after the connectivity probe returns
                        // Ok.
                        var regionSettings = _qualeRexManager.Execute<IFederalCheckConnectionSerivce, RegionSettings>(c => c.GetRegionSettings((int)state), false, 10, null, true, settings: endpointAddressArgument);

                        ViewControl.DoInvoke(() =>
                        {
                            DateTime receiveDate = DateTime.Now;
                            // A non-null reply fills the region address, stamps the current time
                            // and passes an empty message to the error display. A null reply shows
                            // an error and clears the receive date.
                            if (regionSettings != null)
                            {
                                _logger.Info($"{receiveDate:dd.MM.yyyy HH:mm} Получить настройки РЦОИ  {View.RegionAdress}-{regionSettings.Url}  ");
                                View.RegionAdress = regionSettings.Url;
                                View.RegionAdressReceiveDate = receiveDate;
                                errorMessage("");
                            }
                            else
                            {
                                _logger.Info($"{receiveDate:dd.MM.yyyy HH:mm} Ошибка в получении настроек РЦОИ  {View.RegionAdress} ");
                                errorMessage("Адрес РЦОИ на федеральный портал не передан");
                                View.RegionAdressReceiveDate = null;
                            }
                        });
                    }
                    // The check result shown in the view comes from the probe's connection state,
                    // not from whether region settings arrived.
                    return connectionState;
                }, errorMessage);

                ViewControl.DoInvoke(() => View.CheckConnectionFederal = res);
            }, regionCode);
        }

        /// <summary>
        /// Uses the typed federal address and proxy values rather than stored settings. It runs on
        /// the background task after a successful main-address check, and binds the result on the
        /// UI thread.
        /// </summary>
        private void LoadReserveQualeRexSettings()
        {
            var endpointAddressArgument = new SettingsStation(false)
            {
                FederalAdress = View.FederalAdress,
                UseProxy = View.UseProxy,
                ProxyLogin = View.ProxyLogin,
                ProxyPassword = View.ProxyPassword
            };
            var settings = _qualeRexManager.Execute<IFederalCheckConnectionSerivce, ReconnectSetting>(c => c.GetReconnectSetting(), false, 10, null, false, settings: endpointAddressArgument);

            ViewControl.DoInvoke(() =>
            {
                View.BindReconnectSettings(settings);
            });
        }

        /// <summary>
        /// Runs each time the step is shown. If no settings record exists, a default one with the
        /// proxy off is saved and its federal address broadcast before the form is bound.
        /// </summary>
        public override void DisplayStep()
        {
            _regionCheckConnector.OnConnectionChangeWithError += _regionCheckConnector_OnConnectionChangeWithError;

            View.BindRegions(Datasource.GetAll<Region>().OrderBy(x => x.RegionCode));

            var settings = Datasource.Get<SettingsStation>();
            if (settings == null)
            {
                settings = new SettingsStation(false) { UseProxy = false };
                Datasource.Save(settings);
                _applicationMessage.OnFederalConnectionStringChange(settings.FederalAdress);
            }
            View.BindForm(settings);


            var stationInfo = Datasource.Get<StationInfo>();
            if (stationInfo != null)
            {
                View.BindStationInfo(stationInfo.StationCode, stationInfo.RegionCode, stationInfo.Position,
                    stationInfo.IsReserve);
            }
            View.RefreshEnableBackButton();

            // Authorization is resolved from the container here rather than from the injected
            // helper. A missing helper counts as not authorized, and an authorized station gets
            // its setup controls disabled.
            var authorizationHelper = AutofacBuilder.Get<IAuthorizationHelper>();
            var isAuthorized = authorizationHelper != null && authorizationHelper.IsAuthorized;
            View.ChangeAuthorized(isAuthorized);
            _logger.Info("Инициализация авторизации {0}", isAuthorized);
            View.SetEnableAuthorizedControls(!isAuthorized);
            RefreshAuthorizedState();
            RefreshTokenOge();
        }

        /// <summary>
        /// Compares the view's region, station, position and reserve flag with the stored
        /// StationInfo and logs each difference. The record is saved once, and only then is a
        /// change message raised for each changed value.
        /// </summary>
        private void View_OnSaveStationAndRegion()
        {
            var stationInfo = Datasource.Get<StationInfo>() ?? new StationInfo();

            var isChangeRegion = false;
            var isChangeStation = false;
            var isChangePosition = false;
            var isChangeReserve = false;

            if (View.SelectedRegion != stationInfo.RegionCode)
            {
                _logger.Info($"Был изменен регион {stationInfo.RegionCode}-{View.SelectedRegion}");
                stationInfo.RegionCode = View.SelectedRegion;
                isChangeRegion = true;
            }
            // A null station code or position in the view keeps the stored value, while region and
            // reserve flag are always copied from the view.
            if (View.StationCode != null)
            {
                if (stationInfo.StationCode != View.StationCode.Value)
                {
                    _logger.Info($"Был изменен ППЭ {stationInfo.StationCode}-{View.StationCode.Value}");
                    stationInfo.StationCode = View.StationCode.Value;
                    isChangeStation = true;
                }
            }
            if (View.Position != null)
            {
                if (stationInfo.Position != View.Position.Value)
                {
                    _logger.Info($"Был изменен № компьютера {stationInfo.Position}-{View.Position.Value}");
                    stationInfo.Position = View.Position.Value;
                    isChangePosition = true;
                }
            }
            if (stationInfo.IsReserve != View.IsReserve)
            {
                _logger.Info($"Был изменен признак резерва {stationInfo.IsReserve}-{View.IsReserve}");
                stationInfo.IsReserve = View.IsReserve;
                isChangeReserve = true;
            }

            Datasource.Save(stationInfo);

            if (isChangeRegion)
            {
                AutofacBuilder.Get<IApplicationMessage>().OnRegionChange();
            }
            if (isChangeStation)
            {
                AutofacBuilder.Get<IApplicationMessage>().OnStationChange();
            }
            if (isChangePosition)
            {
                AutofacBuilder.Get<IApplicationMessage>().OnPositionChange();
            }
            if (isChangeReserve)
            {
                AutofacBuilder.Get<IApplicationMessage>().OnIsReserveChange(stationInfo.IsReserve);
            }
        }

        private void View_OnSave()
        {
            var settings = Datasource.Get<SettingsStation>();
            if (settings == null)
            {
                settings = new SettingsStation(false) { UseProxy = false };
            }
            // If the stored token was issued for a different region or station than the view now
            // shows, the user must confirm. Cancel aborts the whole save; OK drops the token.
            // Example: a token for region 50 station 1234 with the view at region 50 station 1235
            // triggers the prompt, and a null station code in the view also counts as a mismatch.
            if (settings.OgeToken is OgeTokenContainer ogeTokenContainer
                && (ogeTokenContainer.RegionCode != View.SelectedRegion
                    || ogeTokenContainer.StationCode != View.StationCode))
            {
                if (MessageBox.Show(ViewControl, @"Новые настройки не соответствуют загруженному токену ОГЭ. Настройки станции будут сохранены, но потребуется повторная загрузка соответствующего токена.",
                    @"Настройки станции не соответствует токену", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                    return;
                settings.OgeToken = null;
            }

            // Station and region data are stored before the connection settings object is saved
            // below.
            View_OnSaveStationAndRegion();

            // Addresses typed without a scheme get the HTTPS prefix for both federal addresses and
            // the HTTP prefix for the region address.
            string federalAdress = View.FederalAdress;
            NormilizeAdress(ref federalAdress, HttpProtocol.Https);
            string reserveFederalAddress = View.ReserveFederalAddress;
            NormilizeAdress(ref reserveFederalAddress, HttpProtocol.Https);
            string regionAdress = View.RegionAdress;
            NormilizeAdress(ref regionAdress, HttpProtocol.Http);
            settings.RegionAdress = regionAdress;
            // Only the main federal address change is logged; the region and reserve addresses are
            // overwritten unconditionally.
            if (federalAdress != settings.FederalAdress)
            {
                _logger.Info($"Было изменено подключение {settings.FederalAdress}-{federalAdress}");
                settings.FederalAdress = federalAdress;
            }
            settings.ReserveQualeRexAddress = reserveFederalAddress;
            settings.AttemptCount = View.AttemptCount;
            settings.UseProxy = View.UseProxy;
            settings.ProxyLogin = View.ProxyLogin;
            settings.ProxyPassword = View.ProxyPassword;
            settings.RegionAdressReceiveDate = View.RegionAdressReceiveDate;
            settings.CertificatesReceiveDate = View.CertificatesReceiveDate;

            // Changing either channel clears SendChannelTypeDate, but only a reserve channel
            // change raises an application message.
            if (settings.MainChanellType != View.MainChanellType)
            {
                _logger.Info($"Был изменен основной канал с {settings.MainChanellType} на {View.MainChanellType}");
                settings.MainChanellType = View.MainChanellType;
                settings.SendChannelTypeDate = null;
            }
            if (settings.ReserveChanellType != View.ReserveChanellType)
            {
                _logger.Info($"Был изменен резервный канал с {settings.ReserveChanellType} на {View.ReserveChanellType}");
                settings.ReserveChanellType = View.ReserveChanellType;
                settings.SendChannelTypeDate = null;
                AutofacBuilder.Get<IApplicationMessage>().OnReserveChannelChange(settings.ReserveChanellType);
            }
            if (settings.Wave != View.SelectedWave)
            {
                _logger.Info($"Был изменен этап с {settings.Wave} на {View.SelectedWave}  {federalAdress}");
                settings.Wave = View.SelectedWave;
            }
            // After saving, the federal address is broadcast, the form is re-bound from the stored
            // values, and an exam date update is forced.
            Datasource.Save(settings);
            _applicationMessage.OnFederalConnectionStringChange(settings.FederalAdress);
            View.BindForm(settings);
            _federalExamDate.ForceUpdate();
            View.RefreshEnableBackButton();
            RefreshTokenOge();
        }

        private void OnCheckFederalConnection(bool mainAddress)
        {
            // mainAddress picks which typed address is probed; the same flag goes to SafeExecute
            // and chooses the follow-up work below.
            string uri = mainAddress ? View.FederalAdress : View.ReserveFederalAddress;
            NormilizeAdress(ref uri, HttpProtocol.Https);

            Task.Factory.StartNew(delegate
            {
                Action<string> errorMessage = delegate(string message) { ViewControl.DoInvoke(() => View.ConnectionFederalErrorMessage(message)); };
                bool res = SafeExecute(() =>
                {
                    var checkSettings = new SettingsStation(false)
                    {
                        FederalAdress = uri,
                        ReserveQualeRexAddress = uri,
                        UseProxy = View.UseProxy,
                        ProxyLogin = View.ProxyLogin,
                        ProxyPassword = View.ProxyPassword
                    };

                    // For an Ok probe, the portal's exam type must match the configured one.
                    // Otherwise the thrown exception becomes the shown error and the check fails;
                    // on a match, the full package URL is fetched and saved into the stored
                    // settings.
                    var connectionState = _qualeRexManager.Execute<IFederalCheckConnectionSerivce, ServerConnectionState>(c => c.ClientCanConnect(), false, 120, null, true, settings: checkSettings);

                    if (connectionState == ServerConnectionState.Ok)
                    {
                        var examType = _qualeRexManager.Execute<IFederalCheckConnectionSerivce, ExamType>(c => c.PortalType(), false, 120, null, true, settings: checkSettings);
                        if (ConfigurationService.ConfigurationItem.ExamType != examType)
                        {
                            throw new Exception("Данная версия портала не поддерживается");
                        }
                        var fullPackageUrl = _qualeRexManager.Execute<IFederalCheckConnectionSerivce, string>(c => c.GetFullPackageUrl(), false, 120, null, false, settings: checkSettings);
                        View.FullPackageUrl = fullPackageUrl;
                        var settingsStation = Datasource.Get<SettingsStation>();
                        if (settingsStation == null)
                        {
                            settingsStation = new SettingsStation(false) { UseProxy = false };
                        }
                        settingsStation.FullPackageUrl = fullPackageUrl;
                        Datasource.Save(settingsStation);
                    }
                    
                    return connectionState;
                }, errorMessage, mainAddress);
                // A successful main check forces an exam date update and loads reconnect settings
                // on this background task before the result is shown.
                if (mainAddress)
                {
                    if (res)
                    {
                        _federalExamDate.ForceUpdate();
                        LoadReserveQualeRexSettings();
                    }
                    ViewControl.DoInvoke(() => View.CheckConnectionFederal = res);
                }
                else
                {
                    // A successful reserve check is reported to the main federal address in a
                    // separate task whose outcome is not awaited. The region code is read through
                    // DoInvoke, and a missing station code is sent as -1.
                    if (res)
                    {
                        string reserveQualeRexAddress = View.ReserveFederalAddress;
                        var regionCode = 0;
                        ViewControl.DoInvoke(() =>
                        {
                            regionCode = View.SelectedRegion;
                        });
                        int stationCode = View.StationCode.GetValueOrDefault(-1);

                        Task.Factory.StartNew(() =>
                        {
                            var logSettings = new SettingsStation(false)
                            {
                                FederalAdress = View.FederalAdress,
                                UseProxy = View.UseProxy,
                                ProxyLogin = View.ProxyLogin,
                                ProxyPassword = View.ProxyPassword
                            };
                            _qualeRexManager.Execute<IFederalCheckConnectionSerivce>(c => c.LogCheckReserveConnection(
                                reserveQualeRexAddress, regionCode, stationCode, DateTime.Now), false, 10, false, settings: logSettings);
                        });
                    }
                    ViewControl.DoInvoke(() => View.CheckConnectionReserveFederal = res);
                }
            });
        }

        private void OnCheckRegionConnection()
        {
            // The address is read inside the task. An empty address fails the check at once
            // without calling the connector; otherwise success is judged from the connector's
            // State after Check returns.
            new Task(() =>
            {
                string uri = View.RegionAdress;
                if (string.IsNullOrEmpty(uri))
                {
                    ViewControl.DoInvoke(() => View.CheckConnectionRcoi = false);
                    return;
                }
                NormilizeAdress(ref uri, HttpProtocol.Http);
                SettingsStation checkSettings = new SettingsStation(false) { RegionAdress = uri, UseProxy = View.UseProxy, ProxyLogin = View.ProxyLogin, ProxyPassword = View.ProxyPassword };

                _regionCheckConnector.Check(checkSettings);
                ViewControl.DoInvoke(() => View.CheckConnectionRcoi = _regionCheckConnector.State == ServerConnectionState.Ok);
            }).Start();
        }

        private static void NormilizeAdress(ref string adress, HttpProtocol protokol)
        {
            if (adress.Length > 0)
            {
                if (adress.ToLower() != "http://" && adress.ToLower() != "https://")
                {
                    if (adress.ToLower().EndsWith("/"))
                    {
                        adress = adress.Remove(adress.Length - 1);
                    }
                    if (!adress.ToLower().StartsWith("http://") && !adress.ToLower().StartsWith("https://"))
                    {
                        adress = protokol.GetDescription() + adress;
                    }
                    if (adress.ToLower().EndsWith("/regionservice.svc"))
                        adress = adress.ToLower().Replace("/regionservice.svc", "");
                    if (adress.ToLower().EndsWith("/service1.svc"))
                        adress = adress.ToLower().Replace("/service1.svc", "");
                    if (adress.ToLower().EndsWith("/keyservice.svc"))
                        adress = adress.ToLower().Replace("/keyservice.svc", "");
                }
            }
        }

        /// <summary>
        /// Maps a remote call's state to a bool and reports problems through errorMessage. Ok and
        /// Ready count as success; BadReceived reports an error and returns false.
        /// Endpoint-not-found and protocol errors are logged at debug level, any other exception at
        /// error level together with its inner exception and type name.
        /// </summary>
        private bool SafeExecute(Func<ServerConnectionState> func, Action<string> errorMessage, bool isMain = true)
        {
            try
            {
                var state = func.Invoke();
                if (state == ServerConnectionState.BadReceived)
                {
                    errorMessage("На стороне получателя " + ServerConnectionState.BadReceived.GetDescription());
                }
                return isMain && state == ServerConnectionState.Ok || state == ServerConnectionState.Ready || state == ServerConnectionState.Ok;
            }
            catch (EndpointNotFoundException ex)
            {
                errorMessage("Невозможно подключиться по указанному адресу");
                _logger.Debug(ex);
                return false;
            }
            catch (ProtocolException ex)
            {
                // For protocol errors carrying an HTTP response, status 407 gives the proxy
                // password message and any other status gives its numeric code, for example 500.
                // Without a response, the exception text is shown.
                var webException = ex.InnerException as WebException;
                if (webException != null)
                {
                    var resp = webException.Response as HttpWebResponse;
                    if (resp != null)
                    {
                        if (resp.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                        {
                            errorMessage("Ваш прокси сервер требует ввода ввода пароля");
                        }
                        else
                        {
                            errorMessage("Получен ответ с ошибкой " + (int)resp.StatusCode);
                        }
                    }
                    else
                    {
                        errorMessage(ex.Message);
                    }
                }
                else
                {
                    errorMessage(ex.Message);
                }
                _logger.Debug(ex);

                return false;
            }
            catch (Exception ex)
            {
                errorMessage(ex.Message);
                _logger.Error(ex, true);
                if (ex.InnerException != null)
                    _logger.Error(ex.InnerException, true);
                _logger.Error(ex.GetType().ToString(), true);

                return false;
            }
        }

        private void RefreshAuthorizedState()
        {
            // A missing helper is treated as not authorized (null) and as reserve.
            RefreshAuthorizedState(_authorizationHelper?.IsAuthorized, _authorizationHelper == null || _authorizationHelper.IsReserve);
        }

        private void RefreshAuthorizedState(bool? isAuthorized, bool isReserve)
        {
            // The controls count as connected only when the federal manager is in the Ok state.
            View.RefreshControlsState(isAuthorized != null && isAuthorized.Value
                , _qualeRexManager.State == ServerConnectionState.Ok, isReserve);
        }

        private void _applicationMessage_IsReserveChange(bool isReserve)
        {
            // Uses the reserve flag carried by the message instead of re-reading the helper, which
            // may not have been updated yet.
            RefreshAuthorizedState(_authorizationHelper?.IsAuthorized, isReserve);
        }

        private void _applicationMessage_AuthorizationChange(bool? isAuthorized)
        {
            // Only the authorization value comes from the message; the reserve flag is still read
            // from the helper, defaulting to reserve when it is missing.
            var isReserve = _authorizationHelper == null || _authorizationHelper.IsReserve;
            RefreshAuthorizedState(isAuthorized, isReserve);
        }

        private void _checkConnector_OnConnectionChange(object sender, FederalConnectionStateChangedEventArgs e)
        {
            // A federal connection state change re-reads both authorization and reserve from the
            // helper before refreshing the controls.
            RefreshAuthorizedState();
        }
    }
}
