/*
 * A command strip for the upload view. It turns button clicks into events that carry either the
 * currently selected transfer items or the files chosen in a modal dialog. It also enables and
 * disables its buttons from the connection state, the authorization and reserve flags, and whether
 * an exam date is selected. The host must call Initialize with a selection delegate before
 * SelectedTask or any selection button is used. It then pushes ConnectionStatus and
 * RefreshAuthorizedState, and calls SelectedTask whenever the selection changes.
 */
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.DataTransfer;
using RegionService.Infrastructure.Enums;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Interfaces.BlankUpload;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FormViewer = Evvetia.Common.Helper.FormViewer;




namespace StationClient.Core.MVP.Views.BlankUpload
{
    /// <summary>
    /// Панель со списком команд
    /// </summary>
    public partial class BlankUploadButtons : UserControl
    {
        /// <summary>
        /// Invoked on every read of SelectedItems, so each check and each event payload re-queries
        /// the host's current selection. It is null until Initialize, and reading SelectedItems
        /// before then throws a NullReferenceException.
        /// </summary>
        private Func<IEnumerable<ITransferInfo>> _selectedItemsFunc; // делегат для получения выбранных файлов
        private bool _isAuthorized;
        private bool _isReserve;
        private bool _examDateIsSelected;

        public BlankUploadButtons()
        {
            InitializeComponent();
        }

        private ServerConnectionState _connectionStatus;

        public ServerConnectionState ConnectionStatus
        {
            get => _connectionStatus;
            // Setting the status recomputes only the upload and refresh buttons. The delete button
            // also depends on the connection, but it is only updated on the next SelectedTask
            // call.
            set
            {
                _connectionStatus = value;
                ResfreshEnable();
            }
        }

        public event Action<IEnumerable<FileTransferInfo>, string> OnUploadVoiceFiles;// события трансфера файлов

        public event Action<string[], string> OnUploadFiles;// события трансфера файлов
        public event Action<IEnumerable<ITransferInfo>> OnDelete;// события трансфера файлов
        public event Action<IEnumerable<ITransferInfo>> OnStop;// события трансфера файлов

        public event Action<IEnumerable<ITransferInfo>> OnStart;// события трансфера файлов
        public event Action OnRefresh;// выгрузить датасет

        // выбранные аудиофайлы
        private IEnumerable<ITransferInfo> SelectedItems => _selectedItemsFunc.Invoke();


        public bool AudioAnswersVisible
        {
            set => btnAnswers.Visible = value;
        }


        /// <summary>
        ///  доступность команд
        /// </summary>
        public void SelectedTask()
        {
            // All returns true on an empty sequence, so the Any checks are what keep every button
            // disabled when nothing is selected. Only delete requires an active connection.
            bt_delete.Enabled =
                _connectionStatus == ServerConnectionState.Active &&
                SelectedItems.Any() &&
                SelectedItems.All(x => !x.SystemStatus.HasFlag(FileSystemStatus.LockByTransfer));

            bt_StopUpload.Enabled =
                SelectedItems.Any(x => x.TransferStatus == FileTransferStatus.Transfers) &&
                SelectedItems.All(x => !x.SystemStatus.HasFlag(FileSystemStatus.LockByTransfer));

            // For example, selecting one Stopped item and one Transfers item, neither locked,
            // enables both start and stop. If either item carries LockByTransfer, delete, stop and
            // start are all disabled.
            bt_start.Enabled =
                SelectedItems.Any(x => x.TransferStatus == FileTransferStatus.Stopped ||
                                       x.TransferStatus == FileTransferStatus.Uploaded ||
                                       x.TransferStatus == FileTransferStatus.Duplicated) &&
                SelectedItems.All(x => !x.SystemStatus.HasFlag(FileSystemStatus.LockByTransfer));
        }

        // обработка состояния доступности для кнопок
        private void ResfreshEnable()
        {
            // Refresh depends only on the date. Audio answers and voice are also blocked for
            // reserve: when active, authorized, reserve and with a date selected, only blanks and
            // refresh are enabled.
            btnBlanks.Enabled = _connectionStatus == ServerConnectionState.Active && _isAuthorized && _examDateIsSelected;
            btnAnswers.Enabled = _connectionStatus == ServerConnectionState.Active && _isAuthorized && !_isReserve && _examDateIsSelected;
            bt_Voice.Enabled = _connectionStatus == ServerConnectionState.Active && _isAuthorized && !_isReserve && _examDateIsSelected;
            btRefresh.Enabled = _examDateIsSelected;
        }

        // FED-168: обработка доступности загрузки аудиозаписей, бланков, ответов при смене текущей авторизации
        public void RefreshAuthorizedState(bool? isAuthorized, bool isReserve, bool dateIsSelected)
        {
            // All three flags and the button states are updated together inside the delegate
            // passed to DoInvoke. A null authorization counts as not authorized.
            this.DoInvoke(() =>
            {
                _isAuthorized = (isAuthorized ?? false);
                _isReserve = isReserve;
                _examDateIsSelected = dateIsSelected;
                ResfreshEnable();
            });
        }

        // функция вызова событий
        /// <summary>
        /// Кнопка - Удалить
        /// </summary>
        private void bt_delete_Click(object sender, EventArgs e)
        {
            // The event is null when nothing subscribes. The payload is a fresh invocation of the
            // selection delegate, so it reflects the selection at click time rather than at the
            // last SelectedTask call.
            if (OnDelete != null && SelectedItems.Any())
            {
                OnDelete(SelectedItems);
            }
        }

        /// <summary>
        /// Кнопка - приостановить трансфер
        /// </summary>
        private void bt_StopUpload_Click(object sender, EventArgs e)
        {
            if (OnStop != null && SelectedItems.Any())
            {
                OnStop(SelectedItems);
            }
        }

        /// <summary>
        /// Кнопка - возобновить трансфер
        /// </summary>
        private void bt_start_Click(object sender, EventArgs e)
        {
            if (OnStart != null && SelectedItems.Any())
            {
                OnStart(SelectedItems);
            }
        }

        /// <summary>
        /// Кнопка - Обновить список статусов
        /// </summary>
        private void btRefresh_Click(object sender, EventArgs e)
        {
            // Raised without any selection check, because refreshing does not depend on which
            // items are chosen.
            OnRefresh?.Invoke();
        }

        private void ClearSelected()
        {
            bt_delete.Enabled = bt_StopUpload.Enabled = bt_start.Enabled = false;
        }

        public void Initialize(Func<IEnumerable<ITransferInfo>> funcSelectedItems)
        {
            // The selection buttons start disabled and stay that way until the host calls
            // SelectedTask.
            ClearSelected();
            _selectedItemsFunc = funcSelectedItems;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            var control = AutofacBuilder.Get<IVoiceUploadFile>();
            control.Control.Dock = DockStyle.Fill;
            // The control's input is reset before display. Unlike the other two dialogs, this one
            // is given an explicit 600x400 size.
            control.Clear();

            var dr = FormViewer.ShowModal(this, control.Control, "Подготовка аудиозаписей для передачи", null, null, new System.Drawing.Size(600, 400));

            // Files and Comment are read only after the modal dialog closes with OK; any other
            // result discards the choice.
            if (dr == DialogResult.OK && OnUploadVoiceFiles != null)
            {
                OnUploadVoiceFiles(control.Files, control.Comment);
            }
        }

        /// <summary>
        /// Кнопка - Бланки: packages with blanks (.bnk), test packages included.
        /// </summary>
        private void btnBlanks_Click(object sender, EventArgs e)
        {
            var control = AutofacBuilder.Get<IBlankUploadFileSelector>();
            control.Control.Dock = DockStyle.Fill;
            // Limits what the selector accepts to blank packages and other files.
            control.ValidTypes = new[] { TypeFile.Blank, TypeFile.OtherFiles };
            control.Clear();

            var dr = FormViewer.ShowModal(this, control.Control, "Подготовка пакетов с бланками участников для передачи", null, null);

            if (dr == DialogResult.OK)
            {
                OnUploadFiles?.Invoke(control.FileNames, control.Comment);
            }
        }

        private void btnAnswers_Click(object sender, EventArgs e)
        {
            var control = AutofacBuilder.Get<IAnswersUploadFileSelector>();
            control.Control.Dock = DockStyle.Fill;
            control.Clear();

            var dr = FormViewer.ShowModal(this, control.Control, "Подготовка пакетов с ответами участников для передачи", null, null);

            if (dr == DialogResult.OK)
            {
                // Both the blanks and the answers dialogs raise the same OnUploadFiles event, so a
                // subscriber cannot tell from the event alone which button produced the file
                // names.
                OnUploadFiles?.Invoke(control.FileNames, control.Comment);
            }
        }
    }
}
