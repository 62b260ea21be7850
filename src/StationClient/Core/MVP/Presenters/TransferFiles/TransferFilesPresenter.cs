/*
 * Shows the files that the region service has queued for this station and lets the user download,
 * pause, save and delete them. Headers are fetched over WCF for the authorized station code and
 * cached in _fileHeaders, and each header is handed to the download queue. The view's list is then
 * filtered from that cache by the selected exam date. User actions from the view act on files
 * stored in the download folder under their Hash name, and each action reports the new state back
 * through SetState. Control availability is recomputed from authorization, the reserve flag and
 * the connection state that the connector checker pushes in.
 */
using ClientConnectors.Connectors;
using ClientConnectors.Utils;
using FP.UrlManagement;
using Evvetia.Common;
using Evvetia.Common.Configurations;
using Evvetia.Common.Dialog;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.MVP.Presenters;
using Evvetia.Common.Services;
using Evvetia.Crypto.Rsa;
using Evvetia.Crypto.Rsa.Entities;
using Evvetia.DataTransfer;
using Evvetia.Extension;
using Ookii.Dialogs;
using RegionService.Infrastructure;
using RegionService.Infrastructure.Dto;
using RegionService.Infrastructure.Enums;
using RegionService.Interfaces;
using StationClient.Core.CheckConnectors;
using StationClient.Core.MVP.Interfaces.TransferFiles;
using StationClient.Core.MVP.Views.TransferFiles;
using StationClient.Core.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using StationClient.Core.Core;
using StationClient.Core.Core.Download;
using StationClient.Core.Core.Upload;

namespace StationClient.Core.MVP.Presenters.TransferFiles
{
    /// <summary>
    /// Event handlers are wired in the constructor, and DisplayStep starts the connection checker.
    /// Most handlers both change the local DTOs and call the region service, so the grid shows the
    /// new status before the next refresh.
    /// </summary>
    public class TransferFilesPresenter : BasePresenter<ITransferFilesView>
    {
        private readonly ILogger _logger;
        private readonly IUrlManager _urlManager;
        private readonly IAuthorizationHelper _authorizationHelper;
        /// <summary>
        /// Runs the per-file downloads. Upload, RunTask and StopTask take a header DTO, and
        /// OnFileInfoChange reports progress back to the view.
        /// </summary>
        private readonly TransferFileDownloadQueue _fileDownloadQueue;
        private readonly BaseConnector<ITransferFileService> _regionFileTransfer;
        private readonly IFileUploaderMonitor _fileUploaderMonitor;
        private readonly Enviroment _enviroment;
        private readonly IRegionCheckConnector _connectorChecker;
        /// <summary>
        /// Starts as Disconnected until the checker raises OnConnectionChange or DisplayStep reads
        /// its State. Only Connected enables the connection flag passed to the view.
        /// </summary>
        private ServerConnectionState _connectionStatus = ServerConnectionState.Disconnected;

        /// <summary>
        /// Takes {0} as the number of files actually saved and {1} as the number the user selected.
        /// It is used both when no file is allowed to be saved and after a save that copied fewer
        /// files than were selected.
        /// </summary>
        private const string ANY_FILES_NOT_SAVED =
            "Внимание! При сохранении произошла ошибка." +
            "\nКоличество сохраненных файлов: {0} из {1}" +
            "\n1. Убедитесь, что в выбранной папке достаточно места и прав доступа для сохранения файлов." +
            "\n2. Предложите РЦОИ повторно передать файл, который не удалось сохранить.";

        //кеширование полученных перемещаемых файлов 
        private IEnumerable<HeaderTransferFileDto> _fileHeaders;

        /// <summary>
        /// Subscribes to external events first and loads the file list once before the view
        /// handlers are attached. Because of this, no view event can fire against an unloaded
        /// cache.
        /// </summary>
        public TransferFilesPresenter(
            ITransferFilesView view,
            IDatasourceService datasource,
            ILogger logger,
            IUrlManager urlManager,
            IFileUploaderMonitor fileUploaderMonitor,
            IAuthorizationHelper authorizationHelper,
            IApplicationMessage applicationMessage,
            TransferFileDownloadQueue fileDownloadQueue,
            BaseConnector<ITransferFileService> regionFileTransfer,
            Enviroment enviroment,
            IRegionCheckConnector connectorChecker) : base(view, datasource)
        {
            _logger = logger;
            _urlManager = urlManager;
            _fileUploaderMonitor = fileUploaderMonitor;
            _authorizationHelper = authorizationHelper;
            _fileDownloadQueue = fileDownloadQueue;
            _regionFileTransfer = regionFileTransfer;

            _connectorChecker = connectorChecker;
            // A connection change stores the new state and then re-evaluates which controls are
            // enabled.
            _connectorChecker.OnConnectionChange += _connectorChecker_OnConnectionChange;

            _enviroment = enviroment;
            // The lambda reads _enviroment when the event fires, so the assignment just above only
            // has to come before the first progress event.
            _fileDownloadQueue.OnFileInfoChange += (dto, lastUploadChunk) => View.UpdateTransferFile(dto, _enviroment, lastUploadChunk);

            applicationMessage.AuthorizationChange += RefreshAuthorizedState;
            applicationMessage.IsReserveChange += ApplicationMessage_IsReserveChange;

            // DisplayStep calls RefreshTransferFiles again, so the header list is fetched each
            // time the step is shown.
            RefreshTransferFiles();

            View.OnDateSelected += View_OnDateSelected;
            View.OnRefresh += ViewOnOnRefresh;
            View.OnPlay += ViewOnOnPlay;
            View.OnPause += ViewOnOnPause;
            View.OnSave += ViewOnOnSave;
            View.OnSaveInternetPackage += ViewOnSaveInternetPackage;
            View.OnDelete += ViewOnOnDelete;

            // The handler is attached before Start, so a refresh request raised as the monitor
            // starts is not lost.
            _fileUploaderMonitor.RefreshTransferHeaders += () => { RefreshTransferFiles(); };

            _fileUploaderMonitor.Start();
        }

        private void _connectorChecker_OnConnectionChange(ServerConnectionState state)
        {
            _connectionStatus = state;
            RefreshAuthorizedState();
        }

        private void ApplicationMessage_IsReserveChange(bool isReserve)
        {
            // Uses the reserve flag carried by the event instead of reading it from the
            // authorization helper.
            RefreshAuthorizedState(_authorizationHelper?.IsAuthorized, isReserve);

        }
        /// <summary>
        /// Saving runs in two server calls. The first SetState asks which keys may be saved, then
        /// allowed files are copied into the chosen folder. The second SetState confirms only the
        /// files that were actually copied. For example, with 5 selected, 4 allowed, 3 copied and 3
        /// confirmed, the message reads 3 of 5. ToDictionary needs distinct TransferKey values in
        /// the selection.
        /// </summary>
        private void ViewOnOnSave(IEnumerable<HeaderTransferFileDto> headerTransferFileDtos)
        {
            if (headerTransferFileDtos != null && headerTransferFileDtos.Any())
            {
                // Пометить все файлы, что они сохранены.
                // Если что-то пойдет не так при сохранении файлов - то в табличке будет отображено то, что файлы сохранены успешно, и это неправильно.
                // Если убрать перестановку статусов файлов - то сервер может запретить сохранять будущие файлы в случае, если сохранено было больше
                // чем установлено количество попыток сохранить файл.
                var canSaveId = WcfUtility.ExecuteSafetyWcf(x => x.SetState(
                        headerTransferFileDtos.ToDictionary(k => k.TransferKey, v => TransferFileToPpeStatus.SavedToStation)), _regionFileTransfer, _logger,
                    ViewControl, 120);

                // Only keys the server returned from the pre-save SetState call are offered for
                // copying, so a file the server refused is never written to the chosen folder. A
                // null reply from the call leaves the list empty.
                var allowedToSave = headerTransferFileDtos.Where(x => canSaveId?.Any(y => y == x.TransferKey) == true).ToList();
               
                // When nothing is allowed, the user sees 0 of the selected count and the folder
                // dialog never opens.
                if (!allowedToSave.Any())
                {
                    MessageBox.Show(string.Format(ANY_FILES_NOT_SAVED, 0, headerTransferFileDtos.Count()),
                        @"Ошибка сохранения", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                
                using (var dialog = new VistaFolderBrowserDialog())
                {
                    // If the dialog is cancelled, nothing is copied, no second SetState is sent
                    // and no message is shown.
                    if (dialog.ShowDialog(ViewControl) == DialogResult.OK)
                    {
                        var savedFiles = new List<HeaderTransferFileDto>();

                        foreach (var file in allowedToSave)
                        {
                            // A download is stored under its Hash in the download folder. A file
                            // that has not been downloaded is skipped without a message and counts
                            // as not saved.
                            var filePath = Path.Combine(_enviroment.DownloadFolder, file.Hash);
                            if (File.Exists(filePath))
                            {
                                // Only the file name part of FilePath is kept, so the file lands
                                // directly in the chosen folder.
                                var newFilePath = Path.Combine(dialog.SelectedPath, Path.GetFileName(file.FilePath));
                                if (File.Exists(newFilePath))
                                {
                                    // Answering No skips this file, and it counts against the
                                    // saved total.
                                    if (MessageBox.Show(@"В данной папке файл с именем уже существует. Перезаписать его?", @"Ошибка", 
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                                    {
                                        continue;
                                    }
                                }
                                try
                                {
                                    // Overwrite is allowed here because the target either did not
                                    // exist or the user agreed to replace it.
                                    File.Copy(filePath, newFilePath, true);
                                    savedFiles.Add(file);
                                    _logger.Info(string.Format("Сохранен файл {0}", newFilePath));
                                }
                                catch (Exception e)
                                {
                                    // A failed copy is logged and the loop goes on with the next
                                    // file. That file is left out of savedFiles.
                                    _logger.Error(e, true);
                                }
                            }
                        }

                        var savedCount = 0;
                        if (savedFiles.Count > 0)
                        {
                            // Only keys echoed back by this call are treated as saved. A null
                            // reply confirms none of them, and savedCount stays 0.
                            var success = WcfUtility.ExecuteSafetyWcf(x => x.SetState(
                                    savedFiles.ToDictionary(k => k.TransferKey, v => TransferFileToPpeStatus.SavedToStation)), _regionFileTransfer, _logger,
                                ViewControl, 120);

                            var toUpdateView = savedFiles.Where(x => success?.Any(y => y == x.TransferKey) == true).ToArray();
                            savedCount = toUpdateView.Length;

                            // Костыль хранения статусов пользователя.
                            toUpdateView.Do(x =>
                            {
                                // The local DTO status and LastSave are updated so the grid
                                // reflects the save without waiting for a refresh.
                                x.TransferStatus = TransferFileToPpeStatus.SavedToStation;
                                x.LastSave = DateTime.Now;
                            });

                            toUpdateView.Do(x => View.UpdateTransferFile(x, _enviroment));
                        }

                        var toViewMessage = string.Format(ANY_FILES_NOT_SAVED, savedCount, headerTransferFileDtos.Count());
                        // The warning appears only when fewer files were saved than were selected.
                        // The summary is logged in both cases.
                        if (savedCount < headerTransferFileDtos.Count())
                        {
                            MessageBox.Show(toViewMessage, @"Ошибка сохранения", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        _logger.Info(toViewMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same two-call flow as ViewOnSave. The first SetState here passes an extra
        /// false argument, and the target is a fixed folder on the drive the user picks.
        /// </summary>
        private void ViewOnSaveInternetPackage(IEnumerable<HeaderTransferFileDto> headerTransferFileDtos)
        {
            if (headerTransferFileDtos != null && headerTransferFileDtos.Any())
            {
                // Пометить все файлы, что они сохранены.
                // Если что-то пойдет не так при сохранении файлов - то в табличке будет отображено то, что файлы сохранены успешно, и это неправильно.
                // Если убрать перестановку статусов файлов - то сервер может запретить сохранять будущие файлы в случае, если сохранено было больше
                // чем установлено количество попыток сохранить файл.
                var canSaveId = WcfUtility.ExecuteSafetyWcf(x => x.SetState(
                        headerTransferFileDtos.ToDictionary(k => k.TransferKey, v => TransferFileToPpeStatus.SavedToStation), false), _regionFileTransfer, _logger,
                    ViewControl, 120);

                // As in ViewOnSave, a null reply from the call leaves the list empty. The later steps
                // match the folder save, except that the target is a fixed InternetPackages folder
                // on the chosen drive.
                var allowedToSave = headerTransferFileDtos.Where(x => canSaveId?.Any(y => y == x.TransferKey) == true).ToList();

                if (!allowedToSave.Any())
                {
                    MessageBox.Show(string.Format(ANY_FILES_NOT_SAVED, 0, headerTransferFileDtos.Count()),
                        "Ошибка сохранения", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // The dialog returns a drive root, and the InternetPackages folder under it
                // becomes the copy target.
                using (var dialog = new SelectDriveDialog { HeaderText = "Выберите накопитель для сохранения интернет-пакетов" })
                {
                    if (dialog.ShowDialog(ViewControl) == DialogResult.OK)
                    {
                        //add internet package directory
                        var destPath = Path.Combine(dialog.SelectedDrive, "InternetPackages");
                        // The folder is created when missing, so the first save to a new drive
                        // still has a target directory.
                        if (!Directory.Exists(destPath))
                        {
                            Directory.CreateDirectory(destPath);
                        }

                        var savedFiles = new List<HeaderTransferFileDto>();
                        foreach (var file in allowedToSave)
                        {
                            // The source is again the Hash-named file in the download folder.
                            // Packages not yet downloaded are skipped and count as not saved.
                            var filePath = Path.Combine(_enviroment.DownloadFolder, file.Hash);
                            if (File.Exists(filePath))
                            {
                                var newFilePath = Path.Combine(destPath, Path.GetFileName(file.FilePath));
                                if (File.Exists(newFilePath))
                                {
                                    // Declining the overwrite skips this package only; the
                                    // remaining packages are still processed.
                                    if (MessageBox.Show("На носителе уже существует интернет-пакет " +
                                                        Path.GetFileName(file.FilePath) +
                                                        ". Перезаписать его?", @"Внимание!", MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Exclamation) == DialogResult.No)
                                    {
                                        continue;
                                    }
                                }

                                try
                                {
                                    // The copy overwrites the existing package only after the
                                    // check above has passed.
                                    File.Copy(filePath, newFilePath, true);
                                    savedFiles.Add(file);
                                    _logger.Info($"Сохранен интернет-пакет {newFilePath}");
                                }
                                catch (Exception e)
                                {
                                    _logger.Error(e, true);
                                }

                            }
                        }

                        var savedCount = 0;
                        if (savedFiles.Count > 0)
                        {
                            // The confirming call uses the default form of SetState, without the
                            // extra argument used in the first call.
                            var success = WcfUtility.ExecuteSafetyWcf(x => x.SetState(
                                    savedFiles.ToDictionary(k => k.TransferKey, v => TransferFileToPpeStatus.SavedToStation)), _regionFileTransfer, _logger,
                                ViewControl, 120);

                            var toUpdateView = savedFiles.Where(x => success?.Any(y => y == x.TransferKey) == true).ToArray();
                            savedCount = toUpdateView.Length;

                            // Костыль хранения статусов пользователя.
                            toUpdateView.Do(x =>
                            {
                                x.TransferStatus = TransferFileToPpeStatus.SavedToStation;
                                x.LastSave = DateTime.Now;
                            });
                            toUpdateView.Do(x => View.UpdateTransferFile(x, _enviroment));
                        }

                        var toViewMessage = string.Format(ANY_FILES_NOT_SAVED, savedCount, headerTransferFileDtos.Count());
                        // The comparison is against the full selection, so files refused by the
                        // first call also lower the saved total shown.
                        if (savedCount < headerTransferFileDtos.Count())
                        {
                            MessageBox.Show(toViewMessage, @"Ошибка сохранения", MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                        }
                        _logger.Info(toViewMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, deletes each local copy, then reports FileDelete for every file
        /// whose delete did not throw. A file that was never on disk still counts as deleted.
        /// </summary>
        private void ViewOnOnDelete(IEnumerable<HeaderTransferFileDto> headerTransferFileDtos)
        {
            if (headerTransferFileDtos != null && headerTransferFileDtos.Any())
            {
                var question = string.Format(@"Внимание! Выбрано для удаления файлов: {0}."
                    + "\r\nДля сохранения файла после удаления потребуется его повторное скачивание."
                    + "\r\nПродолжить удаление?", headerTransferFileDtos.Count());

                // Choosing No returns before any file is touched or any server call is made.
                var questionResult = MessageBox.Show(question, @"Внимание", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Asterisk);

                if (questionResult == DialogResult.No)
                {
                    return;
                }
                
                var deletedFiles = new List<HeaderTransferFileDto>();
                foreach (var file in headerTransferFileDtos)
                {
                    try
                    {
                        var filePath = Path.Combine(_enviroment.DownloadFolder, file.Hash);
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                        deletedFiles.Add(file);
                        _logger.Info(string.Format(@"Удален файл {0}", filePath));
                    }
                    catch (Exception e)
                    {
                        // A failed delete is logged and the file left out of deletedFiles; the
                        // loop goes on, so the files deleted still get their status.
                        _logger.Error(e, true);
                    }
                }
                
                // The reply is ignored. Local statuses below are set for every entry in
                // deletedFiles whether or not the server accepted them, and an empty dictionary is
                // still sent when nothing was deleted.
                WcfUtility.ExecuteSafetyWcf(x => x.SetState(
                        deletedFiles.ToDictionary(k => k.TransferKey, v => TransferFileToPpeStatus.FileDelete)), _regionFileTransfer, _logger,
                    ViewControl, 120);
                // Костыль хранения статусов пользователя.
                deletedFiles.Do(x =>
                {
                    x.TransferStatus = TransferFileToPpeStatus.FileDelete;
                    x.LastChange = DateTime.Now;

                    // Recomputes the on-disk size after deletion. That is 0 when the file is gone,
                    // and it is passed in the same position the download queue uses for its last
                    // chunk.
                    var filePath = Path.Combine(_enviroment.DownloadFolder, Path.GetFileName(x.Hash));
                    var size = File.Exists(filePath) ? (int)new FileInfo(filePath).Length : 0;
                    View.UpdateTransferFile(x, _enviroment, size);
                });
            }
        }

        /// <summary>
        /// Stops the queued download of each selected file, then reports Paused. Only keys echoed
        /// back get the local Paused status, but every selected row is redrawn.
        /// </summary>
        private void ViewOnOnPause(IEnumerable<HeaderTransferFileDto> headerTransferFileDtos)
        {
            // Удаляем все текущие задания на скачку.
            foreach (var dto in headerTransferFileDtos)
            {
                _fileDownloadQueue.StopTask(dto);
            }
            
            // A null reply leaves every local status unchanged. The downloads above are still
            // stopped.
            var success = WcfUtility.ExecuteSafetyWcf(x => x.SetState(
                    headerTransferFileDtos.ToDictionary(k => k.TransferKey, v => TransferFileToPpeStatus.Paused)), _regionFileTransfer, _logger,
                ViewControl, 120);

            // Чтобы изменения отображались у пользователя сразу,
            // устанавливаем всем "Удачным" файлам статусы из цикла выше.

            // Костыль хранения статусов пользователя.
            headerTransferFileDtos
                .Where(x => success?.Any(y => y == x.TransferKey) == true)
                .Do(x => { x.TransferStatus = TransferFileToPpeStatus.Paused; });

            // The view is refreshed for the whole selection, including files the server did not
            // confirm.
            headerTransferFileDtos.Do(x => View.UpdateTransferFile(x, _enviroment));
        }

        /// <summary>
        /// Restarts downloads for the selection. Every file currently Loading in the full list is
        /// first stopped and marked Paused. For example, a selected file that was Loading is
        /// stopped, marked Paused, then set back to Loading and handed to the queue again.
        /// </summary>
        private void ViewOnOnPlay(IEnumerable<HeaderTransferFileDto> headerTransferFileDtos,
            IEnumerable<HeaderTransferFileDto> all)
        {
            // Удаляем все текущие задания на скачку.
            var toDelete = all.Where(x => x.TransferStatus == TransferFileToPpeStatus.Loading);
            // toDelete is a lazy query, evaluated once when stopping and again when setting
            // statuses.
            toDelete.Do(x => { _fileDownloadQueue.StopTask(x); });

            // Костыль хранения статусов пользователя.
            toDelete.Do(x => { x.TransferStatus = TransferFileToPpeStatus.Paused; });

            foreach (var item in headerTransferFileDtos)
            {
                // Only these statuses are switched to Loading. A file with any other status keeps
                // it, but RunTask is still called for it.
                if (item.TransferStatus == TransferFileToPpeStatus.Error_Get_File ||
                    item.TransferStatus == TransferFileToPpeStatus.FileDelete ||
                    item.TransferStatus == TransferFileToPpeStatus.Paused ||
                    item.TransferStatus == TransferFileToPpeStatus.FileModified ||
                    item.TransferStatus == TransferFileToPpeStatus.SavedToStation)
                {
                    item.TransferStatus = TransferFileToPpeStatus.Loading;
                }

                // No SetState is sent on play; the server learns of the restart only through
                // whatever the queue itself reports.
                _fileDownloadQueue.RunTask(item);
            }

            headerTransferFileDtos.Do(x => View.UpdateTransferFile(x, _enviroment));
        }

        private void ViewOnOnRefresh()
        {
            RefreshTransferFiles();
        }

        private void View_OnDateSelected()
        {
            FillForm();
        }

        /// <summary>
        /// Rebuilds the header cache, queues every header for download, and then rebinds the date
        /// list and the grid. Resetting to empty first means an unauthorized station gets no dates
        /// and an empty cache rather than stale data.
        /// </summary>
        public void RefreshTransferFiles()
        {
            //first need get headers from service
            var examDates = Enumerable.Empty<DateTime>();
            _fileHeaders = Enumerable.Empty<HeaderTransferFileDto>();
            if (_authorizationHelper != null && _authorizationHelper.IsAuthorized)
            {
                _fileHeaders = WcfUtility.ExecuteSafetyWcf(x => x.GetAllTransferFilesToStation(_authorizationHelper.StationCode), _regionFileTransfer, _logger,
                    ViewControl, 120);
                // ExecuteSafetyWcf can return null when the call fails. In that case, no dates are
                // offered and nothing is queued.
                if (_fileHeaders != null)
                {
                    // Dates are reduced to the day, so two files created at 10:15 and 18:40 on the
                    // same day yield one entry.
                    examDates = _fileHeaders.Select(x => x.CreateDate.Date).Distinct();
                    foreach (var fileHeader in _fileHeaders)
                    {
                        // Every fetched header is passed to the queue, including ones already on
                        // disk or already saved.
                        _fileDownloadQueue.Upload(fileHeader);
                    }
                }
            }
            // The array is materialized here, so the date list no longer depends on the cache
            // being re-enumerated.
            View.BindExamDates(examDates.ToArray());
            FillForm();
        }

        /// <summary>
        /// The checker is started before its State is read, and the state is copied directly. This
        /// lets controls reflect the current connection even if no change event has fired yet.
        /// </summary>
        public override void DisplayStep()
        {
            base.DisplayStep();
         
            ConfigureGrid();
            _connectorChecker.Start();
            _connectionStatus = _connectorChecker.State;
            RefreshAuthorizedState();
            RefreshTransferFiles();
        }

        /// <summary>
        /// Only the console UI asks the URL manager whether the region's network is secured. Every
        /// other UI type is treated as secured.
        /// </summary>
        private void ConfigureGrid()
        {
            switch (ConfigurationService.UiType)
            {
                case UiTechnology.Console:
                    var ogeToken = Datasource.Get<SettingsStation>().OgeToken as OgeTokenContainer;
                    // When the stored token is not an OgeTokenContainer, SetNetworkType is not
                    // called and the view keeps its current setting.
                    if (ogeToken != null)
                    {
                        var isSecuredNetwork = _urlManager.IsSecuredNetwork(ogeToken.RegionCode);
                        View.SetNetworkType(isSecuredNetwork);
                    }
                    break;
                default:
                    View.SetNetworkType(true);
                    break;
            }
        }

        /// <summary>
        /// The selected date is read through DoInvoke on the view control and captured into the
        /// local before it is returned.
        /// </summary>
        private DateTime? GetExamDate()
        {
            DateTime? examDate = null;
            ViewControl.DoInvoke(() => { examDate = View.SelectedDate; });
            return examDate;
        }

        /// <summary>
        /// Filters the cached headers to the selected day as a half-open range. A file created at
        /// 23:59 is included, while one created at midnight of the next day is not.
        /// </summary>
        private void FillForm()
        {
            var examDate = GetExamDate();
            if (examDate.HasValue && _authorizationHelper != null && _authorizationHelper.IsAuthorized)
            {
                var leftDate = examDate.Value.Date;
                var rightDate = examDate.Value.Date.AddDays(1);

                // Each matching header is wrapped in a HeaderTransferFileItem bound to the view's
                // control and environment.
                View.RefreshList(_fileHeaders
                    .Where(x => x.CreateDate >= leftDate && x.CreateDate < rightDate)
                    .Select(x => new HeaderTransferFileItem(x, View.Control, _enviroment)));
            }
            else
            {
                // Passing null clears the list when no date is selected or the station is not
                // authorized.
                View.RefreshList(null);
            }
        }

        /// <summary>
        /// Reads authorization from the helper, treating a null helper as a null flag.
        /// </summary>
        private void RefreshAuthorizedState()
        {
            RefreshAuthorizedState(_authorizationHelper?.IsAuthorized);
        }

        /// <summary>
        /// Takes the reserve flag from the helper whenever the caller does not supply one.
        /// </summary>
        private void RefreshAuthorizedState(bool? isAuthorized)
        {
            RefreshAuthorizedState(isAuthorized, _authorizationHelper.IsReserve);
        }

        private void RefreshAuthorizedState(bool? isAuthorized, bool isReserve)
        {
            // A null authorization flag counts as not authorized. Connectivity is true only in the
            // Connected state.
            View.RefreshControlsState(isAuthorized != null && isAuthorized.Value, _connectionStatus == ServerConnectionState.Connected, isReserve);
        }
    }
}
