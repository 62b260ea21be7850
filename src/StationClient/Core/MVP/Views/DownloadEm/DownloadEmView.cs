/*
 * Shows the package requests of one exam date in a read-only grid and turns button clicks into
 * events for the subscriber. The subscriber pushes data back through BindExamDates, RefreshList,
 * UpdateTransferFile and RefreshControlsState. The grid is bound through _emFileItemBS to _items,
 * so rows change only when that list is replaced or one of its items is updated. RefreshButtons
 * runs after every change and reads the shared state (connection, authorization and reserve flags,
 * the selected date and the current row) to decide which buttons are enabled. Dates must be bound
 * before one can be selected, and selecting a date raises OnExamSelected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;
using Evvetia.Common.MVP.Views;
using Evvetia.DataTransfer;
using Evvetia.Entities.Packages;
using StationClient.Core.MVP.Interfaces.UploadKey;
using StationClient.Core.Properties;
using StationClient.Core.Utils;

namespace StationClient.Core.MVP.Views.DownloadEm
{
    /// <summary>
    /// Страница «Получение ЭМ»: package requests of the selected exam date with their download
    /// progress, and the buttons to create a request, download, save to a drive and refresh.
    /// </summary>
    public partial class DownloadEmView : BaseUserControl, IDownloadEmView
    {
        #region [ Fields ]

        /// <summary>
        /// The list the grid shows. It is filled only through RefreshList and kept sorted by
        /// Number.
        /// </summary>
        private readonly BindingList<EmFileItem> _items = new BindingList<EmFileItem>();

        /// <summary>
        /// Stays null until a date is chosen, and is reset to null when new dates are bound; the
        /// Create and Refresh buttons depend on it.
        /// </summary>
        private DateTime? _selectedDate;

        /// <summary>
        /// The three flags start false, so every button stays disabled until RefreshControlsState
        /// has run.
        /// </summary>
        private bool _isAuthorized;

        private bool _isConnected;

        private bool _isReserve;

        #endregion

        #region [ EventHandler ]

        /// <summary>
        /// OnDownloadEm and OnSavedEm carry the selected row and are raised only when a row is
        /// current.
        /// </summary>
        public event Action<EmFileItem> OnDownloadEm;

        public event Action<EmFileItem> OnSavedEm;

        public event Action OnCreateInvoice;

        public event Action OnExamSelected;

        public event Action OnRefreshClick;

        #endregion

        #region [ Constructors ]

        public DownloadEmView()
        {
            InitializeComponent();
            // Without this the grid would add a column for every EmFileItem property next to the
            // designer columns.
            _dgvInvoices.AutoGenerateColumns = false;
            // This replaces the designer's type-only data source with the live list, so rows
            // appear as _items is filled.
            _emFileItemBS.DataSource = _items;
            RefreshButtons();
        }

        #endregion

        #region [ Properties ]

        public DateTime? SelectedDate
        {
            get { return _selectedDate; }
            set
            {
                _selectedDate = value;
                // Choosing the item raises OnExamSelected through the combo when the date changes.
                cb_Dates.SelectedItem = value == null ? null : cb_Dates.Items.OfType<DateItem>().FirstOrDefault(x => x.Date == value.Value);
                RefreshButtons();
            }
        }

        public ServerConnectionState ConnectionStatus
        {
            set
            {
                this.DoInvoke(() =>
                {
                    // Connected has several names, so the text is chosen here rather than read
                    // from the enum's descriptions.
                    _lblConnection.Text = "Федеральный портал: " + (value == ServerConnectionState.Connected
                        ? "соединение установлено"
                        : value == ServerConnectionState.Activating ? "устанавливаем соединение" : "нет соединения");
                    // Only Connected shows the green ball; Activating has its own text but keeps
                    // the red ball.
                    _lblConnection.Image = value == ServerConnectionState.Connected ? Resources.ball_green : Resources.ball_red;
                });
            }
        }

        /// <summary>
        /// Null when the list is empty, so every caller checks for null.
        /// </summary>
        private EmFileItem SelectedItem => _emFileItemBS.Current as EmFileItem;

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Replaces the list, keeping the selected request when it is still there.
        /// </summary>
        public void RefreshList(List<EmFileItem> items)
        {
            this.DoInvoke(() =>
            {
                // The number is read before Clear, because clearing the list moves the current
                // row.
                var number = SelectedItem?.Number;
                // Events are suspended so the grid redraws once at ResetBindings instead of once
                // per added row.
                _items.RaiseListChangedEvents = false;
                _items.Clear();
                foreach (var item in items.OrderBy(x => x.Number))
                {
                    _items.Add(item);
                }
                _items.RaiseListChangedEvents = true;
                _items.ResetBindings();
                // The same ordering as the fill loop, so the index matches the row's position in
                // _items. If the old number is gone, the position is left wherever the binding
                // source put it. A null items list throws here.
                var index = items.OrderBy(x => x.Number).ToList().FindIndex(x => x.Number == number);
                if (index >= 0)
                {
                    _emFileItemBS.Position = index;
                }
                RefreshButtons();
            });
        }

        /// <summary>
        /// Progress of one request from the download queue; a request not in the list (another
        /// date) is ignored.
        /// </summary>
        public void UpdateTransferFile(InvoiceDto invoiceDto, Enviroment enviroment, long? lastUploadChunk = null)
        {
            this.DoInvoke(() =>
            {
                var item = _items.FirstOrDefault(x => x.Number == invoiceDto.Number);
                if (item != null)
                {
                    // The row updates itself, and the buttons are re-evaluated because a new
                    // status can enable Download or Save.
                    item.Update(invoiceDto, lastUploadChunk);
                    RefreshButtons();
                }
            });
        }

        /// <summary>
        /// The dates in order; the selection goes to today or the nearest later date, otherwise to
        /// the latest one, and that choice raises OnExamSelected.
        /// </summary>
        public void BindExamDates(DateTime[] result)
        {
            // The handler is detached so that clearing and refilling the combo does not raise
            // OnExamSelected with a stale date.
            cb_Dates.SelectedIndexChanged -= cb_Dates_SelectedIndexChanged;
            cb_Dates.Items.Clear();
            _selectedDate = null;
            // Times are dropped and duplicates removed. For example, 10.06 14:00, 10.06 and 03.06
            // become [03.06, 10.06]. If today is 05.06, 10.06 is selected; if today is 12.06,
            // nothing is later, so the last date, 10.06, is selected.
            var dates = (result ?? new DateTime[0]).Select(x => x.Date).Distinct().OrderBy(x => x).ToArray();
            cb_Dates.Items.AddRange(dates.Select(x => (object)new DateItem(x)).ToArray());
            cb_Dates.Enabled = dates.Length > 0;
            // The handler is attached again before the selection below, so that selection does
            // raise OnExamSelected. With no dates, no event is raised and the combo stays
            // disabled.
            cb_Dates.SelectedIndexChanged += cb_Dates_SelectedIndexChanged;
            if (dates.Length > 0)
            {
                var nowDate = DateTime.Now.Date;
                SelectedDate = dates.Any(x => x >= nowDate) ? dates.First(x => x >= nowDate) : dates.Last();
            }
            RefreshButtons();
        }

        public void RefreshControlsState(bool isAuthorizide, bool isConnected, bool isReserve)
        {
            this.DoInvoke(() =>
            {
                // The flags are stored before the message and buttons are refreshed, because
                // RefreshButtons reads them.
                _isAuthorized = isAuthorizide;
                _isConnected = isConnected;
                _isReserve = isReserve;
                // Only the first failing condition is shown: connection, authorization, reserve.
                if (!isConnected)
                {
                    ShowState("Для получения пакетов с ЭМ необходимо наличие подключения к федеральному порталу. Проверьте доступ в сеть «Интернет», при необходимости используйте резервный канал связи.", true);
                }
                else if (!isAuthorizide)
                {
                    ShowState("Для получения пакетов с ЭМ необходимо подтвердить сведения о ППЭ авторизацией на федеральном портале с использованием токена члена ГЭК.", true);
                }
                else if (isReserve)
                {
                    // On a reserve station RefreshButtons disables only Create, so Download and
                    // Save still follow the connection and the row status.
                    ShowState("Создание заявок на пакеты с ЭМ на резервной станции авторизации не предусмотрено, используйте основную станцию авторизации или снимите признак резерва на текущей станции. Получение пакетов по заявкам доступно.", true);
                }
                else
                {
                    ShowState("Создайте заявку на пакеты с ЭМ на выбранную дату экзамена. Пакеты по заявке загружаются и проверяются автоматически; резервные пакеты члена ГЭК после загрузки сохраните на флеш-накопитель.", false);
                }
                RefreshButtons();
            });
        }

        public override void SetIcon()
        {
        }

        private void ShowState(string text, bool error)
        {
            _lblState.Text = text;
            _lblState.ForeColor = error ? Color.Red : SystemColors.ControlText;
            pbInfo.Image = error ? Resources.errorInfo : Resources.info;
        }

        /// <summary>
        /// Requests are created and loaded only with the portal connected and the station
        /// authorized; a reserve station does not create them. Only a downloaded reserve pack of
        /// the commission member has a folder on the drive, so only such a request is saved.
        /// </summary>
        private void RefreshButtons()
        {
            var item = SelectedItem;
            var online = _isAuthorized && _isConnected;
            // Refresh does not check the reserve flag, only Create does.
            _btnCreate.Enabled = online && !_isReserve && _selectedDate != null;
            _btnRefresh.Enabled = online && _selectedDate != null;
            _btnDownload.Enabled = online && item != null && CanDownload(item.Invoice.Status);
            // Save does not need a connection or authorization, so a pack that is already
            // downloaded can be written to the drive offline.
            _btnSave.Enabled = item != null && item.Invoice.PackageType != PackageType.Package5
                               && (item.Invoice.Status == InvoiceInfoStatuses.Approve || item.Invoice.Status == InvoiceInfoStatuses.StationCommissionCreated);
        }

        /// <summary>
        /// Only these statuses count as not yet fully downloaded. Approve or any other status
        /// leaves Download disabled.
        /// </summary>
        private static bool CanDownload(InvoiceInfoStatuses status)
        {
            return status == InvoiceInfoStatuses.New || status == InvoiceInfoStatuses.InProcessing ||
                   status == InvoiceInfoStatuses.CommutationProcessed || status == InvoiceInfoStatuses.Header ||
                   status == InvoiceInfoStatuses.Part;
        }

        #endregion

        #region [ EventHandling ]

        private void cb_Dates_SelectedIndexChanged(object sender, EventArgs e)
        {
            var item = cb_Dates.SelectedItem as DateItem;
            // A cleared selection returns here without an event and keeps the previous date.
            if (item == null)
                return;
            // The field is set directly instead of through SelectedDate, so the combo selection is
            // not set again from inside its own event.
            _selectedDate = item.Date;
            RefreshButtons();
            OnExamSelected?.Invoke();
        }

        /// <summary>
        /// A change of the current row, including one caused by RefreshList, re-evaluates Download
        /// and Save.
        /// </summary>
        private void _emFileItemBS_CurrentChanged(object sender, EventArgs e)
        {
            RefreshButtons();
        }

        private void _btnCreate_Click(object sender, EventArgs e)
        {
            OnCreateInvoice?.Invoke();
        }

        private void _btnDownload_Click(object sender, EventArgs e)
        {
            var item = SelectedItem;
            if (item != null)
                OnDownloadEm?.Invoke(item);
        }

        private void _btnSave_Click(object sender, EventArgs e)
        {
            var item = SelectedItem;
            if (item != null)
                OnSavedEm?.Invoke(item);
        }

        private void _btnRefresh_Click(object sender, EventArgs e)
        {
            OnRefreshClick?.Invoke();
        }

        private void _btnBack_Click(object sender, EventArgs e)
        {
            Back();
        }

        #endregion

        /// <summary>
        /// The combo item type. ToString supplies the shown text, and Date is matched against
        /// SelectedDate, so only dates without a time part are found.
        /// </summary>
        private class DateItem
        {
            public DateItem(DateTime date)
            {
                Date = date;
            }

            public DateTime Date { get; }

            public override string ToString()
            {
                return Date.ToString("dd.MM.yyyy");
            }
        }
    }
}
