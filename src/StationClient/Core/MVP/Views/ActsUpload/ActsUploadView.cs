/*
 * The control lets an operator choose an exam date, tick the statuses offered for it, send them
 * with a name, cancel the last one, upload acts and delete uploaded files. Every action leaves
 * through an event, and results come back through the Bind and Show methods. Those methods and a
 * date change all rebuild the status list from the shared fields _statuses, _uploadData and
 * _packageConfirmed. What is enabled is worked out again in RefreshButtons from the flags set by
 * RefreshControlsState and from the selected date.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common.Extensions;
using Evvetia.Common.MVP;
using Evvetia.Common.MVP.Views;
using StationClient.Core.MVP.Interfaces.DocumentUploads;
using StationClient.Core.Properties;
using StationClient.Core.UIManagers;

namespace StationClient.Core.MVP.Views.ActsUpload
{
    /// <summary>
    /// Передача статусов, актов и журналов: the exam date, the statuses the portal offers for it,
    /// the acts upload and the two histories.
    /// </summary>
    public partial class ActsUploadView : BaseUserControl, IActsUploadView
    {
        /// <summary>
        /// The status that reports the packages for the federal centre; it is offered only after
        /// РЦОИ confirmed that all packages were received.
        /// </summary>
        private const int PackageStatusId = 64;

        /// <summary>
        /// Supplies the not-authorized message; it is read null-conditionally, so a null manager
        /// leaves that info label without text.
        /// </summary>
        private readonly IUIManager _uiManager;

        /// <summary>
        /// Null until a date that parses is chosen; while it is null, sending, cancelling and
        /// uploading are all disabled, and ResetFilter sets it back to null.
        /// </summary>
        private DateTime? _selectedDate;
        /// <summary>
        /// Starts empty rather than null, so the filter in BindStatusList and the lookup in
        /// BindUploadedData need no null check.
        /// </summary>
        private ExamStatusEntities[] _statuses = new ExamStatusEntities[0];
        /// <summary>
        /// Null means no upload data for the current date; BindStatusList then offers no statuses
        /// and the cancel button stays off.
        /// </summary>
        private UploadDataEntities _uploadData;
        /// <summary>
        /// Unknown, and so false, until the presenter tells it for the date.
        /// </summary>
        private bool _packageConfirmed;
        /// <summary>
        /// These three flags are set only by RefreshControlsState; they gate RefreshButtons and the
        /// delete option built in BindUploadedHistory.
        /// </summary>
        private bool _isAuthorized;
        private bool _isConnected;
        private bool _isReserve;

        public event Action OnExamSelected;

        public event Action<string> Log;

        /// <summary>
        /// Carries the date, the ids of the ticked statuses and the trimmed name text.
        /// </summary>
        public event Action<DateTime, IEnumerable<int>, string> OnSendInfo;

        public event Action<DateTime> OnCancelLastStatus;

        public event Action OnActUpload;

        public event Action<int> OnDeleteFile;

        public ActsUploadView(IUIManager uiManager)
        {
            _uiManager = uiManager;
            InitializeComponent();
            // Columns come from the designer; without this the grid would add a column for every
            // public property of UploadHistoryItem.
            _dgvUploaded.AutoGenerateColumns = false;
            // Items stay ExamStatusEntities objects and only their Status text is shown, so
            // CheckedStatuses can cast them back.
            _clbStatuses.DisplayMember = nameof(ExamStatusEntities.Status);
            // All flags are still false here, so every action starts disabled.
            RefreshButtons();
        }

        public DateTime? SelectedDate => _selectedDate;

        public void ClearForm()
        {
            // Everything tied to the date is dropped, but _selectedDate and _statuses are kept.
            this.DoInvoke(() =>
            {
                _uploadData = null;
                _packageConfirmed = false;
                _lblError.Text = "";
                _lblNeedConfirmation.Visible = false;
                BindStatusList();
                BindUploadedData(null);
                BindStatusHistory(null);
                BindUploadedHistory(null);
            });
        }

        public void BindExamDates(DateTime[] result)
        {
            // As on the blank upload page: index 0 is a placeholder, the default date is the
            // earliest one from today on, otherwise the latest past one.
            if (result == null || !result.Any())
            {
                // With no dates the combo is only disabled; its old items and the selected date
                // stay as they were.
                cb_Dates.Enabled = false;
                return;
            }
            // The handler is detached so replacing the data source raises no date selection, and
            // it is attached again before the default is chosen, so that choice does raise
            // OnExamSelected.
            cb_Dates.SelectedIndexChanged -= SelectedIndex;
            var dates = new List<string> { "Выберите дату" };
            // The text format here is the same one SelectedIndex parses back.
            dates.AddRange(result.OrderBy(x => x).Select(x => x.ToString("dd.MM.yyyy")));
            cb_Dates.Enabled = true;
            cb_Dates.DataSource = dates.ToArray();
            cb_Dates.SelectedIndexChanged += SelectedIndex;

            // If the dates are the 10th, 15th and 20th and today is the 16th, next holds only the
            // 20th and it is chosen; once today is past the 20th, next is empty and Max still
            // gives the 20th.
            var next = result.Where(x => x >= DateTime.Now.Date).OrderBy(x => x).ToArray();
            var date = next.Length > 0 ? next.First() : result.Max();
            // A different item than the placeholder is selected, so SelectedIndexChanged fires and
            // the date is taken as selected.
            cb_Dates.SelectedItem = date.ToString("dd.MM.yyyy", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Null clears the list, so no stale status can be sent.
        /// </summary>
        public void BindExamStatuses(ExamStatusEntities[] result)
        {
            _statuses = result ?? new ExamStatusEntities[0];
            BindStatusList();
        }

        /// <summary>
        /// The statuses offered are the available ones less the disabled ones; without upload data
        /// for the date none is offered.
        /// </summary>
        public void BindUploadedData(UploadDataEntities result)
        {
            _uploadData = result;
            // The last status id is looked up among the loaded statuses for its name; if none
            // matches, the label falls back to LastStatuses.ToString().
            var last = result?.LastStatuses == null ? null : _statuses.FirstOrDefault(x => x.Id == result.LastStatuses.Value);
            _lblLastStatus.Text = result?.LastStatuses == null
                ? "Статусы не передавались"
                : $"Последний статус: {last?.Status ?? result.LastStatuses.ToString()}" + (string.IsNullOrEmpty(result.Fio) ? "" : $" ({result.Fio})");
            // A null result gives null bounds, so both labels read as not sent.
            _lblActs.Text = RangeText("Акты", result?.UploadActsMin, result?.UploadActsMax);
            _lblProtocols.Text = RangeText("Журналы и протоколы", result?.UploadProtocolsMin, result?.UploadProtocolsMax);
            _lblError.Text = result?.ErrorText ?? "";
            BindStatusList();
        }

        private static string RangeText(string name, DateTime? min, DateTime? max)
        {
            // A DateTime.MinValue lower bound counts as not sent, the same as null.
            if (min == null || min.Value == DateTime.MinValue)
            {
                return $"{name}: не передавались";
            }
            // Equal bounds print a single time stamp; otherwise the text is a from-to range.
            return min == max ? $"{name}: переданы {min:dd.MM.yyyy HH:mm}" : $"{name}: переданы с {min:dd.MM.yyyy HH:mm} по {max:dd.MM.yyyy HH:mm}";
        }

        /// <summary>
        /// The page refreshes itself while the operator ticks statuses, so ticked ones still offered
        /// stay ticked.
        /// </summary>
        private void BindStatusList()
        {
            // Ticked ids are read before Clear loses them; new items are ticked by id rather than
            // by reference, because BindExamStatuses may bring new objects.
            var ticked = CheckedStatuses.ToList();
            _clbStatuses.Items.Clear();
            if (_uploadData != null)
            {
                // A null available list allows every status, a null disabled list disables none,
                // and PackageStatusId is held back until confirmed. Example: available 1, 2 and
                // 64, disabled 2, not confirmed, leaves only status 1.
                foreach (var status in _statuses.Where(x =>
                    (_uploadData.AvalibleStatuses == null || _uploadData.AvalibleStatuses.Contains(x.Id))
                    && (_uploadData.DisableStatuses == null || !_uploadData.DisableStatuses.Contains(x.Id))
                    && (_packageConfirmed || x.Id != PackageStatusId)))
                {
                    _clbStatuses.Items.Add(status, ticked.Contains(status.Id));
                }
            }
            // Rebuilding the items changes the checked count, so the send button is checked again.
            RefreshButtons();
        }

        public void ShowNeedPackageConfirmation(bool confirmed)
        {
            _packageConfirmed = confirmed;
            // The warning shows whenever confirmation is false; ClearForm hides it again.
            _lblNeedConfirmation.Visible = !confirmed;
            BindStatusList();
        }

        public void BindStatusHistory(IEnumerable<StatusHistory> history)
        {
            _dgvStatuses.Rows.Clear();
            // Rows are rebuilt newest first; a null history leaves the grid empty.
            foreach (var item in (history ?? new StatusHistory[0]).OrderByDescending(x => x.CreateDate))
            {
                var index = _dgvStatuses.Rows.Add(item.StatusName, item.Fio, item.CreateDate?.ToString("dd.MM.yyyy HH:mm:ss"),
                    item.StartDateTime?.ToString("dd.MM.yyyy HH:mm:ss"), item.LastDateTime?.ToString("dd.MM.yyyy HH:mm:ss"),
                    item.IsCancel ? "Отменен" : item.IsFailed ? "Ошибка" : "");
                // The text prefers cancelled and the colour prefers failed, so a row that is both
                // reads as cancelled in red.
                if (item.IsCancel || item.IsFailed)
                {
                    _dgvStatuses.Rows[index].DefaultCellStyle.ForeColor = item.IsFailed ? Color.Red : Color.Gray;
                }
            }
        }

        /// <summary>
        /// An upload not yet taken into monitoring can be deleted while the station is authorized
        /// and connected.
        /// </summary>
        public void BindUploadedHistory(UploadHistory[] uploaded)
        {
            // The flag is fixed into the items when they are built, so a later
            // RefreshControlsState only changes the delete options at the next bind.
            var enable = _isAuthorized && _isConnected;
            _dgvUploaded.DataSource = (uploaded ?? new UploadHistory[0])
                .OrderBy(x => x.StationType).ThenBy(x => x.SubjectCode).ThenBy(x => x.AuditoriumCode).ThenBy(x => x.PositionNumber)
                .Select(x => new UploadHistoryItem(x, enable)).ToList();
        }

        public void UploadError()
        {
            _lblError.Text = "Ошибка при загрузке данных с федерального портала. См. лог.";
        }

        public void UploadDone()
        {
            _lblError.Text = "";
        }

        public void PageClose()
        {
            // Both ways out reset the filter first, so the page opens next time on the placeholder
            // with no date.
            ResetFilter();
            Back();
        }

        public void ResetFilter()
        {
            this.DoInvoke(() =>
            {
                // The handler is detached while the placeholder is selected, so _selectedDate is
                // cleared by hand below.
                cb_Dates.SelectedIndexChanged -= SelectedIndex;
                if (cb_Dates.Items.Count > 0)
                {
                    cb_Dates.SelectedIndex = 0;
                }
                cb_Dates.SelectedIndexChanged += SelectedIndex;
                _selectedDate = null;
                RefreshButtons();
            });
        }

        public void RefreshControlsState(bool isAuthorizide, bool isConnected, bool isReserve)
        {
            this.DoInvoke(() =>
            {
                // The flags are stored before RefreshButtons reads them at the end.
                _isAuthorized = isAuthorizide;
                _isConnected = isConnected;
                _isReserve = isReserve;
                // Only the first failing condition is shown: connection, authorization, reserve.
                if (!isConnected)
                {
                    SetInfo("Для передачи статусов, актов и журналов необходимо подключение к федеральному порталу. Проверьте доступ в сеть «Интернет», при необходимости используйте резервный канал связи.", true);
                }
                else if (!isAuthorizide)
                {
                    SetInfo(_uiManager?.ActsUploadViewNotAuthorizedMsg, true);
                }
                else if (isReserve)
                {
                    // Reserve blocks statuses but not the upload button in RefreshButtons, as this
                    // message tells the operator.
                    SetInfo("Передача статусов и актов других станций на резервной станции авторизации не предусмотрена, используйте основную станцию авторизации. Акт технической готовности резервной станции авторизации передайте кнопкой «Передать акты и журналы».", true);
                }
                else
                {
                    SetInfo("Передавайте статусы по мере выполнения этапов экзамена. Акты технической готовности и журналы станций передайте кнопкой «Передать акты и журналы».", false);
                }
                RefreshButtons();
            });
        }

        private void SetInfo(string text, bool error)
        {
            _lblInfo.Text = text;
            _lblInfo.ForeColor = error ? Color.Red : SystemColors.ControlText;
            pbInfo.Image = error ? Resources.errorInfo : Resources.info;
        }

        /// <summary>
        /// Reads the control's current checked items; inside ItemCheck these still show the old
        /// state.
        /// </summary>
        private IEnumerable<int> CheckedStatuses => _clbStatuses.CheckedItems.Cast<ExamStatusEntities>().Select(x => x.Id);

        /// <summary>
        /// A checkedCount of -1 means the control is counted; ItemCheck passes its own count
        /// instead.
        /// </summary>
        private void RefreshButtons(int checkedCount = -1)
        {
            var canSend = _isAuthorized && _isConnected && !_isReserve && _selectedDate != null;
            _clbStatuses.Enabled = canSend;
            _tbFio.Enabled = canSend;
            // Sending needs at least one ticked status and a name that is not blank: one ticked
            // status with an empty name keeps it off.
            _btnSendStatus.Enabled = canSend && (checkedCount < 0 ? _clbStatuses.CheckedItems.Count : checkedCount) > 0
                && !string.IsNullOrWhiteSpace(_tbFio.Text);
            _btnCancelStatus.Enabled = canSend && _uploadData?.LastStatuses != null;
            // Upload ignores the reserve flag, so a reserve station can still upload its own act.
            _btnUpload.Enabled = _isAuthorized && _isConnected && _selectedDate != null;
        }

        private void SelectedIndex(object sender, EventArgs e)
        {
            // The placeholder does not parse and selects nothing.
            if (DateTime.TryParseExact(cb_Dates.SelectedItem?.ToString(), "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            {
                _selectedDate = date;
                // Data from the earlier date and its package flag are dropped before the event, so
                // nothing from that date stays offered until new data is bound.
                _uploadData = null;
                _packageConfirmed = false;
                BindStatusList();
                OnExamSelected?.Invoke();
            }
        }

        private void _clbStatuses_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Raised before the item changes, so the new count is worked out from the event.
            var count = _clbStatuses.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : 0) - (e.CurrentValue == CheckState.Checked ? 1 : 0);
            RefreshButtons(count);
        }

        private void _tbFio_TextChanged(object sender, EventArgs e)
        {
            RefreshButtons();
        }

        private void _btnSendStatus_Click(object sender, EventArgs e)
        {
            if (_selectedDate == null)
            {
                return;
            }
            // An exception thrown by a handler is written to Log instead of escaping the click.
            try
            {
                OnSendInfo?.Invoke(_selectedDate.Value, CheckedStatuses.ToArray(), _tbFio.Text.Trim());
            }
            catch (Exception ex)
            {
                Log?.Invoke(ex.ToString());
            }
        }

        private void _btnCancelStatus_Click(object sender, EventArgs e)
        {
            if (_selectedDate == null)
            {
                return;
            }
            if (DialogWindow.Show(this, "Отменить последний переданный статус?", CustomDialogResult.OkCancel) == CustomDialogResult.Ok)
            {
                OnCancelLastStatus?.Invoke(_selectedDate.Value);
            }
        }

        private void _btnUpload_Click(object sender, EventArgs e)
        {
            // No date is passed; a handler can read SelectedDate.
            OnActUpload?.Invoke();
        }

        private void _dgvUploaded_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks have a row index of -1 and are ignored, as are rows not bound to an
            // UploadHistoryItem.
            if (e.RowIndex < 0 || !(_dgvUploaded.Rows[e.RowIndex].DataBoundItem is UploadHistoryItem item))
            {
                return;
            }
            int? id = null;
            // Only the act and protocol state columns react, and only when the item allows that
            // file to be deleted.
            if (_dgvUploaded.Columns[e.ColumnIndex] == _clmnActState && item.ActCanDelete)
            {
                id = item.ActUploadedDataId;
            }
            else if (_dgvUploaded.Columns[e.ColumnIndex] == _clmnProtocolState && item.ProtocolCanDelete)
            {
                id = item.ProtocolUploadedDataId;
            }
            if (id != null && DialogWindow.Show(this, "Удалить переданный файл?", CustomDialogResult.OkCancel) == CustomDialogResult.Ok)
            {
                OnDeleteFile?.Invoke(id.Value);
            }
        }

        private void _dgvUploaded_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || !(_dgvUploaded.Rows[e.RowIndex].DataBoundItem is UploadHistoryItem item))
            {
                return;
            }
            var column = _dgvUploaded.Columns[e.ColumnIndex];
            // Only the uploaded column of a file whose upload failed is coloured red.
            if ((column == _clmnActUploded && item.ActIsError) || (column == _clmnProtocolUploded && item.ProtocolIsError))
            {
                e.CellStyle.ForeColor = Color.Red;
            }
        }

        private void _btnBack_Click(object sender, EventArgs e)
        {
            ResetFilter();
            Back();
        }
    }
}
