/*
 * Main window of the authorization station: it hosts a main control inside pn_container and swaps
 * presenter views in and out of it, while the header labels and the status strip show station data
 * and connection state. The constructor stores the injected services, builds the title, subscribes
 * to region-connector and application-message events and starts the region check and federal exam
 * date services. Form1_Load then starts the federal connection manager, fills every label from the
 * data source, hooks the main control's page events to ExpandPage and each presenter's back event
 * to OnBack, and opens settings when the station data is incomplete. Updates raised by events go
 * through DoInvoke or are posted to the SynchronizationContext captured in the constructor.
 */
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Configurations;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.MVP.Presenters;
using Evvetia.DataTransfer;
using Evvetia.Extension;
using StationClient.Core.CheckConnectors;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Interfaces;
using StationClient.Core.MVP.Interfaces.BlankUpload;
using StationClient.Core.MVP.Interfaces.DocumentUploads;
using StationClient.Core.MVP.Interfaces.PrintDBO2;
using StationClient.Core.MVP.Interfaces.Settings;
using StationClient.Core.MVP.Interfaces.TransferFiles;
using StationClient.Core.MVP.Interfaces.UploadKey;
using StationClient.Core.MVP.Presenters.BlankUpload;
using StationClient.Core.MVP.Presenters.DocumentUploads;
using StationClient.Core.MVP.Presenters.DownloadEM;
using StationClient.Core.MVP.Presenters.DownloadFullPackages;
using StationClient.Core.MVP.Presenters.PrintDBO2;
using StationClient.Core.MVP.Presenters.Settings;
using StationClient.Core.MVP.Presenters.TransferFiles;
using StationClient.Core.MVP.Presenters.UploadKey;
using StationClient.Core.Properties;
using StationClient.Core.Services;
using StationClient.Core.UIManagers;
using StationClient.Core.Utils;
using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClientConnectors.Connectors;
using DataSource;
using Evvetia.Common.Services;
using Scheduler.Core.Enums;
using StationClient.Core.Core;
using ExamType = Scheduler.Core.Enums.ExamType;
using SettingsStation = ClientConnectors.Connectors.SettingsStation;

namespace StationClient.Core
{
    public partial class MainForm : Form
    {
        #region fields
        /// <summary>
        /// Reports region connection changes through OnConnectionChange; its current State seeds
        /// RegionConnectionStatus in the constructor.
        /// </summary>
        readonly IRegionCheckConnector _regionCheckConnector;
        readonly IApplicationMessage _applicationMessage;
        readonly IFederalExamDate _federalExamDate;
        readonly IAuthorizationHelper _authorizationHelper;
        readonly SettingsPresenter _settingsPresenter;
        readonly IRcoiConnectionChecker _rcoiConnectionChecker;
        readonly IUIManager _uiManager;
        readonly IDatasourceService _datasource;

        /// <summary>
        /// Captured once in the constructor; RefreshFederalPortalState posts every status-strip
        /// update for the federal portal through it.
        /// </summary>
        SynchronizationContext _synchronizationContext;

        /// <summary>
        /// Resolved in Form1_Load, not in the constructor, so it stays null until the form has
        /// loaded.
        /// </summary>
        IQualeRexManager _qualeRexManager;
        /// <summary>
        /// When true, the title shows the application version and the portal labels show their
        /// addresses in parentheses.
        /// </summary>
        readonly bool _showVersion;
        /// <summary>
        /// Set in Form1_Load from the configured exam type; when true, full-package notifications
        /// leave tssFullPackage untouched.
        /// </summary>
        bool _isEge;
        #endregion

        #region events

        /// <summary>
        /// Assigned near the end of the constructor, so it points at the most recently constructed
        /// form.
        /// </summary>
        public static MainForm Instance { get; private set; }
        #endregion

        #region props

        /// <summary>
        /// Starts as NotAvailable; the constructor replaces it with the connector's state right
        /// after Start.
        /// </summary>
        ServerConnectionState _regionConnectionStatus = ServerConnectionState.NotAvailable;

        /// <summary>
        /// The setter forwards each value to the RCOI connection checker, so the checker's status
        /// follows every change made here.
        /// </summary>
        public ServerConnectionState RegionConnectionStatus
        {
            get { return _regionConnectionStatus; }
            set
            {
                _regionConnectionStatus = value;
                _rcoiConnectionChecker.SetStatus(value);
            }
        }
        #endregion

        /// <summary>
        /// Order matters: the controls must exist before any handler or SetState touches them, and
        /// the main control is only built later, in Form1_Load.
        /// </summary>
        public MainForm(IRegionCheckConnector regionCheckConnector,
                        IApplicationMessage applicationMessage,
                        IFederalExamDate federalExamDate,
                        IAuthorizationHelper authorizationHelper,
                        SettingsPresenter settingsPresenter,
                        IRcoiConnectionChecker rcoiConnectionChecker,
                        IUIManager uiManager,
                        IDatasourceService datasource)
        {
            // Runs first because SetState, SetForeColor and the status-strip insertion below all
            // use controls created here.
            InitializeComponent();
            Icon = Resources.ApplicationIco;
            _regionCheckConnector = regionCheckConnector;
            _applicationMessage = applicationMessage;
            _federalExamDate = federalExamDate;
            _authorizationHelper = authorizationHelper;
            _settingsPresenter = settingsPresenter;
            _rcoiConnectionChecker = rcoiConnectionChecker;
            _uiManager = uiManager;
            _datasource = datasource;
            _synchronizationContext = SynchronizationContext.Current;
            try
            {
                // bool.Parse throws on a missing key (null) or on text other than true/false; the
                // catch then turns the version display off.
                _showVersion = bool.Parse(ConfigurationManager.AppSettings["ShowAppVersion"]);
            }
            catch
            {
                _showVersion = false;
            }
            var appName = "Станция авторизации";
            // A leading space is added so the version follows the base title as a separate word;
            // otherwise nothing is appended.
            var applicationVersion = _showVersion ? " " + AppEnvironment.ApplicationVersion(Assembly.GetEntryAssembly()) : string.Empty;
            // RSA encryption marks the title with the GIA-9 suffix, placed before the version.
            if (ConfigurationService.ConfigurationItem.EncryptionType == EncryptionType.Rsa)
            {
                appName = appName + " (ГИА-9)";
            }
            Text = appName + applicationVersion;
            Load += Form1_Load;


            // Each state change reaches RegionConnectionStatus only through DoInvoke, so the
            // setter and the checker update run inside that wrapper.
            _regionCheckConnector.OnConnectionChange += (state) =>
            {
                this.DoInvoke(() => { RegionConnectionStatus = state; });
            };
            // The handler is attached before Start, and State is read after it, so neither the
            // first change nor the starting state is missed.
            _regionCheckConnector.Start();
            RegionConnectionStatus = _regionCheckConnector.State;

            _applicationMessage.RegionChange += RefreshRegion;
            _applicationMessage.StationChange += RefreshStation;
            // PositionChange carries no reserve flag, so false is passed; RefreshPositionAndReserv
            // replaces it with the stored flag whenever station data exists.
            _applicationMessage.PositionChange += () => { RefreshPositionAndReserv(false); };
            _applicationMessage.IsReserveChange += RefreshPositionAndReserv;
            _applicationMessage.AuthorizationChange += RefreshAuthorizedState;
            _applicationMessage.FederalConnectionStringChange += FederalConnectionStringChange;
            _applicationMessage.ReserveChannelChange += MainForm_ReserveChannelChange;
            _federalExamDate.Start();

            // The federal portal label shows the waiting icon until the federal connection manager
            // reports its first state.
            SetState(tssFederalPortal, ServerConnectionState.Reconnect);
            Instance = this;

            pn_Header.BackColor = _uiManager.HeaderBackground;
            // Applies the UI manager's header text colour to every label nested in the header.
            SetForeColor(pn_Header);
            // The checker's own label is inserted at the index of tssReserveFederalPortal, which
            // places it just before that label and after the caption.
            if (_rcoiConnectionChecker.GetLabelStatus() != null)
            {
                var tssReserveIndex = statusStrip1.Items.IndexOfKey("tssReserveFederalPortal");
                statusStrip1.Items.Insert(tssReserveIndex, _rcoiConnectionChecker.GetLabelStatus());
            }
        }

        /// <summary>
        /// Recurses into non-label controls, so labels at any depth are recoloured; a label's own
        /// child controls are not visited.
        /// </summary>
        void SetForeColor(Control container)
        {
            foreach (Control c in container.Controls)
            {
                if (c is Label lbl)
                {
                    lbl.ForeColor = _uiManager.HeaderForeColor;
                }
                else
                {
                    SetForeColor(c);
                }
            }
        }

        /// <summary>
        /// Both the state-changed and the type-changed events of the manager are routed here.
        /// </summary>
        void _qualeRexManager_OnConnectionTypeChanged(object sender, FederalConnectionStateChangedEventArgs e)
        {
            RefreshFederalPortalState(e);
        }

        void RefreshFederalPortalState(FederalConnectionStateChangedEventArgs e)
        {
            // Post queues the update on the captured context and returns at once; the event args
            // are captured by the lambda.
            _synchronizationContext.Post(state =>
            {
                // On the reserve channel both labels are visible, and the main portal is drawn as
                // unavailable whatever its real state.
                if (e.CurrentConnectionType == QualeRexManager.ConnectionType.Reserve)
                {
                    tssReserveFederalPortal.Text = "резервный федеральный портал " + (_showVersion ? $"({e.ReserveAddress})" : string.Empty);
                    tssFederalPortal.Text = _uiManager.FederalPortalText + " " + (_showVersion ? $"({e.MainAddress})" : string.Empty);
                    tssReserveFederalPortal.Visible = true;
                    SetState(tssReserveFederalPortal, e.CurrentState);
                    SetState(tssFederalPortal, ServerConnectionState.NotAvailable);
                }
                else
                {
                    tssFederalPortal.Text = _uiManager.FederalPortalText + " " + (_showVersion ? $"({e.MainAddress})" : string.Empty);
                    // Back on the main channel the reserve label is hidden, and the main label
                    // takes the reported state.
                    tssReserveFederalPortal.Visible = false;
                    SetState(tssFederalPortal, e.CurrentState);
                }
            }, null);
        }

        /// <summary>
        /// Any state other than the three handled keeps the label's current image.
        /// </summary>
        void SetState(ToolStripStatusLabel lbl, ServerConnectionState state)
        {
            switch (state)
            {
                case ServerConnectionState.Reconnect:
                    lbl.Image = Resources.wait;
                    break;
                case ServerConnectionState.NotAvailable:
                    lbl.Image = Resources.ball_red;
                    break;
                case ServerConnectionState.Connected:
                    lbl.Image = Resources.ball_green;
                    break;
            }
        }

        /// <summary>
        /// Changes only the text, never the icon; RefreshFederalPortalState later rewrites the same
        /// text on each connection event.
        /// </summary>
        void FederalConnectionStringChange(string federalAddress)
        {
            tssFederalPortal.Text = _uiManager.FederalPortalText + " " + (_showVersion ? $"({federalAddress})" : string.Empty);
        }

        void MainForm_ReserveChannelChange(string reserveChannelType)
        {
            // The label is visible only when reserveChannelType equals, exactly, the descriptions
            // of both GOST 2012 channel flags joined by ", ". A null or any other value hides it.
            ttsReserveChanelHavent.Visible = ((ChannelTypes.CspGost2012_256 | ChannelTypes.CspGost2012_512).GetDescription(", ") == reserveChannelType);
        }

        /// <summary>
        /// With no stored settings, null is passed on and the warning label is hidden.
        /// </summary>
        void RefreshReserveChannelChange()
        {
            var stationSettings = _datasource.Get<SettingsStation>();
            MainForm_ReserveChannelChange(stationSettings?.ReserveChanellType);
        }

        /// <summary>
        /// With no settings the address is empty, so with _showVersion the label ends in an empty
        /// "()".
        /// </summary>
        void RefreshFederalConnectionString()
        {
            var federalConnString = string.Empty;
            var stationSettings = _datasource.Get<SettingsStation>();
            if (stationSettings != null)
            {
                federalConnString = stationSettings.FederalAdress;
            }
            FederalConnectionStringChange(federalConnString);
        }


        /// <summary>
        /// Resolves the presenter and the main control from the container and hooks the presenter
        /// view's back event to OnBack; if either is null, no back handler is attached.
        /// </summary>
        void AttachToBack<T, T1>()
            where T : BasePresenter<T1>
            where T1 : Evvetia.Common.MVP.Interfaces.IView
        {
            var presenter = AutofacBuilder.Get<T>();
            var mainControl = AutofacBuilder.Get<IMainControl>();
            if (presenter != null && mainControl != null)
            {
                presenter.View.OnBack += () => OnBack(mainControl.Control, pn_container, presenter);
            }
        }

        void Form1_Load(object sender, EventArgs e)
        {
            _isEge = ConfigurationService.ConfigurationItem.ExamType == ExamType.Ege;
            tssFullPackage.Visible = false;
            // Handlers are attached before Start, so notifications raised during start-up reach
            // the form.
            _qualeRexManager = AutofacBuilder.Get<IQualeRexManager>();
            _qualeRexManager.OnConnectionStateChanged += _qualeRexManager_OnConnectionTypeChanged;
            _qualeRexManager.OnConnectionTypeChanged += _qualeRexManager_OnConnectionTypeChanged;
            // Full-package changes go through DoInvoke, while connection changes are posted
            // through the captured synchronization context.
            _qualeRexManager.OnFullPackageAdressChange += (url, state) => this.DoInvoke(() => _qualeRexManager_OnFullPackageAdressChange(url, state));
            _qualeRexManager.Start();

            #region RefreshInfo

            // Fills the header and status labels from stored data once; later changes arrive
            // through the application message events.
            RefreshFederalConnectionString();
            RefreshRegion();
            RefreshStation();
            RefreshPositionAndReserv();
            RefreshAuthorizedState();
            RefreshReserveChannelChange();

            #endregion

            #region main

            var mainControl = AutofacBuilder.Get<IMainControl>();

            // Each page event resolves its presenter only when it fires, then shows that
            // presenter's view beside the collapsed main control.
            mainControl.BlankUploadPage += () =>
            {
                var blankUploadPresenter = AutofacBuilder.Get<BlankUploadPresenter>();
                ExpandPage<IBlankUploadView>(mainControl.Control, pn_container, blankUploadPresenter);
            };
            mainControl.KeyDownloadPage += () =>
            {
                var keyLoaderPresenter = AutofacBuilder.Get<KeyLoaderPresenter>();
                ExpandPage<IKeyLoaderView>(mainControl.Control, pn_container, keyLoaderPresenter);
            };
            mainControl.SettingsPage += () =>
            {
                var stationSettingsPresenter = AutofacBuilder.Get<SettingsPresenter>();
                ExpandPage<ISettingsView>(mainControl.Control, pn_container, stationSettingsPresenter);
            };

            mainControl.ActsUploadPage += () =>
            {
                var actsUploadPresenter = AutofacBuilder.Get<ActsUploadPresenter>();
                ExpandPage<IActsUploadView>(mainControl.Control, pn_container, actsUploadPresenter);
            };
            mainControl.DownloadEMPage += () =>
            {
                var downloadExamMaterialsPresenter = AutofacBuilder.Get<DownloadEmPresenter>();
                ExpandPage<IDownloadEmView>(mainControl.Control, pn_container, downloadExamMaterialsPresenter);
            };
            mainControl.DownloadFullPacks += () =>
            {
                var downloadPresenter = AutofacBuilder.Get<DownloadFullPackagesPresenter>();
                ExpandPage<IDownloadFullPackagesView>(mainControl.Control, pn_container, downloadPresenter);
            };
            mainControl.PrintDBO2Page += () =>
            {
                var printDbo2Presenter = AutofacBuilder.Get<PrintDBO2Presenter>();
                ExpandPage<IPrintDBO2View>(mainControl.Control, pn_container, printDbo2Presenter);
            };
            mainControl.TransferFilesPage += () =>
            {
                var transferFilesPresenter = AutofacBuilder.Get<TransferFilesPresenter>();
                ExpandPage<ITransferFilesView>(mainControl.Control, pn_container, transferFilesPresenter);
            };
            // Back handlers for all eight page presenters are attached once, at load time.
            AttachToBack<BlankUploadPresenter, IBlankUploadView>();
            AttachToBack<KeyLoaderPresenter, IKeyLoaderView>();
            AttachToBack<SettingsPresenter, ISettingsView>();
            AttachToBack<ActsUploadPresenter, IActsUploadView>();
            AttachToBack<DownloadEmPresenter, IDownloadEmView>();
            AttachToBack<PrintDBO2Presenter, IPrintDBO2View>();
            AttachToBack<TransferFilesPresenter, ITransferFilesView>();
            AttachToBack<DownloadFullPackagesPresenter, IDownloadFullPackagesView>();

            // The main control starts out filling the container; ExpandPage collapses it when a
            // page opens.
            mainControl.Control.Dock = DockStyle.Fill;
            pn_container.Controls.Add(mainControl.Control);

            // A missing station, or a region or station code of zero, opens settings straight
            // away, and the return skips the channel checks below.
            var station = _datasource.Get<StationInfo>();
            if ((station == null) || (station.RegionCode == 0) || (station.StationCode == 0))
            {
                ExpandPage(mainControl.Control, pn_container, _settingsPresenter);
                return;
            }
            // If the settings row is missing, the federal address is empty, or either channel type
            // is null, settings are opened too.
            var stationSettings = _datasource.Get<SettingsStation>();
            if (string.IsNullOrEmpty(stationSettings?.FederalAdress) ||
                stationSettings?.MainChanellType == null ||
                stationSettings?.ReserveChanellType == null)
            {
                ExpandPage(mainControl.Control, pn_container, _settingsPresenter);
            }

            #endregion
        }

        /// <summary>
        /// Ignored for EGE; otherwise the label becomes visible, green when Connected and red for
        /// any other state.
        /// </summary>
        void _qualeRexManager_OnFullPackageAdressChange(string url, ServerConnectionState state)
        {
            if (_isEge)
            {
                return;
            }
            if (state == ServerConnectionState.Connected)
            {
                tssFullPackage.Image = Resources.ball_green;
            }
            else
            {
                tssFullPackage.Image = Resources.ball_red;
            }
            tssFullPackage.Text = "сервис выдачи ЭМ";
            tssFullPackage.Visible = true;
        }

        /// <summary>
        /// The main control is docked left and given zero width, so the presenter's view, docked to
        /// fill, takes the whole container. Layout is suspended so the change is drawn once.
        /// </summary>
        void ExpandPage<T>(Control c, Control parent, BasePresenter<T> presenter) where T : Evvetia.Common.MVP.Interfaces.IView
        {
            /*
             * c - MainControl
             * presenter.ViewControl - контрол представления
             */
            SuspendLayout();
            c.Dock = DockStyle.Left;
            // The view gets a width of 1 and the parent's height before it is docked and added.
            presenter.ViewControl.Size = new System.Drawing.Size(1, parent.Size.Height);
            presenter.ViewControl.Dock = DockStyle.Fill;
            parent.Controls.Add(presenter.ViewControl);

            presenter.View.SetIcon();

            // Set after the view is added, so the main control stays in the container but takes no
            // space until OnBack docks it to fill again.
            c.Width = 0;
            presenter.DisplayStep();
            ResumeLayout();
        }

        /// <summary>
        /// Removes the view from the container and docks the main control to fill again. The
        /// buttons are refreshed after layout resumes.
        /// </summary>
        void OnBack<T>(Control c, Control parent, BasePresenter<T> presenter) where T : Evvetia.Common.MVP.Interfaces.IView
        {
            /*
             * c - MainControl
             * presenter.ViewControl - контрол представления
             */
            SuspendLayout();
            parent.Controls.Remove(presenter.ViewControl);
            c.Dock = DockStyle.Fill;
            ResumeLayout();
            (c as IMainControl).UpdateButtoms();
        }

        /// <summary>
        /// The region code is padded to two digits and the name is looked up among all regions; for
        /// code 5 with no matching region, the text reads "Регион: 05 - ".
        /// </summary>
        void RefreshRegion()
        {
            var station = _datasource.Get<StationInfo>();
            var regionName = string.Empty;
            var regionCode = 0;
            if (station != null)
            {
                regionCode = station.RegionCode;
                var region = _datasource.GetAll<Region>().FirstOrDefault(x => x.RegionCode == regionCode);
                regionName = region == null
                    ? string.Empty
                    : region.RegionName;
            }
            _lblRegion.Text = $@"Регион: {regionCode:00} - {regionName}";
        }

        /// <summary>
        /// The station code is padded to four digits, so 42 shows as "ППЭ: 0042", and a missing
        /// station shows 0000.
        /// </summary>
        void RefreshStation()
        {
            var station = _datasource.Get<StationInfo>();
            var stationCode = 0;
            if (station != null)
            {
                stationCode = station.StationCode;
            }
            _lblPpe.Text = $"ППЭ: {stationCode:0000}";
        }

        /// <summary>
        /// Stored station data overrides the argument, so isReserve matters only when no station
        /// exists. Position 7 in reserve shows "№ компьютера: 007 (резерв)".
        /// </summary>
        void RefreshPositionAndReserv(bool isReserve = false)
        {
            var station = _datasource.Get<StationInfo>();

            var position = 0;

            if (station != null)
            {
                position = station.Position;
                isReserve = station.IsReserve;
            }
            lblPositionAndReserve.Text = $@"№ компьютера: {position:000} {(isReserve ? "(резерв)" : "")}";
        }

        /// <summary>
        /// A null helper yields null, which clears the authorization label.
        /// </summary>
        void RefreshAuthorizedState()
        {
            RefreshAuthorizedState(_authorizationHelper?.IsAuthorized);
        }

        /// <summary>
        /// True shows black confirmed text and false shows red unconfirmed text; null clears the
        /// text and keeps the last colour.
        /// </summary>
        void RefreshAuthorizedState(bool? isAuthorized)
        {
            this.DoInvoke(() =>
            {
                if (isAuthorized != null)
                {
                    _lblAuthorixedState.ForeColor = isAuthorized.GetValueOrDefault(false) ? System.Drawing.Color.Black : System.Drawing.Color.Red;
                    _lblAuthorixedState.Text = isAuthorized.GetValueOrDefault(false) ? "Данные подтверждены" : "Данные не подтверждены";
                }
                else
                {
                    _lblAuthorixedState.Text = string.Empty;
                }
            });
        }
    }
}
