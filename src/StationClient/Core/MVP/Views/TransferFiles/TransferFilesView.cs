/*
 * Shows the files of one exam date in a grid and turns user actions into events for a presenter,
 * which answers by calling the public methods back. BindExamDates fills the date list and picks a
 * date, RefreshList replaces the rows, and UpdateTransferFile patches single rows as progress
 * arrives. RefreshControlsState stores the authorization and connection flags, and RefreshButtons
 * combines them with the grid selection to enable the buttons. Every path that changes the flags,
 * rows or selection ends in RefreshButtons. Clicks send the selected headers, or all headers when
 * playing everything, and do nothing when there are none.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Evvetia.Common.Extensions;
using Evvetia.Common.MVP.Views;
using RegionService.Infrastructure.Dto;
using StationClient.Core.MVP.Interfaces.TransferFiles;
using StationClient.Core.Properties;
using StationClient.Core.Utils;
using UICommon;

namespace StationClient.Core.MVP.Views.TransferFiles
{
    /// <summary>
    /// Страница файлов, переданных из РЦОИ на станцию.
    /// </summary>
    public partial class TransferFilesView : BaseUserControl, ITransferFilesView
    {
        #region [ Fields ]

        /// <summary>
        /// Null while no dates are bound or the placeholder is chosen; UpdateTransferFile then adds
        /// no new rows.
        /// </summary>
        private DateTime? _selectedDate;

        /// <summary>
        /// Cached by RefreshControlsState because RefreshButtons also runs on selection changes,
        /// where no flags are passed in.
        /// </summary>
        private bool _isAuthorized;

        /// <summary>
        /// Together with _isAuthorized this gates the file buttons; the refresh button needs only
        /// authorization.
        /// </summary>
        private bool _isConnected;

        #endregion

        #region [ EventHandler ]

        /// <summary>
        /// Each event starts with an empty handler, so raising it with no subscriber does nothing
        /// and needs no null check.
        /// </summary>
        public event Action OnDateSelected = () => { };

        public event Action OnRefresh = () => { };

        /// <summary>
        /// The first argument is the headers to start and the second is every header in the table;
        /// for example, playing two selected rows out of five passes 2 and 5 items.
        /// </summary>
        public event Action<IEnumerable<HeaderTransferFileDto>, IEnumerable<HeaderTransferFileDto>> OnPlay = (a, b) => { };

        public event Action<IEnumerable<HeaderTransferFileDto>> OnPause = (a) => { };

        public event Action<IEnumerable<HeaderTransferFileDto>> OnSave = (a) => { };

        public event Action<IEnumerable<HeaderTransferFileDto>> OnSaveInternetPackage = (a) => { };

        public event Action<IEnumerable<HeaderTransferFileDto>> OnDelete = (a) => { };

        #endregion

        #region [ Constructors ]

        public TransferFilesView()
        {
            InitializeComponent();
            // Both flags are still false here, so every button starts disabled until
            // RefreshControlsState runs.
            RefreshButtons();
        }

        #endregion

        #region [ Properties ]

        public DateTime? SelectedDate => _selectedDate;

        /// <summary>
        /// Before the first RefreshList the source holds only the item type, so an empty list is
        /// returned.
        /// </summary>
        private BindingListView<HeaderTransferFileItem> DataSource =>
            _headerTransferFileItemBS.DataSource as BindingListView<HeaderTransferFileItem> ?? new BindingListView<HeaderTransferFileItem>();

        /// <summary>
        /// Rows whose bound item is not a HeaderTransferFileItem are skipped, so the array can be
        /// shorter than the selected row count.
        /// </summary>
        private HeaderTransferFileDto[] SelectedHeaders =>
            _dgvFiles.SelectedRows.Cast<DataGridViewRow>()
                .Select(x => x.DataBoundItem).OfType<HeaderTransferFileItem>()
                .Select(x => x.Header).ToArray();

        /// <summary>
        /// Follows the current source order and is empty before the first RefreshList.
        /// </summary>
        private HeaderTransferFileDto[] AllHeaders => DataSource.Select(x => x.Header).ToArray();

        #endregion

        #region [ Public Methods ]

        /// <summary>
        /// Connection is checked before authorization, so a station lacking both sees only the
        /// connection message.
        /// </summary>
        public void RefreshControlsState(bool isAuthorizide, bool isConnected, bool isReserve)
        {
            this.DoInvoke(() =>
            {
                _isAuthorized = isAuthorizide;
                _isConnected = isConnected;
                // A reserve station receives files from РЦОИ as the main one does, so isReserve
                // changes nothing here.
                if (!isConnected)
                {
                    _lblState.Text =
                        "Для получения файлов из РЦОИ необходимо наличие подключения к серверу РЦОИ. Проверьте доступ в сеть «Интернет», при необходимости используйте резервный канал связи.";
                    _lblState.ForeColor = Color.Red;
                    pbInfo.Image = Resources.errorInfo;
                }
                else if (!isAuthorizide)
                {
                    _lblState.Text =
                        "Для получения файлов из РЦОИ необходимо подтвердить сведения о ППЭ, выполнив авторизацию в разделе \"Авторизация и ключ\".";
                    _lblState.ForeColor = Color.Red;
                    pbInfo.Image = Resources.errorInfo;
                }
                else
                {
                    _lblState.Text =
                        "Файлы, переданные из РЦОИ, скачиваются на станцию автоматически. Выберите файлы и сохраните их в папку или на накопитель.";
                    _lblState.ForeColor = SystemColors.ControlText;
                    pbInfo.Image = Resources.info;
                }
                // Runs after the flags are stored, so the buttons use the new values.
                RefreshButtons();
            });
        }

        /// <summary>
        /// Only rows already in the table are updated, except that a file of the selected date
        /// missing from it gets a new row.
        /// </summary>
        public void UpdateTransferFile(HeaderTransferFileDto header, Enviroment enviroment, long? lastUploadChunk = null)
        {
            this.DoInvoke(() =>
            {
                // Before the first RefreshList this is a fresh list that is not yet bound to the
                // grid.
                var list = DataSource;
                // Rows are matched by TransferKey, and only the first match is updated.
                var item = list.FirstOrDefault(x => x.TransferKey == header.TransferKey);
                if (item != null)
                {
                    item.Update(header, lastUploadChunk);
                }
                else if (_selectedDate.HasValue && header.CreateDate.Date == _selectedDate.Value.Date)
                {
                    // Reached only for a header of the chosen date; a header of another date, or
                    // any header while no date is chosen, is dropped.
                    list.Add(new HeaderTransferFileItem(header, this, enviroment, lastUploadChunk));
                    // Assigning the list back binds it when DataSource returned a fresh one, so
                    // the new row appears in the grid.
                    _headerTransferFileItemBS.DataSource = list;
                }
                RefreshButtons();
            });
        }

        /// <summary>
        /// Chooses a date without raising OnDateSelected: the presenter fills the table itself
        /// after binding.
        /// </summary>
        public void BindExamDates(DateTime[] result)
        {
            this.DoInvoke(() =>
            {
                // Unhooked while the items change, so clearing and re-selecting do not raise
                // OnDateSelected.
                cb_Dates.SelectedIndexChanged -= cb_Dates_SelectedIndexChanged;
                cb_Dates.Items.Clear();
                // With no dates, the combo box stays empty and disabled and no date is chosen.
                if (result == null || !result.Any())
                {
                    cb_Dates.Enabled = false;
                    _selectedDate = null;
                    return;
                }

                // Index 0 holds a placeholder that is not a date.
                cb_Dates.Items.Add("Выберите дату");
                // Times are dropped and duplicates merged, so two entries on the same day show
                // once; the items are dd.MM.yyyy strings that the selection below and the change
                // handler rely on.
                cb_Dates.Items.AddRange(result.Select(x => x.Date).Distinct().OrderBy(x => x)
                    .Select(x => (object)x.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture)).ToArray());
                cb_Dates.Enabled = true;

                // A refresh keeps the chosen date while it is still listed. Otherwise the default
                // is the earliest date from today on, or else the latest past date.
                var nowDate = DateTime.Now.Date;
                // Example: with dates 10.06, 14.06 and 20.06 and today 12.06, the result is 14.06;
                // with today 25.06 none lies ahead, so the latest date, 20.06, is taken.
                _selectedDate = _selectedDate.HasValue && result.Any(x => x.Date == _selectedDate.Value.Date)
                    ? _selectedDate.Value.Date
                    : result.Where(x => x.Date >= nowDate).Select(x => x.Date).OrderBy(x => x).Cast<DateTime?>().FirstOrDefault()
                      ?? result.Max().Date;
                // The string equals one of the items added above, so the combo box selects that
                // entry.
                cb_Dates.SelectedItem = _selectedDate.Value.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                cb_Dates.SelectedIndexChanged += cb_Dates_SelectedIndexChanged;
            });
        }

        /// <summary>
        /// Null clears the table.
        /// </summary>
        public void RefreshList(IEnumerable<HeaderTransferFileItem> items)
        {
            this.DoInvoke(() =>
            {
                // Null becomes an empty list, so the grid is cleared instead of failing.
                var list = new BindingListView<HeaderTransferFileItem>((items ?? Enumerable.Empty<HeaderTransferFileItem>()).ToList());
                // Replacing the source resets the selection, so the rows picked before a refresh
                // are picked again by key.
                var selected = SelectedHeaders.Select(x => x.TransferKey).ToArray();
                _headerTransferFileItemBS.DataSource = list;
                _dgvFiles.ClearSelection();
                // Matching by TransferKey reselects a file even though its row now holds a new
                // item object.
                foreach (DataGridViewRow row in _dgvFiles.Rows)
                {
                    if (row.DataBoundItem is HeaderTransferFileItem item && selected.Contains(item.TransferKey))
                        row.Selected = true;
                }
                RefreshButtons();
            });
        }

        /// <summary>
        /// Internet packages are carried from a secured network on a drive, so the button is
        /// offered there only.
        /// </summary>
        public void SetNetworkType(bool isSecuredNetwork)
        {
            this.DoInvoke(() => { _btnSaveInternetPackage.Visible = isSecuredNetwork; });
        }

        public override void SetIcon()
        {
        }

        #endregion

        #region [ EventHandling ]

        private void RefreshButtons()
        {
            // Play, pause, save and delete need both authorization and connection; refresh needs
            // only authorization.
            var canChange = _isAuthorized && _isConnected;
            var hasSelected = _dgvFiles.SelectedRows.Count > 0;
            _btnPlay.Enabled = canChange && hasSelected;
            // Play all needs at least one row in the table, not a selection.
            _btnPlayAll.Enabled = canChange && DataSource.Count > 0;
            _btnPause.Enabled = canChange && hasSelected;
            _btnSave.Enabled = canChange && hasSelected;
            _btnSaveInternetPackage.Enabled = canChange && hasSelected;
            _btnDelete.Enabled = canChange && hasSelected;
            _btnRefresh.Enabled = _isAuthorized;
        }

        /// <summary>
        /// Parsing uses the same format and culture that BindExamDates used to write the items.
        /// </summary>
        private void cb_Dates_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The placeholder is no date: the table is cleared through the presenter.
            _selectedDate = DateTime.TryParseExact(cb_Dates.SelectedItem as string, "dd.MM.yyyy",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                ? date
                : (DateTime?)null;
            // Raised after _selectedDate is set, so handlers read the new SelectedDate.
            OnDateSelected();
        }

        private void _dgvFiles_SelectionChanged(object sender, EventArgs e)
        {
            RefreshButtons();
        }

        private void _btnPlay_Click(object sender, EventArgs e)
        {
            // An empty selection raises nothing.
            if (SelectedHeaders.Any())
                OnPlay(SelectedHeaders, AllHeaders);
        }

        private void _btnPlayAll_Click(object sender, EventArgs e)
        {
            // The full table goes into both arguments.
            if (AllHeaders.Any())
                OnPlay(AllHeaders, AllHeaders);
        }

        private void _btnPause_Click(object sender, EventArgs e)
        {
            if (SelectedHeaders.Any())
                OnPause(SelectedHeaders);
        }

        private void _btnSave_Click(object sender, EventArgs e)
        {
            if (SelectedHeaders.Any())
                OnSave(SelectedHeaders);
        }

        private void _btnSaveInternetPackage_Click(object sender, EventArgs e)
        {
            if (SelectedHeaders.Any())
                OnSaveInternetPackage(SelectedHeaders);
        }

        private void _btnDelete_Click(object sender, EventArgs e)
        {
            if (SelectedHeaders.Any())
                OnDelete(SelectedHeaders);
        }

        private void _btnRefresh_Click(object sender, EventArgs e)
        {
            // Raised regardless of selection or connection.
            OnRefresh();
        }

        private void _btnBack_Click(object sender, EventArgs e)
        {
            Back();
        }

        #endregion
    }
}
