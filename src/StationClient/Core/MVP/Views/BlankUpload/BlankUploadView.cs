/*
 * Lets the operator pick an exam date, watch the transfer tasks for that date, start, stop or
 * delete uploads, and confirm that all packages were sent. The embedded buttons control and detail
 * grid raise events that this view re-raises as its own, while connection and authorization state
 * flow the other way, down into the buttons control. _selectedDate filters which task updates
 * reach the grid, and _confirmDate with _hasSendRecords together decide whether Confirm is
 * enabled. BindFileUploaded gives the buttons control the grid's selection as its source of items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Evvetia.Common.Extensions;
using Evvetia.Common.MVP.Views;
using Evvetia.DataTransfer;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Interfaces.BlankUpload;
using StationClient.Core.Properties;

namespace StationClient.Core.MVP.Views.BlankUpload
{
    public partial class BlankUploadView : BaseUserControl, IBlankUploadView
    {
        #region [ Fields ]

        /// <summary>
        /// Set from the grid's HasSendData event; it gates Confirm and decides whether Back
        /// consults OnCheckCanBack first.
        /// </summary>
        private bool _hasSendRecords;

        /// <summary>
        /// Last confirmation time from PackageComplete; null means unconfirmed, the only state in
        /// which Confirm can become enabled.
        /// </summary>
        private DateTime? _confirmDate;

        /// <summary>
        /// Date picked in cb_Dates; UpdateTask and BlockUploadError ignore files whose ExamDate
        /// differs from it.
        /// </summary>
        private DateTime? _selectedDate;

        #endregion

        #region [ EventHandler ]

        public event Action<bool> OnConfirm;

        public event Action OnBackClick;

        /// <summary>
        /// These events start with empty handlers, so they are raised without null checks, unlike
        /// OnConfirm and OnBackClick, which use ?.Invoke.
        /// </summary>
        public event Action<IEnumerable<ITransferInfo>> OnDelete = (a) => { };

        public event Action<IEnumerable<ITransferInfo>> OnStop = (a) => { };

        public event Action<IEnumerable<ITransferInfo>> OnStart = (a) => { };

        public event Action OnRefresh = () => { };

        #endregion

        #region [ Constructors ]

        public BlankUploadView()
        {
            // Child controls exist only after InitializeComponent, so every subscription must
            // follow it.
            InitializeComponent();
            blankUploadButtons1.OnUploadVoiceFiles += blankUploadButtons1_OnUploadVoiceFiles;
            blankUploadButtons1.OnUploadFiles += blankUploadButtons1_OnUploadFiles;

            // The lambdas read the outer event when raised, so handlers attached to this view
            // later are still reached.
            blankUploadButtons1.OnDelete += task =>
            {
                OnDelete(task);
            };
            blankUploadButtons1.OnStop += task =>
            {
                OnStop(task);
            };
            blankUploadButtons1.OnStart += task =>
            {
                OnStart(task);
            };
            blankUploadButtons1.OnRefresh += () => OnRefresh();
            tb_Detail.OnRowSelected += tb_Detail_OnRowSelected;
            tb_Detail.HasSendData += Tb_Detail_HasSendData;
            // Private event that BindFileUploaded passes to the buttons control so it can ask the
            // grid for its selected rows.
            OnGetSelectedItems += BlankUploadView_OnGetSelectedItems;
        }

        /// <summary>
        /// Recomputes Confirm using the stored confirmation date; with no confirmation and records
        /// present it becomes enabled.
        /// </summary>
        private void Tb_Detail_HasSendData(bool hasSendRecords)
        {
            _hasSendRecords = hasSendRecords;
            BtnConfirmEnable(_confirmDate, _hasSendRecords);
        }

        public DateTime? SelectedDate
        {
            get { return _selectedDate; }
            set
            {
                // Selecting the item can fire SelectedIndex, which parses the same date and raises
                // OnExamSelected; a null value clears only the field and leaves the combo's
                // selection as it is.
                if (value != null)
                {
                    cb_Dates.SelectedItem = value.Value.ToString("dd.MM.yyyy");
                    _selectedDate = value.Value;
                }
                else
                    _selectedDate = null;
            }
        }

        #endregion

        #region [ EventHandling ]

        private void blankUploadButtons1_OnUploadVoiceFiles(IEnumerable<FileTransferInfo> data, string comment)
        {
            // Uploads go ahead only if a listener exists; any confirmation is withdrawn first with
            // OnConfirm(false), since a new package cancels the sent status.
            if (OnUploadVoiceFiles != null)
            {
                OnConfirm?.Invoke(false);
                OnUploadVoiceFiles.Invoke(data, comment);
            }
        }

        /// <summary>
        /// Same withdraw-then-forward order as the voice upload.
        /// </summary>
        private void UploadKegeFiles(IEnumerable<FileTransferInfo> data, string comment)
        {
            if (OnUploadKegeFiles != null)
            {
                OnConfirm?.Invoke(false);
                OnUploadKegeFiles.Invoke(data, comment);
            }
        }

        public override void SetIcon()
        {
        }

        #endregion

        #region [ Marshaling ]

        private void tb_Detail_OnRowSelected()
        {
            // The buttons control re-reads the selection whenever a grid row is selected.
            blankUploadButtons1.SelectedTask();
        }

        private event Func<IEnumerable<ITransferInfo>> OnGetSelectedItems;

        public event Action<int> OnSizeChange;

        /// <summary>
        /// Same withdraw-then-forward order, with the upload passed on as plain file paths.
        /// </summary>
        private void blankUploadButtons1_OnUploadFiles(string[] files, string comment)
        {
            if (OnUploadFiles != null)
            {
                OnConfirm?.Invoke(false);
                OnUploadFiles.Invoke(files, comment);
            }
        }

        public ServerConnectionState ConnectionStatus
        {
            set { blankUploadButtons1.ConnectionStatus = value; }
        }

        public bool AudioAnswersVisible
        {
            set { blankUploadButtons1.AudioAnswersVisible = value; }
        }

        public event Action<string[], string> OnUploadFiles;

        public event Action<IEnumerable<FileTransferInfo>, string> OnUploadVoiceFiles;

        public event Action<IEnumerable<FileTransferInfo>, string> OnUploadKegeFiles;

        /// <summary>
        /// Only rows for the shown date are updated; unlike UpdateTask, the buttons are not
        /// refreshed.
        /// </summary>
        public void BlockUploadError(FileTransferInfo file)
        {
            if (file.ExamDate == _selectedDate)
            {
                tb_Detail.UpdateTask(file);
            }
        }

        public void UpdateTask(FileTransferInfo file)
        {
            if (file.ExamDate == _selectedDate)
            {
                tb_Detail.UpdateTask(file);
            }
            // Runs whatever the file's date, so button state follows every task change.
            blankUploadButtons1.SelectedTask();
        }

        /// <summary>
        /// Runs on the UI thread; Confirm stays disabled until HasSendData or PackageComplete
        /// re-evaluates it after the grid is filled.
        /// </summary>
        public void BindFileUploaded(IEnumerable<FileTransferInfo> files)
        {
            this.DoInvoke(() =>
            {
                this._btnConfirm.Enabled = false;
                blankUploadButtons1.Initialize(OnGetSelectedItems);
                tb_Detail.Initialize(files);
            });
        }

        public event Action OnExamSelected;

        /// <summary>
        /// A null or empty list disables the combo and keeps its old items. The handler is detached
        /// while DataSource is set, so binding does not fire SelectedIndex. For dates 10.06 and
        /// 14.06 with today 12.06, 14.06 is selected; with today 20.06 none is ahead, so the
        /// latest, 14.06, is chosen. That selection fires SelectedIndex, which sets _selectedDate
        /// and raises OnExamSelected.
        /// </summary>
        public void BindExamDates(DateTime[] result)
        {
            if (result == null || !result.Any())
            {
                cb_Dates.Enabled = false;
                return;

            }
            cb_Dates.SelectedIndexChanged -= SelectedIndex;

            // Placeholder first entry; it is not a date, so SelectedIndex cannot parse it.
            var dates = new List<string> { "Выберите дату" };
            dates.AddRange(result.OrderBy(x => x).Select(x => x.ToString("dd.MM.yyyy")));

            var nowDate = DateTime.Now.Date;
            cb_Dates.Enabled = true;
            cb_Dates.DataSource = dates.ToArray();
            
            cb_Dates.SelectedIndexChanged += SelectedIndex;
            if (result.Length > 0)
            {
                var dtLst = result.Where(x => x >= nowDate).ToArray();

                if (dtLst.Length > 0)
                {
                    var minDt = dtLst.OrderBy(x => x).First();
                    cb_Dates.SelectedItem = minDt.ToString("dd.MM.yyyy", CultureInfo.CurrentCulture);
                }
                else
                {
                    var maxDt = result.OrderByDescending(x => x).FirstOrDefault();
                    cb_Dates.SelectedItem = maxDt.ToString("dd.MM.yyyy", CultureInfo.CurrentCulture);
                }
            }
        }

        private IEnumerable<ITransferInfo> BlankUploadView_OnGetSelectedItems()
        {
            return tb_Detail.GetSelectedItems();
        }

        /// <summary>
        /// When records were sent and a check handler exists, a false answer cancels navigation.
        /// Otherwise listeners are told, the date is cleared and the view goes back.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (OnCheckCanBack != null && _hasSendRecords)
            {
                if (!OnCheckCanBack())
                    return;
            }
            OnBackClick?.Invoke();
            SelectedDate = null;
            Back();
        }

        public event Func<bool> OnCheckCanBack;

        /// <summary>
        /// The placeholder entry fails ParseExact; the exception is swallowed, so _selectedDate
        /// keeps its old value and OnExamSelected is not raised.
        /// </summary>
        private void SelectedIndex(object sender, EventArgs e)
        {
            try
            {
                _selectedDate = DateTime
                    .ParseExact(cb_Dates.SelectedItem.ToString(), "dd.MM.yyyy", new DateTimeFormatInfo());
                OnExamSelected?.Invoke();
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Messages go by priority: no server connection, then not authorized (null counts as not),
        /// then reserve station, then normal info. The confirm panel appears only when authorized,
        /// not reserve, and a date is selected. The buttons refresh runs after, outside DoInvoke.
        /// </summary>
        public void RefreshAuthorizedState(bool? isAuthorized, bool isReserve)
        {
            this.DoInvoke(() =>
            {
                var authSuccess = isAuthorized != null && (bool)isAuthorized;
                if (blankUploadButtons1.ConnectionStatus != ServerConnectionState.Available)
                {
                    _lblNotAuthorized1.Text = "";
                    _lblNotAuthorized2.Text =
                        "Для передачи файлов в РЦОИ необходимо наличие подключения к серверу РЦОИ. Проверьте доступ в сеть «Интернет», при необходимости используйте резервный канал связи.";
                    _lblNotAuthorized2.ForeColor = Color.Red;
                    pbInfo.Image = Resources.errorInfo;
                }
                else if (!authSuccess)
                {
                    _lblNotAuthorized1.Text = "";
                    _lblNotAuthorized2.Text =
                        "Для передачи файлов в РЦОИ необходимо подтвердить сведения о ППЭ авторизацией на федеральном портале с использованием токена члена ГЭК.";
                    _lblNotAuthorized2.ForeColor = Color.Red;
                    pbInfo.Image = Resources.errorInfo;
                }
                else if (isReserve)
                {
                    _lblNotAuthorized1.Text = "Во время технической подготовки передайте тестовый пакет для проверки взаимодействия с РЦОИ.";
                    _lblNotAuthorized2.Text =
                        "Передача экзаменационных материалов с ответами участников в РЦОИ на резервной станции авторизации не предусмотрена,\nиспользуйте основную станцию авторизации или снимите признак резерва на текущей станции.";
                    _lblNotAuthorized2.ForeColor = Color.Red;
                    pbInfo.Image = Resources.errorInfo;
                }
                else
                {
                    _lblNotAuthorized1.Text = "Во время технической подготовки передайте тестовый пакет для проверки взаимодействия с РЦОИ.";
                    _lblNotAuthorized2.Text = "В день экзамена по окончании передачи в РЦОИ всех экзаменационных материалов с ответами участников по всем предметам передайте в РЦОИ статус «Все пакеты сформированы и отправлены в РЦОИ» кнопкой «Подтвердить».\r\nВ случае отклонения пакета в РЦОИ или при отправке нового пакета передача статуса будет отменена, выполните его передачу заново.";
                    _lblNotAuthorized2.ForeColor = SystemColors.ControlText;
                    pbInfo.Image = Resources.info;
                }
                // Cleared on every refresh; PackageComplete writes it again.
                _lblConfirmDate.Text = "";
                _pnlConfirm.Visible = authSuccess && !isReserve && SelectedDate != null;
            });
            blankUploadButtons1.RefreshAuthorizedState(isAuthorized, isReserve, SelectedDate != null);
        }

        private void BtnConfirmEnable(DateTime? confirmDate, bool hasFiles)
        {
            this.DoInvoke(() =>
            {
                _btnConfirm.Enabled = confirmDate == null && hasFiles;
            });
        }

        /// <summary>
        /// Confirmed shows green with a timestamp; unconfirmed shows red with no date. Cancel is
        /// enabled only once confirmed. Confirm is first set from the date alone, then
        /// BtnConfirmEnable also requires sent records, so a null date with no records ends
        /// disabled.
        /// </summary>
        public void PackageComplete(DateTime? confirmDate)
        {
            this.DoInvoke(() =>
            {
                _lblConfirm.ForeColor = confirmDate != null ? Color.Green : Color.Red;
                _lblConfirmDate.Text = confirmDate != null ? confirmDate.Value.ToString("dd.MM.yyyy HH:mm") : "";
                _confirmDate = confirmDate;
                _btnConfirm.Enabled = confirmDate == null;
                _btnCancel.Enabled = confirmDate != null;

                BtnConfirmEnable(_confirmDate, _hasSendRecords);
            });
        }

        public void DisablePackageComplete()
        {
            this.DoInvoke(() =>
            {

            });
        }

        /// <summary>
        /// Confirm raises true and Cancel raises false; the upload handlers also raise false to
        /// withdraw a confirmation.
        /// </summary>
        private void _btnConfirm_Click(object sender, EventArgs e)
        {
            OnConfirm?.Invoke(true);
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            OnConfirm?.Invoke(false);
        }

        public void SpeedUpload(float speed)
        {
        }

        #endregion

        private void panel6_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
