/*
 * Presents the station settings as a WinForms control that reads its values straight from its
 * controls and reports operator actions to a listener through events. A presenter fills it with
 * BindForm, BindRegions, InitWaves, InitChannels and BindStationInfo. It pushes check results back
 * through the write-only CheckConnection properties and the error-message methods, most of which
 * marshal onto the UI thread with DoInvoke. The _binding flag is raised around programmatic
 * filling so the stage combo's handler leaves the stored federal address alone. The federal
 * address raises OnQualeRexChanged when a stage supplies a new URL, or when the operator edits the
 * box and leaves it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ClientConnectors.Connectors;
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Extensions;
using Evvetia.Common.MVP.Views;
using Evvetia.Crypto.Rsa.Entities;
using Evvetia.DataTransfer;
using Evvetia.Extension;
using FP.UrlManagement;
using StationClient.Core.MVP.Interfaces.Settings;
using Region = StationClient.Core.DatabaseEntities.Region;

namespace StationClient.Core.MVP.Views.Settings
{
    /// <summary>
    /// Station settings page: station identity, federal portal and РЦОИ addresses with their checks,
    /// proxy, channels and the OGE token.
    /// </summary>
    public partial class SettingsOgeView : BaseUserControl, ISettingsView
    {
        /// <summary>
        /// Backs RegionAdressReceiveDate; the property setter also rewrites the receive label, so
        /// assign through the property so the label stays in step.
        /// </summary>
        private DateTime? _regionAdressReceiveDate;

        /// <summary>
        /// Backs CertificatesReceiveDate; as with the region date, only the property setter keeps
        /// lblCertificatesReceiveDate in step with the value.
        /// </summary>
        private DateTime? _certificatesReceiveDate;

        /// <summary>
        /// Set while the form is filled from settings, so the stage combo does not overwrite the
        /// stored federal address.
        /// </summary>
        private bool _binding;

        #region [ EventHandler ]

        public event Action OnQualeRexChanged;

        public event Action OnGetSettings;

        public event Action OnSaveConnections;

        /// <summary>
        /// The flag picks the address to check: the constructor passes true for the main federal
        /// address and false for the reserve one.
        /// </summary>
        public event Action<bool> OnCheckFederalConnection;

        public event Action<bool> OnCheckConnectFullPackage;

        public event Action OnCheckRegionConnection;

        public event Action OnDetachEvents;

        public event Action OnGetCertificate;

        /// <summary>
        /// The page has no authorization of its own (that is the keys page), so nothing raises it.
        /// </summary>
        public event Action OnAuth = () => { };

        public event Action<int> OnRegionSelected;

        public event Action OnTokenOgeSave;

        public event Action OnDeleteTokenOge;

        #endregion

        /// <summary>
        /// Wires every control once. Check buttons go through StartCheck so their status label
        /// shows the in-progress text before the listener runs the check. The final RefreshProxy
        /// makes the proxy fields match the checkbox's initial state.
        /// </summary>
        public SettingsOgeView()
        {
            InitializeComponent();
            cbRegion.SelectedIndexChanged += (s, e) => OnRegionSelected?.Invoke(SelectedRegion);
            cbWave.SelectedIndexChanged += cbWave_SelectedIndexChanged;
            tbFederalAdress.Leave += tbFederalAdress_Leave;
            chkUseProxy.CheckedChanged += (s, e) => RefreshProxy();
            btnCheckFederal.Click += (s, e) => StartCheck(lblFederalState, () => OnCheckFederalConnection?.Invoke(true));
            btnCheckReserveFederal.Click += (s, e) => StartCheck(lblReserveFederalState, () => OnCheckFederalConnection?.Invoke(false));
            btnCheckFullPackage.Click += (s, e) => StartCheck(lblFullPackageState, () => OnCheckConnectFullPackage?.Invoke(true));
            btnCheckRegion.Click += (s, e) => StartCheck(lblRegionState, () => OnCheckRegionConnection?.Invoke());
            // Fetching settings reuses lblFederalState, so a settings fetch and a main federal
            // check share one status line.
            btnGetSettings.Click += (s, e) => StartCheck(lblFederalState, () => OnGetSettings?.Invoke());
            btnGetCertificate.Click += (s, e) => OnGetCertificate?.Invoke();
            btnSave.Click += (s, e) => OnSaveConnections?.Invoke();
            btnLoadToken.Click += (s, e) => OnTokenOgeSave?.Invoke();
            btnDeleteToken.Click += (s, e) => OnDeleteTokenOge?.Invoke();
            btnBack.Click += btnBack_Click;
            RefreshProxy();
        }

        #region [ Properties ]

        public string RegionAdress
        {
            get { return tbRegionAdress.Text.Trim(); }
            set { tbRegionAdress.Text = value ?? ""; }
        }

        public string FederalAdress => tbFederalAdress.Text.Trim();

        public string FullPackageUrl
        {
            get { return tbFullPackageUrl.Text.Trim(); }
            // This setter marshals through DoInvoke and can be used off the UI thread;
            // RegionAdress's setter writes the box directly.
            set { this.DoInvoke(() => tbFullPackageUrl.Text = value ?? ""); }
        }

        public string ReserveFederalAddress => tbReserveFederalAddress.Text.Trim();

        /// <summary>
        /// The decimal is truncated; BindForm and BindReconnectSettings keep the stored value
        /// within the up-down's limits.
        /// </summary>
        public int AttemptCount => (int)nudAttemptCount.Value;

        /// <summary>
        /// Waves.None when nothing is selected or the item is not an EnumDescription, for example
        /// while the list is empty before InitWaves.
        /// </summary>
        public Waves SelectedWave => cbWave.SelectedItem is EnumDescription wave ? (Waves)wave.Value : Waves.None;

        public bool UseProxy => chkUseProxy.Checked;

        public string ProxyLogin => tbProxyLogin.Text;

        public string ProxyPassword => tbProxyPassword.Text;

        public bool CheckConnectionRcoi
        {
            set { ShowCheck(lblRegionState, value); }
        }

        public bool CheckConnectionFederal
        {
            set { ShowCheck(lblFederalState, value); }
        }

        public bool CheckConnectionReserveFederal
        {
            set { ShowCheck(lblReserveFederalState, value); }
        }

        public bool CheckConnectionFullPackage
        {
            set { ShowCheck(lblFullPackageState, value); }
        }

        /// <summary>
        /// Null when the box is empty or not a whole number; RefreshEnableBackButton treats null
        /// and 0 alike.
        /// </summary>
        public int? StationCode => ParseCode(tbStationCode.Text);

        public int? Position => ParseCode(tbPosition.Text);

        public DateTime? RegionAdressReceiveDate
        {
            get { return _regionAdressReceiveDate; }
            set
            {
                _regionAdressReceiveDate = value;
                lblRegionAdressReceiveDate.Text = ReceiveText(value);
            }
        }

        /// <summary>
        /// Channels are identified by their description text rather than their value, and
        /// SelectChannel matches them the same way; null while no channel is chosen.
        /// </summary>
        public string MainChanellType => (cbMainChannel.SelectedItem as EnumDescription)?.Description;

        public string ReserveChanellType => (cbReserveChannel.SelectedItem as EnumDescription)?.Description;

        public bool IsReserve => chkIsReserve.Checked;

        /// <summary>
        /// 0 while the placeholder item ("Выберите регион...") is selected.
        /// </summary>
        public int SelectedRegion
        {
            get { return (cbRegion.SelectedItem as Region)?.RegionCode ?? 0; }
            set
            {
                // An unknown code, 0 included, falls back to index 0, which is the placeholder
                // BindRegions inserts first. An empty list gives no selection. Changing the index
                // raises SelectedIndexChanged and so OnRegionSelected.
                var region = cbRegion.Items.OfType<Region>().FirstOrDefault(r => r.RegionCode == value);
                cbRegion.SelectedIndex = region == null ? (cbRegion.Items.Count > 0 ? 0 : -1) : cbRegion.Items.IndexOf(region);
            }
        }

        public DateTime? CertificatesReceiveDate
        {
            get { return _certificatesReceiveDate; }
            set
            {
                _certificatesReceiveDate = value;
                lblCertificatesReceiveDate.Text = ReceiveText(value);
            }
        }

        #endregion

        #region [ Methods ]

        public void BindForm(SettingsStation settings)
        {
            _binding = true;
            try
            {
                // With _binding raised, selecting the stage only sets the address box's read-only
                // state and leaves the address to the next line.
                SelectWave(settings.Wave);
                tbFederalAdress.Text = settings.FederalAdress ?? "";
                tbReserveFederalAddress.Text = settings.ReserveQualeRexAddress ?? "";
                tbRegionAdress.Text = settings.RegionAdress ?? "";
                tbFullPackageUrl.Text = settings.FullPackageUrl ?? "";
                // Clamped into the up-down's range because assigning a value outside
                // Minimum..Maximum throws. For example, with limits 1..10 a stored 0 becomes 1 and
                // 25 becomes 10.
                nudAttemptCount.Value = Math.Max(nudAttemptCount.Minimum, Math.Min(nudAttemptCount.Maximum, settings.AttemptCount));
                chkUseProxy.Checked = settings.UseProxy;
                tbProxyLogin.Text = settings.ProxyLogin ?? "";
                tbProxyPassword.Text = settings.ProxyPassword ?? "";
                SelectChannel(cbMainChannel, settings.MainChanellType);
                SelectChannel(cbReserveChannel, settings.ReserveChanellType);
                RegionAdressReceiveDate = settings.RegionAdressReceiveDate;
                CertificatesReceiveDate = settings.CertificatesReceiveDate;
            }
            finally
            {
                _binding = false;
            }
            // A token load clears the federal address: the stage's own address takes its place.
            if (string.IsNullOrEmpty(settings.FederalAdress))
            {
                // Runs after _binding is cleared so the stage's URL can fill the box; it raises
                // OnQualeRexChanged if that URL differs from the box.
                ApplyWaveAddress();
            }
            // Clears the edit flag so leaving the box after binding does not report text the
            // operator never typed.
            tbFederalAdress.Modified = false;
        }

        /// <summary>
        /// The regional check reports every result here, a good one too, so the colour follows the state.
        /// </summary>
        public void ConnectionRcoiErrorMessage(ServerConnectionState state, string message)
        {
            this.DoInvoke(() =>
            {
                lblRegionError.Text = message ?? "";
                lblRegionError.ForeColor = state == ServerConnectionState.Connected ? Color.Green : Color.Red;
            });
        }

        public void ConnectionFederalErrorMessage(string message)
        {
            this.DoInvoke(() => lblFederalError.Text = message ?? "");
        }

        public void BindRegions(IEnumerable<Region> regions)
        {
            // The current region is remembered across the rebuild; if its code is absent from the
            // new list, the setter falls back to the placeholder.
            var selected = SelectedRegion;
            cbRegion.Items.Clear();
            // The nameless region shows as "Выберите регион..." and stands for no choice.
            cbRegion.Items.Add(new Region());
            cbRegion.Items.AddRange(regions.Cast<object>().ToArray());
            SelectedRegion = selected;
        }

        /// <summary>
        /// Back is offered once the identity, the federal address and both channels are set, the
        /// same things without which the main form opens this page again.
        /// </summary>
        public void RefreshEnableBackButton()
        {
            // Example: region 77 and station code 1234 with an address typed but no reserve
            // channel chosen leaves Back disabled.
            btnBack.Enabled = SelectedRegion != 0 && StationCode.GetValueOrDefault() != 0
                              && FederalAdress.Length > 0 && MainChanellType != null && ReserveChanellType != null;
        }

        public void SetEnableAuthorizedControls(bool enable)
        {
            cbRegion.Enabled = enable;
            tbStationCode.Enabled = enable;
        }

        public void BindStationInfo(int stationCode, int regionCode, int position, bool isReserve)
        {
            SelectedRegion = regionCode;
            // A zero code or position leaves its box empty, so StationCode and Position then read
            // as null.
            tbStationCode.Text = stationCode == 0 ? "" : stationCode.ToString();
            tbPosition.Text = position == 0 ? "" : position.ToString();
            chkIsReserve.Checked = isReserve;
        }

        public void InitWaves(IEnumerable<EnumDescription> items)
        {
            var selected = SelectedWave;
            // Rebuilding the list changes the selection. The flag stops the stage handler from
            // overwriting the address while the previous stage is restored.
            _binding = true;
            try
            {
                cbWave.Items.Clear();
                cbWave.Items.AddRange(items.Cast<object>().ToArray());
                SelectWave(selected);
            }
            finally
            {
                _binding = false;
            }
        }

        public void InitChannels(IEnumerable<EnumDescription> items)
        {
            // Both combos share one item array. Each keeps its own choice by description and loses
            // it only if that description is no longer offered.
            var list = items.Cast<object>().ToArray();
            foreach (var combo in new[] { cbMainChannel, cbReserveChannel })
            {
                var selected = (combo.SelectedItem as EnumDescription)?.Description;
                combo.Items.Clear();
                combo.Items.AddRange(list);
                SelectChannel(combo, selected);
            }
        }

        public void BindReconnectSettings(ReconnectSetting reconnectSetting)
        {
            // The portal may give no reserve settings; the form then keeps what is typed.
            if (reconnectSetting == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(reconnectSetting.ReserveAddress))
            {
                tbReserveFederalAddress.Text = reconnectSetting.ReserveAddress;
            }
            // Only a positive count is applied, capped at the up-down's Maximum; zero or less
            // keeps the current value.
            if (reconnectSetting.AttemptCount > 0)
            {
                nudAttemptCount.Value = Math.Min(nudAttemptCount.Maximum, reconnectSetting.AttemptCount);
            }
        }

        public void ChangeAuthorized(bool isAuthorized)
        {
            lblAuthorized.Text = isAuthorized ? "Станция авторизована" : "Станция не авторизована";
            lblAuthorized.ForeColor = isAuthorized ? Color.Green : Color.Red;
        }

        /// <summary>
        /// The regional certificates are issued to an authorized station and come from the portal,
        /// so their button needs both.
        /// </summary>
        public void RefreshControlsState(bool isAuthorizide, bool isConnected, bool isReserve)
        {
            // All three controls change inside one DoInvoke call, so the status text and the
            // certificate button switch together.
            this.DoInvoke(() =>
            {
                ChangeAuthorized(isAuthorizide);
                if (isAuthorizide && isReserve)
                {
                    // Appended after ChangeAuthorized has rewritten the text, so the marker never
                    // doubles up, and it appears only for an authorized station.
                    lblAuthorized.Text += " (резервная станция)";
                }
                btnGetCertificate.Enabled = isAuthorizide && isConnected;
            });
        }

        public void RefreshTokenOge(string fileNme, string message, Color color)
        {
            // Unlike the check results, these labels are written without DoInvoke, so callers must
            // already be on the UI thread.
            lblTokenFile.Text = fileNme ?? "";
            lblTokenState.Text = message;
            lblTokenState.ForeColor = color;
        }

        /// <summary>
        /// A token belongs to one station: its region and station code fill the form.
        /// </summary>
        public void ApplyOgeToken(OgeTokenContainer token)
        {
            if (token == null)
            {
                return;
            }
            // Selecting the region raises OnRegionSelected through the combo; a code not in the
            // list selects the placeholder.
            SelectedRegion = token.RegionCode;
            tbStationCode.Text = token.StationCode.ToString();
        }

        #endregion

        #region [ EventHandling ]

        private void cbWave_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_binding)
            {
                return;
            }
            ApplyWaveAddress();
        }

        /// <summary>
        /// A stage other than "Другой" has its portal address in the address lists; that address
        /// replaces the typed one, and only "Другой" lets the operator type an address.
        /// </summary>
        private void ApplyWaveAddress()
        {
            var wave = SelectedWave;
            // Read-only is set before the early return, so None also locks the box, just as any
            // stage other than User does.
            tbFederalAdress.ReadOnly = wave != Waves.User;
            if (wave == Waves.User || wave == Waves.None)
            {
                return;
            }
            // The manager is resolved from the container on every call. If none is registered, or
            // it returns an empty URL, the current address stays.
            var urlManager = AutofacBuilder.Get<IUrlManager>();
            var url = urlManager?.GetFpMainUrl(wave, SelectedRegion);
            // The comparison keeps OnQualeRexChanged from firing when the box already holds the
            // stage's address.
            if (!string.IsNullOrEmpty(url) && url != tbFederalAdress.Text)
            {
                tbFederalAdress.Text = url;
                OnQualeRexChanged?.Invoke();
            }
        }

        private void tbFederalAdress_Leave(object sender, EventArgs e)
        {
            // Modified is set by typing only, so binding and the stage's address do not count.
            if (tbFederalAdress.Modified)
            {
                tbFederalAdress.Modified = false;
                OnQualeRexChanged?.Invoke();
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Detach is raised before Back so listeners drop this view's events before the page is
            // left.
            OnDetachEvents?.Invoke();
            Back();
        }

        #endregion

        #region [ Helpers ]

        private void StartCheck(Label state, Action check)
        {
            // The status line is reset to the in-progress text in the default colour. Its result
            // comes later through a CheckConnection setter, which calls ShowCheck.
            state.Text = "Проверка...";
            state.ForeColor = SystemColors.ControlText;
            // Both error labels are cleared whichever check starts, so an old message from another
            // address is not left beside the new check.
            lblFederalError.Text = "";
            lblRegionError.Text = "";
            check();
        }

        private void ShowCheck(Label state, bool ok)
        {
            // DoInvoke lets the CheckConnection setters be assigned from any thread; the label
            // always ends either green or red.
            this.DoInvoke(() =>
            {
                state.Text = ok ? "Подключение установлено" : "Нет подключения";
                state.ForeColor = ok ? Color.Green : Color.Red;
            });
        }

        private void SelectWave(Waves wave)
        {
            // No matching value gives null, which clears the selection; SelectedWave then returns
            // None and the next line makes the address box read-only.
            cbWave.SelectedItem = cbWave.Items.OfType<EnumDescription>().FirstOrDefault(w => w.Value == (int)wave);
            tbFederalAdress.ReadOnly = SelectedWave != Waves.User;
        }

        private static void SelectChannel(ComboBox combo, string description)
        {
            // A null or unknown description finds no item and clears the selection, so
            // MainChanellType or ReserveChanellType then reads null.
            combo.SelectedItem = combo.Items.OfType<EnumDescription>().FirstOrDefault(c => c.Description == description);
        }

        private void RefreshProxy()
        {
            tbProxyLogin.Enabled = chkUseProxy.Checked;
            tbProxyPassword.Enabled = chkUseProxy.Checked;
        }

        private static int? ParseCode(string text)
        {
            int code;
            // The text is trimmed before parsing, so " 42 " gives 42, while an empty box or "4a"
            // gives null.
            return int.TryParse(text.Trim(), out code) ? code : (int?)null;
        }

        private static string ReceiveText(DateTime? date)
        {
            // Null shows the not-received text; otherwise the day, month, four-digit year and
            // 24-hour time are each zero-padded.
            return date == null ? "Не получены" : "Получены " + date.Value.ToString("dd.MM.yyyy HH:mm");
        }

        #endregion
    }
}
