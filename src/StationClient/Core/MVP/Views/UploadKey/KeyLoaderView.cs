/*
 * Backs the key page's token, password, exam date and portal status controls, and passes its
 * button clicks to the presenter as the OnAutorize, OnGetPassword and OnExamSelected events. The
 * presenter sets the connection state and binds the token and date lists, and each of these ends
 * in RefreshButtons, which enables the buttons. Dates are held in the list as text in one format,
 * so SelectedDate parses the chosen text back and returns null for the placeholder. Error text is
 * cleared by every button that raises an event and by Token_Changed.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Evvetia.Common.MVP.Views;
using Evvetia.Crypto.Interfaces;
using Evvetia.DataTransfer;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Interfaces.UploadKey;

namespace StationClient.Core.MVP.Views.UploadKey
{
    /// <summary>
    /// Страница ключей: токен и пароль к нему, дата экзамена, авторизация станции, основной и
    /// резервный ключ, ключ по паролям.
    /// </summary>
    public partial class KeyLoaderView : BaseUserControl, IKeyLoaderView
    {
        /// <summary>
        /// Used both to write dates into the list and to parse them back, always with the invariant
        /// culture, so both directions produce the same text.
        /// </summary>
        private const string DateFormat = "dd.MM.yyyy";

        /// <summary>
        /// Starts as NotConnected, so the portal buttons stay disabled until the presenter reports
        /// Connected.
        /// </summary>
        private ServerConnectionState _connectionStatus = ServerConnectionState.NotConnected;

        public KeyLoaderView()
        {
            InitializeComponent();
            // Nothing is chosen yet, so every button starts disabled.
            RefreshButtons();
        }

        public event Action OnExamSelected;

        public event Action<AutorizationType> OnAutorize;

        public event Action OnGetPassword;

        public ServerConnectionState ConnectionStatus
        {
            set
            {
                _connectionStatus = value;
                _lblConnection.Text = "Федеральный портал: " + StateText(value);
                _lblConnection.ForeColor = value == ServerConnectionState.Connected ? Color.Green : Color.Red;
                // Only Connected enables the portal buttons; any other state disables them.
                RefreshButtons();
            }
        }

        private static string StateText(ServerConnectionState state)
        {
            switch (state)
            {
                case ServerConnectionState.Connected:
                    return "соединение установлено";
                case ServerConnectionState.StartConnect:
                    return "устанавливается соединение";
                case ServerConnectionState.CertificateNotFound:
                    return "нет прав доступа к порталу";
                case ServerConnectionState.Disable:
                    return "портал выключен";
                default:
                    // Reached by every state not listed above.
                    return "нет соединения";
            }
        }

        /// <summary>
        /// The as cast gives null when nothing is selected.
        /// </summary>
        public ICspProvider SelectedContainer => _cbContainers.SelectedItem as ICspProvider;

        public string Password
        {
            get => _tbPassword.Text;
            set => _tbPassword.Text = value;
        }

        /// <summary>
        /// Null while no date is chosen; a date missing from the list leaves the choice as it is.
        /// </summary>
        public DateTime? SelectedDate
        {
            get
            {
                DateTime date;
                // The placeholder "Выберите дату" does not parse, so choosing it gives null.
                return _cbDates.SelectedItem != null &&
                       DateTime.TryParseExact(_cbDates.SelectedItem.ToString(), DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                    ? date
                    : (DateTime?)null;
            }
            set
            {
                if (value == null)
                {
                    // A null value selects the placeholder at index 0, or selects nothing if the
                    // list is empty.
                    _cbDates.SelectedIndex = _cbDates.Items.Count > 0 ? 0 : -1;
                    return;
                }
                var text = value.Value.ToString(DateFormat, CultureInfo.InvariantCulture);
                // Contains compares the formatted strings, so the date is matched by day only.
                if (_cbDates.Items.Contains(text))
                {
                    _cbDates.SelectedItem = text;
                }
            }
        }

        /// <summary>
        /// Keeps the chosen token when it is still in the list, otherwise picks the first one.
        /// </summary>
        public void BindContainers(ICspProvider[] containers)
        {
            // Read before Clear, because clearing the items also drops the selection.
            var selected = SelectedContainer;
            _cbContainers.Items.Clear();
            _cbContainers.Items.AddRange(containers.Cast<object>().ToArray());
            // Contains uses the providers' Equals, so a provider in the new array keeps the choice
            // only if it equals the old one.
            if (selected != null && containers.Contains(selected))
            {
                _cbContainers.SelectedItem = selected;
            }
            else if (containers.Length > 0)
            {
                _cbContainers.SelectedIndex = 0;
            }
            _lblNoToken.Visible = containers.Length == 0;
            RefreshButtons();
        }

        /// <summary>
        /// The password did not open the token: it is cleared and asked again.
        /// </summary>
        public void ShowPromptCode()
        {
            _tbPassword.Text = "";
            ShowError("Введите пароль к токену ещё раз");
            _tbPassword.Focus();
        }

        public void ErrorToken(string message)
        {
            ShowError(message);
        }

        /// <summary>
        /// Null or no dates leave the list as it is and only disable it (no connection); the first
        /// item is a placeholder. A date chosen before stays chosen if it is still listed.
        /// </summary>
        public void BindExamDates(DateTime[] result)
        {
            if (result == null || result.Length == 0)
            {
                _cbDates.Enabled = false;
                RefreshButtons();
                return;
            }
            var selected = SelectedDate;
            // Unhooked so that clearing the list and selecting the placeholder do not raise
            // OnExamSelected.
            _cbDates.SelectedIndexChanged -= CbDates_SelectedIndexChanged;
            _cbDates.Items.Clear();
            _cbDates.Items.Add("Выберите дату");
            _cbDates.Items.AddRange(result.Distinct().OrderBy(x => x).Select(x => (object)x.ToString(DateFormat, CultureInfo.InvariantCulture)).ToArray());
            _cbDates.SelectedIndex = 0;
            _cbDates.Enabled = true;
            // Hooked again before the earlier date is restored, so a restore that moves the
            // selection off the placeholder raises OnExamSelected.
            _cbDates.SelectedIndexChanged += CbDates_SelectedIndexChanged;
            SelectedDate = selected;
            RefreshButtons();
        }

        private void ShowError(string message)
        {
            _lblError.Text = message;
            _lblError.Visible = !string.IsNullOrEmpty(message);
        }

        /// <summary>
        /// The portal requests need a token, its password, an exam date and the portal; the key by
        /// passwords is formed without the portal.
        /// </summary>
        private void RefreshButtons()
        {
            // The password key needs only a token and a non-empty password.
            var tokenReady = SelectedContainer != null && _tbPassword.Text.Length > 0;
            // The portal buttons also need a parsed date and the Connected state.
            var portalReady = tokenReady && SelectedDate != null && _connectionStatus == ServerConnectionState.Connected;
            _btnAuthorize.Enabled = portalReady;
            _btnMainKey.Enabled = portalReady;
            _btnReserveKey.Enabled = portalReady;
            _btnPasswordKey.Enabled = tokenReady;
        }

        private void CbDates_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshButtons();
            // Choosing the placeholder only refreshes the buttons and raises no event.
            if (SelectedDate != null)
            {
                OnExamSelected?.Invoke();
            }
        }

        private void Token_Changed(object sender, EventArgs e)
        {
            // Any change to the token or password hides the previous error.
            ShowError(null);
            RefreshButtons();
        }

        private void BtnAuthorize_Click(object sender, EventArgs e)
        {
            Autorize(AutorizationType.JustAutorization);
        }

        private void BtnMainKey_Click(object sender, EventArgs e)
        {
            Autorize(AutorizationType.AuthForMainKey);
        }

        private void BtnReserveKey_Click(object sender, EventArgs e)
        {
            Autorize(AutorizationType.AuthForReserveKey);
        }

        private void Autorize(AutorizationType type)
        {
            ShowError(null);
            OnAutorize?.Invoke(type);
        }

        private void BtnPasswordKey_Click(object sender, EventArgs e)
        {
            ShowError(null);
            OnGetPassword?.Invoke();
        }

        private void BtnBack_Click(object sender, EventArgs e)
        {
            Back();
        }
    }
}
