/*
 * Shows the packages of the checked exam dates in a grid with a drawn progress bar, and turns
 * clicks and date checks into events for the presenter. The presenter feeds it through
 * BindExamDates, RefreshList, UpdateTransferFile and RefreshControlsState; the last stores
 * authorization, reserve flag and service state in fields. RefreshButtons is the one place that
 * enables Refresh, Download and Save. It reruns whenever those fields, the current row, the
 * checked dates or a package's properties change. Dates checked by code detach the ItemCheck
 * handler, so the presenter hears of each new selection once.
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
using StationClient.Core.MVP.Interfaces.UploadKey;
using StationClient.Core.Properties;
using StationClient.Core.UIManagers;
using StationClient.Core.Utils;

namespace StationClient.Core.MVP.Views.DownloadFullPackages
{
    /// <summary>
    /// Страница «Интернет-пакеты с ЭМ»: the packages of the checked exam dates with their download
    /// progress, and the buttons to download, save to a drive and refresh.
    /// </summary>
    public partial class DownloadFullPackagesView : BaseUserControl, IDownloadFullPackagesView
    {
        #region [ Fields ]

        /// <summary>
        /// The list behind the grid's binding source; RefreshList refills this same instance, so
        /// the binding made in the constructor stays in place.
        /// </summary>
        private readonly BindingList<FullPackageItem> _items = new BindingList<FullPackageItem>();

        private readonly IUIManager _uiManager;

        /// <summary>
        /// These three hold the last values given to RefreshControlsState; RefreshButtons reads
        /// them, so button state can be recomputed at any time without the presenter.
        /// </summary>
        private bool _isAuthorized;

        private bool _isReserve;

        private ServerConnectionState _fullPackageState;

        #endregion

        #region [ EventHandler ]

        public event Action<FullPackageItem> OnDownloadEm;

        public event Action<FullPackageItem> OnSavedEm;

        /// <summary>
        /// Raised with the checked dates, possibly none, after each user check and after every
        /// SelectedDate set, including the one BindExamDates makes.
        /// </summary>
        public event Action<DateTime[]> OnExamSelected;

        public event Action OnRefreshClick;

        #endregion

        #region [ Constructors ]

        public DownloadFullPackagesView(IUIManager uiManager)
        {
            _uiManager = uiManager;
            InitializeComponent();
            // Columns come from the designer only; with the default the grid would add a column
            // for every public property of FullPackageItem.
            _dgvPackages.AutoGenerateColumns = false;
            _fullPackageItemBS.DataSource = _items;
            // With an empty list and default flags, every button starts disabled.
            RefreshButtons();
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// The checked dates; setting checks exactly the given ones and raises OnExamSelected.
        /// </summary>
        public DateTime[] SelectedDate
        {
            get { return clb_Dates.CheckedItems.OfType<DateItem>().Select(x => x.Date).ToArray(); }
            set
            {
                // Detached so SetItemChecked does not queue one handler run per item; a single
                // refresh and event follow the loop.
                clb_Dates.ItemCheck -= clb_Dates_ItemCheck;
                for (var i = 0; i < clb_Dates.Items.Count; i++)
                {
                    // A null value unchecks every date; given dates that are not among the items
                    // are ignored.
                    clb_Dates.SetItemChecked(i, value != null && value.Contains(((DateItem)clb_Dates.Items[i]).Date));
                }
                clb_Dates.ItemCheck += clb_Dates_ItemCheck;
                RefreshButtons();
                // Reads back through the getter, so the event carries the dates actually checked
                // rather than the value given.
                OnExamSelected?.Invoke(SelectedDate);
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
                    _lblConnection.Text = "Сервис выдачи ЭМ: " + (value == ServerConnectionState.Connected
                        ? "соединение установлено"
                        : value == ServerConnectionState.Activating ? "устанавливаем соединение" : "нет соединения");
                    // Activating still shows the red ball; only Connected is green.
                    _lblConnection.Image = value == ServerConnectionState.Connected ? Resources.ball_green : Resources.ball_red;
                });
            }
        }

        /// <summary>
        /// Null when the list is empty or no row is current; every caller checks for this.
        /// </summary>
        private FullPackageItem SelectedItem => _fullPackageItemBS.Current as FullPackageItem;

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Replaces the list, keeping the selected package when it is still there; null empties it.
        /// </summary>
        public void RefreshList(IList<FullPackageItem> items)
        {
            this.DoInvoke(() =>
            {
                // Taken before Clear empties the binding source, so the same package can be made
                // current again after the refill.
                var number = SelectedItem?.Number;
                var sorted = (items ?? new List<FullPackageItem>()).OrderBy(x => x.ExamDate).ThenBy(x => x.Number).ToList();
                // Change events are off during the refill, so the grid gets one reset instead of
                // one per Clear and Add.
                _items.RaiseListChangedEvents = false;
                _items.Clear();
                foreach (var item in sorted)
                {
                    // Each new item is hooked so a later property change redraws its row and
                    // rechecks the buttons.
                    item.PropertyChanged += Item_PropertyChanged;
                    _items.Add(item);
                }
                _items.RaiseListChangedEvents = true;
                _items.ResetBindings();
                // An index in sorted equals the index in _items because the items were added in
                // that order. Matching uses Number only, so when two items share a number the
                // first of them becomes current. Example: if number 42 lands at index 3, position
                // 3 is selected.
                var index = sorted.FindIndex(x => x.Number == number);
                if (index >= 0)
                {
                    _fullPackageItemBS.Position = index;
                }
                RefreshButtons();
            });
        }

        /// <summary>
        /// Progress of one package from the download queue; a package not in the list (another
        /// date) is ignored.
        /// </summary>
        public void UpdateTransferFile(FullPackageDto fullPackageDto, Enviroment enviroment, long? lastUploadChunk = null)
        {
            this.DoInvoke(() =>
            {
                // Both Number and FullPackageType must match.
                var item = _items.FirstOrDefault(x => x.Number == fullPackageDto.Number && x.FullPackageType == fullPackageDto.FullPackageType);
                item?.Update(fullPackageDto, lastUploadChunk);
            });
        }

        /// <summary>
        /// The dates in order; the dates from today on are checked, otherwise the latest one, and
        /// the check raises OnExamSelected.
        /// </summary>
        public void BindExamDates(DateTime[] result)
        {
            clb_Dates.ItemCheck -= clb_Dates_ItemCheck;
            clb_Dates.Items.Clear();
            // Times are dropped and duplicates removed, so 10.06 09:00 and 10.06 14:00 become one
            // item; a null result gives an empty, disabled list.
            var dates = (result ?? new DateTime[0]).Select(x => x.Date).Distinct().OrderBy(x => x).ToArray();
            clb_Dates.Items.AddRange(dates.Select(x => (object)new DateItem(x)).ToArray());
            clb_Dates.Enabled = dates.Length > 0;
            clb_Dates.ItemCheck += clb_Dates_ItemCheck;
            var nowDate = DateTime.Now.Date;
            // Example with 10.06, 14.06 and 20.06: on 15.06 only 20.06 is checked; on 21.06 no
            // date is ahead, so Skip(2) keeps the latest, 20.06. With no dates Skip gets -1, skips
            // nothing, and an empty array is set.
            SelectedDate = dates.Any(x => x >= nowDate) ? dates.Where(x => x >= nowDate).ToArray() : dates.Skip(dates.Length - 1).ToArray();
        }

        public void RefreshControlsState(bool isAuthorizide, bool isReserve, ServerConnectionState fullPackageState)
        {
            this.DoInvoke(() =>
            {
                // Stored first because the RefreshButtons call at the end reads these fields.
                _isAuthorized = isAuthorizide;
                _isReserve = isReserve;
                _fullPackageState = fullPackageState;
                // Only the first failing condition is shown: authorization, connection, reserve.
                if (!isAuthorizide)
                {
                    ShowState(_uiManager.DownloadFullPackagesViewNotAuthorizedMsg, true);
                }
                else if (fullPackageState != ServerConnectionState.Connected)
                {
                    ShowState("Для получения интернет-пакетов с ЭМ необходимо наличие подключения к сервису выдачи ЭМ. Проверьте доступ в сеть «Интернет» и адрес сервиса в настройках станции.", true);
                }
                else if (isReserve)
                {
                    ShowState("Получение интернет-пакетов с ЭМ на резервной станции авторизации не предусмотрено, используйте основную станцию авторизации или снимите признак резерва на текущей станции.", true);
                }
                else
                {
                    ShowState("Отметьте даты экзаменов. Интернет-пакеты с ЭМ загружаются и проверяются автоматически; загруженный пакет сохраните на флеш-накопитель.", false);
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
        /// Packages come from the service only for an authorized main station; a package the
        /// queue does not take by itself (cancelled or failed) is asked for with Download. Saving
        /// needs only the whole file on this computer.
        /// </summary>
        private void RefreshButtons()
        {
            var item = SelectedItem;
            // Online needs all three: authorized, not reserve, Connected. Any one failing disables
            // Refresh and Download but leaves Save alone.
            var online = _isAuthorized && !_isReserve && _fullPackageState == ServerConnectionState.Connected;
            _btnRefresh.Enabled = online && clb_Dates.CheckedItems.Count > 0;
            // Example: a LoadCancel package can be asked for again; a package in a status outside
            // CanAsk cannot.
            _btnDownload.Enabled = online && item != null && CanAsk(item.FullPackage.Status);
            // Needs both the full percent and a package that is downloaded or Saved; a package at
            // 100 % that is neither keeps Save off.
            _btnSave.Enabled = item != null && item.UploadedProcent >= 100
                               && (item.FullPackage.Downloaded || item.FullPackage.Status == FullPackageStatuses.Saved);
        }

        private static bool CanAsk(FullPackageStatuses status)
        {
            // The statuses from which a package is asked for again by hand: cancelled, not
            // received, bad checksum, error.
            return status == FullPackageStatuses.LoadCancel || status == FullPackageStatuses.FailedGet ||
                   status == FullPackageStatuses.BadChecksum || status == FullPackageStatuses.Error;
        }

        #endregion

        #region [ EventHandling ]

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // IndexOf gives -1 for an item from an earlier RefreshList that still raises events;
            // its row is then left alone, but the buttons are still recomputed.
            var index = _items.IndexOf((FullPackageItem)sender);
            if (index >= 0)
            {
                _items.ResetItem(index);
            }
            RefreshButtons();
        }

        private void clb_Dates_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck comes before the check changes, so the handler runs once it has.
            BeginInvoke((Action)(() =>
            {
                RefreshButtons();
                OnExamSelected?.Invoke(SelectedDate);
            }));
        }

        private void _fullPackageItemBS_CurrentChanged(object sender, EventArgs e)
        {
            // A new current row changes what Download and Save act on.
            RefreshButtons();
        }

        private void _dgvPackages_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == typeColumn.Index && e.Value is FullPackageType type)
            {
                // Any type other than Pdf reads as an internet package.
                e.Value = type == FullPackageType.Pdf ? "Резервные ЭМ (PDF)" : "Интернет-пакет";
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// Draws the downloaded share as a bar under the percent text.
        /// </summary>
        private void _dgvPackages_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // The header row has index -1; other columns keep the default painting.
            if (e.RowIndex < 0 || e.ColumnIndex != uploadedProcentColumn.Index)
                return;
            e.PaintBackground(e.CellBounds, true);
            if (e.Value is decimal procent)
            {
                // Example: a 107 by 29 cell gives a 100 by 20 bar; 42.7 % fills 42 pixels and the
                // text reads 42 %.
                var bounds = new Rectangle(e.CellBounds.X + 3, e.CellBounds.Y + 4, e.CellBounds.Width - 7, e.CellBounds.Height - 9);
                // Clamped to 0–100, so the fill never goes past the frame or turns negative.
                var width = (int)(bounds.Width * Math.Min(100m, Math.Max(0m, procent)) / 100m);
                e.Graphics.FillRectangle(Brushes.LightGreen, bounds.X, bounds.Y, width, bounds.Height);
                e.Graphics.DrawRectangle(Pens.Gray, bounds);
                TextRenderer.DrawText(e.Graphics, $"{Math.Floor(procent):0} %", e.CellStyle.Font, bounds, Color.Black,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            // Set even when the value is not a decimal, so such a cell shows only its background.
            e.Handled = true;
        }

        private void _btnDownload_Click(object sender, EventArgs e)
        {
            var item = SelectedItem;
            // The null check still holds if the handler runs while no row is current.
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

        private class DateItem
        {
            public DateItem(DateTime date)
            {
                Date = date;
            }

            public DateTime Date { get; }

            /// <summary>
            /// The CheckedListBox shows this text, so each date appears as day.month.year with no
            /// time.
            /// </summary>
            public override string ToString()
            {
                return Date.ToString("dd.MM.yyyy");
            }
        }
    }
}
