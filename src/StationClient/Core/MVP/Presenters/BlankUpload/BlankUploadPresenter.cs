/*
 * Runs a screen that uploads blank package files for one station and the selected exam date. On a
 * background task it reads each chosen file's metadata and MD5 hash. Where the region requires it,
 * the user then checks the package contents before the records are saved to the local datasource
 * and queued for upload. Events from the view, the uploader, the connection checker, the upload
 * monitor and application messages are turned into view updates, mostly marshalled through
 * ViewControl.DoInvoke. FillForm is the shared refresh step, and a date's completion state is read
 * from and written to the region service through the region connector.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ClientConnectors.Connectors;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.ServiceInterfaces;
using ClientConnectors.Utils;
using CommonServiceLocator;
using Data.Transfer.Enities;
using Files.Core;
using FP.UrlManagement;
using Evvetia.Common;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Extensions;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.MVP;
using Evvetia.Common.MVP.Interfaces;
using Evvetia.Common.MVP.Presenters;
using Evvetia.Common.Services;
using Evvetia.DataTransfer;
using Evvetia.Extension;
using Evvetia.Serializer;
using Evvetia.Serializer.Serializer;
using RegionService.Infrastructure.Enums;
using RegionService.Interfaces;
using StationClient.Core.CheckConnectors;
using StationClient.Core.Core;
using StationClient.Core.Core.Cache;
using StationClient.Core.Core.Upload;
using StationClient.Core.Core.Verification;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.DataInit;
using StationClient.Core.Dialogs;
using StationClient.Core.MVP.Interfaces.BlankUpload;
using StationClient.Core.Utils;

namespace StationClient.Core.MVP.Presenters.BlankUpload
{
    public class BlankUploadPresenter : BasePresenter<IBlankUploadView>
    {
        private readonly IFileUploaderQueue _uploader;
        private readonly IDataPackageSerialiser _dataPackageSerialiser;
        private readonly BaseConnector<IRegionService> _regionConnector;
        private readonly IQualeRexManager _qualeRexManager;
        private readonly ILogger _logger;
        private readonly IBSerializer _serializer;
        private readonly AuditoriumExamsCache _auditoriumExamsCache;
        private readonly IRegionCheckConnector _connectorChecker;
        private readonly ISelectedExamHelper _selectedExamHelper;
        private readonly IFileUploaderMonitor _fileUploaderMonitor;
        private readonly IApplicationMessage _applicationMessage;
        private readonly IAuthorizationHelper _authorizationHelper;
        private readonly IScheduleLoaderService _scheduleLoaderService;
        private readonly IStationFileService _fileService;
        /// <summary>
        /// Replaced on each upload or delete request; UploadFilesTask changes and closes whichever
        /// instance is current at that moment, from its worker thread through DoInvoke.
        /// </summary>
        private DialogWindow _customDialog;
        private StationInfo _station;

        /// <summary>
        /// Loaded from the datasource on first access and then kept for the presenter's lifetime.
        /// </summary>
        private StationInfo Station => _station ?? (_station = Datasource.Get<StationInfo>());
        
        public BlankUploadPresenter(IBlankUploadView view, IFileUploaderMonitor fileUploaderMonitor,
            IDatasourceService datasource, IFileUploaderQueue uploader, IDataPackageSerialiser dataPackageSerialiser,
            BaseConnector<IRegionService> regionConnector, IQualeRexManager qualeRexManager,
            ILogger logger, IBSerializer serializer, IStationFileService fileService, IRegionCheckConnector connectorChecker, ISelectedExamHelper selectedExamHelper,
            IApplicationMessage applicationMessage, AuditoriumExamsCache auditoriumExamsCache,
            IAuthorizationHelper authorizationHelper, IScheduleLoaderService scheduleLoaderService) : base(view, datasource)
        {
            
            _uploader = uploader;
            _dataPackageSerialiser = dataPackageSerialiser;
            _uploader.SpeedUpload += _uploader_SpeedUpload;
            _uploader.OnFileInfoChange += _uploader_OnFileInfoChange;
            _fileService = fileService;
            _fileUploaderMonitor = fileUploaderMonitor;
            _connectorChecker = connectorChecker;
            _regionConnector = regionConnector;
            _qualeRexManager = qualeRexManager;
            _logger = logger;
            _serializer = serializer;
            _selectedExamHelper = selectedExamHelper;
            _applicationMessage = applicationMessage;
            _authorizationHelper = authorizationHelper;
            _scheduleLoaderService = scheduleLoaderService;
            _auditoriumExamsCache = auditoriumExamsCache;
            // BindForm serves directly as the handler; the changed dates arrive through its
            // optional parameter.
            _applicationMessage.ExamDatesChange += BindForm;
            applicationMessage.AuthorizationChange += ApplicationMessage_AuthorizationChange; 
            applicationMessage.IsReserveChange += ApplicationMessage_IsReserveChange; 
            View.OnUploadFiles += View_OnUploadFiles;
            // Shows Error until the connection checker reports a state, either through its change
            // event or in DisplayStep.
            View.ConnectionStatus = ServerConnectionState.Error;
            View.OnUploadVoiceFiles += View_OnUploadVoiceFiles;
            View.OnConfirm += View_OnConfirm;
            View.OnDelete += View_OnDelete;
            View.OnStop += View_OnStop;
            View.OnStart += View_OnStart;
            View.OnRefresh += View_OnRefresh;
            _connectorChecker.OnConnectionChange += _connectorChecker_OnConnectionChange;
            View.OnExamSelected += View_OnExamSelected;
            view.OnCheckCanBack += View_OnCheckCanBack;
            fileUploaderMonitor.RefreshStationCompleteState += RefreshConfirmState;
        }

        private void ApplicationMessage_IsReserveChange(bool isReserve)
        {
            RefreshAuthorizedState(_authorizationHelper?.IsAuthorized, isReserve);
        }
        private void ApplicationMessage_AuthorizationChange(bool? isAuthorized)
        {
            RefreshAuthorizedState(isAuthorized, _authorizationHelper.IsReserve);
        }
        private void RefreshAuthorizedState()
        {
            RefreshAuthorizedState(_authorizationHelper?.IsAuthorized);
        }
        private void RefreshAuthorizedState(bool? isAuthorized)
        {
            RefreshAuthorizedState(isAuthorized, _authorizationHelper.IsReserve);
        }

        /// <summary>
        /// A null authorization value counts as not authorized.
        /// </summary>
        private void RefreshAuthorizedState(bool? isAuthorized, bool isReserve)
        {
            View.RefreshAuthorizedState(isAuthorized.HasValue && isAuthorized.Value, isReserve);            
        }
        /// <summary>
        /// Decides whether the user may leave the step. Leaving is allowed when no date is selected
        /// or when the region service returns a completion date. Otherwise the confirmation dialog
        /// is shown, and only OK allows leaving.
        /// </summary>
        private bool View_OnCheckCanBack()
        {
            var date = GetExamDate();

            if (date == null)
            {
                return true;
            }

            // A null result means the station has not confirmed the upload for this date.
            var dateCompleteState = GetConfirmDate(date.Value);

            if (dateCompleteState == null)
            {
                using (var dlg = new ConfirmNotificationDlg())
                {
                    if (dlg.ShowDialog(ViewControl) != DialogResult.OK)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the view's date on the UI thread and returns it through the closure, so
        /// worker-thread callers such as UploadFilesTask can use it.
        /// </summary>
        private DateTime? GetExamDate()
        {
            DateTime? examDate = null;
            ViewControl.DoInvoke(
                () =>
                {
                    examDate = View.SelectedDate;
                }
            );            
            return examDate;
        }

        /// <summary>
        /// Runs when the upload monitor raises RefreshStationCompleteState; with no date selected
        /// it does nothing.
        /// </summary>
        private void RefreshConfirmState()
        {
            var date = GetExamDate();
            if (date.HasValue)
            {
                View.PackageComplete(GetConfirmDate(date.Value));
            }
        }

	    /// <summary>
	    /// Asks the region service for the station's completion date for the exam date. A null
	    /// result is read by View_OnCheckCanBack as not yet confirmed.
	    /// </summary>
	    private DateTime? GetConfirmDate(DateTime examDate)
	    {
	        return WcfUtility.ExecuteSafetyWcf(
                x => x.GetClientCompleteState(Station.StationId, examDate),
                _regionConnector,
                _logger,
                ViewControl,
                120
            );
	    }

	    /// <summary>
	    /// On confirm, the user must first pass an auditorium check. If it passes, the auditorium
	    /// details are sent in the background. If the check is cancelled, the request becomes an
	    /// unconfirm. In every case except a missing date, the resulting flag is then sent to the
	    /// region service and the date it returns is shown.
	    /// </summary>
	    private void View_OnConfirm(bool isConfirm)
        {
            if (View.SelectedDate == null)
                return;

	        if (isConfirm)
	        {
                var selectedDate = View.SelectedDate.Value;                
                // HasFlag keeps a record only when every flag set in its TypeFile is also in this
                // mask; a TypeFile of zero also passes.
                const TypeFile fileTypes = TypeFile.Auditory | TypeFile.ApplicationPps | TypeFile.ApplicationPpe;
                var files = Datasource.GetAll<FileTransferInfo>().Where(x =>
                    x.ExamDate == selectedDate && fileTypes.HasFlag(x.TypeFile));
                // These auditorium exams for the station and date feed the check dialog along with
                // the matching file records.
                var auditoriumExams = _auditoriumExamsCache.GetAuditoriumExams(
                    Station.RegionCode, 
                    Station.StationCode, 
                    selectedDate);
                // The using declaration disposes the dialog when the isConfirm block ends.
                using var dlg = new ValidateAuditoriesFrom(files, auditoriumExams, _scheduleLoaderService, selectedDate, Station.RegionCode);
                if (dlg.ShowDialog(ViewControl) == DialogResult.OK)
                {
                    var auditoryCheckItems = dlg.AuditoryCheckItems;
                    var confirmation = new LogUploadConfirmationDto
                    {
                        ConfirmDate = DateTime.Now,
                        ExamDate = selectedDate,
                        Region = Station.RegionCode,
                        Ppe = Station.StationCode,
                        LogUploadAuditoryCompletenesses =
                            auditoryCheckItems.Select(a => new LogUploadAuditoryCompletenessDto
                            {
                                AuditoryCode = a.Code,
                                SubjectCode = a.SubjectCode,
                                HasBeenAssigned = a.Assigned,
                                HasBeenSent = a.BlanksHasBeenSent,
                                Comment = a.Comment
                            }).ToList()
                    };
                    // The details are sent without waiting, so a failure does not stop the state
                    // update below. The failure is only logged, with the confirmation serialized
                    // to XML in the message so its contents stay in the log.
                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            _qualeRexManager.Execute<ILogUploadDataService>(c =>
                            {
                                c.ConfirmUpload(confirmation);
                            }, useCache: false, timeoutSecond: 120);
                        }
                        catch (Exception ex)
                        {
                            var messageError = XSerializer.SerializeAsXml(confirmation);
                            var message =
                                $"Ошибка подтверждения передачи данных.\n\rНе удалось отправить данные:\n\r{messageError}";
                            _logger.Error(message, ex);
                        }
                    });
                }
                else
	            {
	                // A cancelled check sends false below, so the region records the date as not
	                // confirmed.
	                isConfirm = false;
	            }
	        }
	        // The date is read again from the view; the null check at the top of the method guards
	        // the Value access here.
	        var date = WcfUtility.ExecuteSafetyWcf(
                x => x.SendClientCompleteState(Station.StationId, GetExamDate().Value, isConfirm),
                _regionConnector,
                _logger,
                ViewControl,
                120
            );
            View.PackageComplete(date);
            // A monitor pass that read the state before this change may still show it: the
            // monitor reads it again.
            _fileUploaderMonitor.ForceUpdate();
        }

        /// <summary>
        /// Refreshes the list and authorization state for the new date, and records the date in the
        /// selected-exam helper. It then starts the monitor that reports the date's completion
        /// state.
        /// </summary>
        private void View_OnExamSelected()
        {
            FillForm();
            RefreshAuthorizedState();
            // RefreshConfirmState shows the completion state again when the monitor raises its
            // event.
            View.DisablePackageComplete();
            
            _selectedExamHelper.SelectedExam = GetExamDate();
            _fileUploaderMonitor.Start();
        }

        /// <summary>
        /// With no files chosen, a message closes after five seconds. Otherwise UploadFilesTask
        /// reads the files on a pool thread while the progress dialog is shown. _customDialog is
        /// assigned before the task starts so the task can update and close it.
        /// </summary>
        private void View_OnUploadFiles(string[] files, string commentFiles)
        {
            var wrapper = new WindowWrapper(ViewControl.Handle);
            _customDialog = new DialogWindow();

            if (files == null || !files.Any())
            {
                 _customDialog.ShowDlg(wrapper, "Необходимо выбрать файлы для передачи", CustomDialogResult.Ok, TimeSpan.FromSeconds(5));
                return;
            }

            TaskPool.RunTask(() => UploadFilesTask(files, commentFiles));
            _customDialog.ShowDlg(wrapper, "Подготовка, идет чтение файлов", CustomDialogResult.Ok);
        }

	    /// <summary>
	    /// The voice files and comment are not used here; the list is only refreshed.
	    /// </summary>
	    private void View_OnUploadVoiceFiles(IEnumerable<FileTransferInfo> dataVoice, string comment)
        {
            FillForm();
        }

        private void _connectorChecker_OnConnectionChange(ServerConnectionState state)
        {
            ViewControl.DoInvoke(
                () =>
                {
                    View.ConnectionStatus = state;
                }
            );
        }

        /// <summary>
        /// Uploader events may come from other threads, so each view update is marshalled to the UI
        /// thread.
        /// </summary>
        private void _uploader_OnFileInfoChange(FileTransferInfo task)
        {
            ViewControl.DoInvoke(
                () => View.UpdateTask(task)
            );
        }

        private void View_OnRefresh()
        {
            _fileUploaderMonitor.ForceUpdate();
        }

        /// <summary>
        /// Only FileTransferInfo items are started; other ITransferInfo types are skipped. The
        /// status is set to Sending before the queue receives the task.
        /// </summary>
        private void View_OnStart(IEnumerable<ITransferInfo> tasks)
        {
            foreach (var task in tasks)
            {
                var fileTask = task as FileTransferInfo;
                if (fileTask != null)
                {
                    task.SetTransferStatus(FileTransferStatus.Sending);
                    _uploader.RunTask(fileTask);
                }
            }

            FillForm();
        }

        /// <summary>
        /// Like View_OnStart, this only acts on FileTransferInfo items, marking each Stopped before
        /// asking the queue to stop it.
        /// </summary>
        private void View_OnStop(IEnumerable<ITransferInfo> tasks)
        {
            foreach (var task in tasks)
            {
                var fileTask = task as FileTransferInfo;
                if (fileTask != null)
                {
                    task.SetTransferStatus(FileTransferStatus.Stopped);
                    _uploader.StopTask(fileTask);
                }
            }

            FillForm();
        }

        /// <summary>
        /// After the user confirms, each selection is looked up by key, and keys not in the
        /// datasource are skipped. Removal from the upload queue runs on a pool thread, while the
        /// file is deleted from disk and the record is marked Delete right away. Datasource.Flush
        /// runs once after the loop, followed by the list refresh.
        /// </summary>
        private void View_OnDelete(IEnumerable<ITransferInfo> tasks)
        {         
            _customDialog = new DialogWindow();
            var wrapper = new WindowWrapper(ViewControl.Handle);
            var result = _customDialog.ShowDlg(wrapper, "Вы действительно хотите удалить выбранные бланки из ППЭ", CustomDialogResult.OkCancel);
            if (result == CustomDialogResult.Ok)
            {
                foreach (var task in tasks)
                {
                    var fileTask = Datasource.Get<FileTransferInfo>(x => x.Key == task.Key);
                    if (fileTask != null)
                    {
                        TaskPool.WorkItem(state =>
                        {
                            var taskToDelete = state as FileTransferInfo;
                            _uploader.DeleteTask(taskToDelete);
                        }, fileTask);
                        _fileService.Delete(fileTask.Path);
                        task.SetSystemStatus(FileSystemStatus.Delete);
                    }
                }
                Datasource.Flush();
                FillForm();
            }
        }

        /// <summary>
        /// Runs when the step is shown. It sets the voice answers section from the region's source
        /// settings and starts connection checking. It then binds the exam dates, shows the current
        /// connection and authorization state, and asks the monitor for a fresh pass.
        /// </summary>
        public override void DisplayStep()
        {
            View.AudioAnswersVisible = RegionSourceManager.GetSourceByRegion(_authorizationHelper.RegionCode).UseVoiceStation;
            _connectorChecker.Start();
            BindForm();
            ViewControl.DoInvoke(() => View.ConnectionStatus = _connectorChecker.State);
            RefreshAuthorizedState();
            _fileUploaderMonitor.ForceUpdate();
        }

        /// <summary>
        /// With no selected date the filter rejects every record, so nothing is uploaded and an
        /// empty list is bound. The query over the GetAll result is deferred, so StartUpload's
        /// worker and BindFileUploaded each evaluate the filter on their own.
        /// </summary>
        private void FillForm()
        {
            DateTime? selectedDate = null;
            ViewControl.DoInvoke(() =>
            {
                if (View.SelectedDate != null)
                {
                    selectedDate = View.SelectedDate;
                }
            });
            var data = Datasource.GetAll<FileTransferInfo>().Where(x => selectedDate != null && x.ExamDate == selectedDate.Value);
            
            StartUpload(data.Where(x => x.FileExist));
            View.BindFileUploaded(data);
        }

        /// <summary>
        /// Runs on a pool thread and checks the connection every three seconds until it reports Ok;
        /// nothing is queued while it waits. Records are then considered oldest CreateDate first,
        /// and only those whose NeedUpload returns true go to the uploader.
        /// </summary>
        private void StartUpload(IEnumerable<FileTransferInfo> data)
        {
            TaskPool.WorkItem(() =>
            {
                while (_connectorChecker.State != ServerConnectionState.Ok)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(3));
                }

                foreach (var task in data.OrderBy(x => x.CreateDate))
                {                    
                    if (task.NeedUpload())
                    {
                        _uploader.Upload(task);
                    }
                }
            });
        }

        private void _uploader_SpeedUpload(float speed)
        {
            ViewControl.DoInvoke(
                () => View.SpeedUpload(speed)
            );
        }

        /// <summary>
        /// Sets the connection status, then shows a modal warning. The warning combines fixed text
        /// listing likely causes with the connector's own message.
        /// </summary>
        private void _regionConnector_OnError(ServerConnectionState state, string message)
        {
            ViewControl.DoInvoke(() =>
            {
                View.ConnectionStatus = state;
            });
            string connectionErrorText = "Не удалось установить соединение с РЦОИ. Обратитесь к техническому специалисту.\nВозможные причины:\n – отсутствие на рабочей станции интернет соединения,\n – не настроен прокси-сервер,\n – доступ закрыт на уровне провайдера по политике безопасности,\n – РЦОИ не готов принимать данные,\n – используется интернетфильтр.";

            Action showError = () =>
            {
                var presenter = AutofacBuilder.Get<ErrorWindowPresenter>();
                presenter.SetMessage(connectionErrorText, ErrorState.Warning);
                presenter.SetError(message);
                FormViewer.ShowModal(ViewControl, presenter.ViewControl, "Ошибка");
            };
            ViewControl.DoInvoke(showError);
        }
        /// <summary>
        /// Reflects the connector's reported state in the view on the UI thread.
        /// </summary>
        private void _regionConnector_OnCallBack(ServerConnectionState state)
        {
            ViewControl.DoInvoke(() =>
            {
                View.ConnectionStatus = state;
            });
        }

        /// <summary>
        /// Runs on a pool thread. A first pass reads every file's metadata and hash into new
        /// records, noting stored records with the same hash. After the optional package check, a
        /// second pass reads each file fully, saves its record and deletes the older duplicates. If
        /// no date is selected it returns before FillForm.
        /// </summary>
        private void UploadFilesTask(string[] files, string commentFiles)
        {
            var examDate = GetExamDate();
            if (examDate == null) return;

            var validatePackage = RegionSourceManager.GetSourceByRegion(Station.RegionCode).ValidatePackage;

            var result = new List<FileTransferInfo>();
            try
            {
                // Auditorium exams are loaded only when the region validates packages; otherwise
                // auditorium mapping gets an empty list.
                var auditoriumExams = validatePackage
                ? _auditoriumExamsCache.GetAuditoriumExams(Station.RegionCode, Station.StationCode, examDate.Value)
                : new List<AuditoriumExam>();

                var existingPackages = new List<FileTransferInfo>();
                foreach (var file in files)
                {
                    // Each file's name is shown in the progress dialog before it is read.
                    ViewControl.DoInvoke(() =>
                    {
                        _customDialog.Buttons = CustomDialogResult.Ok;
                        _customDialog.Message = "Чтение файла\n\r" + new FileInfo(file).Name;
                    });

                    using (var input = new FileStream(file, FileMode.Open, FileAccess.Read))
                    {
                        var metaData = _dataPackageSerialiser.ReadDataPackageMetadata(input);
                        var hash = input.GetMd5Hash();
                        // The MD5 hash is the record's identity; a stored record with the same
                        // hash is kept aside and replaced after the save.
                        var existingPackage = Datasource.Get<FileTransferInfo>(x => x.Hash == hash);
                        if (existingPackage != null) existingPackages.Add(existingPackage);
                        // ExamDate must be in day.month.year form with two-digit day and month and
                        // a four-digit year; any other format throws a FormatException, handled by
                        // the general catch. A package without auditorium data gets an empty
                        // auditory list.
                        var fileTransferInfo = new FileTransferInfo(hash)
                        {
                            File = file,
                            CommentPPE = commentFiles,
                            TypeFile = metaData.File,
                            CreateDate = metaData.CreateDate,
                            ExamDate = DateTime.ParseExact(metaData.ExamDate, "dd.MM.yyyy", System.Globalization.CultureInfo.InvariantCulture),
                            SubjectCode = metaData.SubjectCode,
                            SubjectName = metaData.SubjectName,
                            RegionCode = metaData.RegionCode,
                            MsuCode = metaData.MsuCode,
                            StationCode = metaData.StationCode,
                            Auditory = metaData.Auditorium?.ToDto(auditoriumExams).ToList() ?? new List<FileTransferInfoAuditory>()
                        };
                        result.Add(fileTransferInfo);
                    }
                }
                // The progress dialog closes before any check dialog appears.
                ViewControl.DoInvoke(()=> _customDialog.Close());

            
                var dialogResult = DialogResult.Cancel;
                var commonDialbackFiles = result.Where(p => p.TypeFile == TypeFile.Dialback);
                // The check runs only when the region enables it and at least one Dialback file
                // was read; a batch without Dialback files is saved without asking.
                validatePackage = validatePackage && commonDialbackFiles.Any();
                if (validatePackage)
                {
                    var dlg = new ValidatePackageForm(commonDialbackFiles, auditoriumExams, examDate.Value, Station.StationCode);
                    // The form is shown on the UI thread; dialogResult is captured from the
                    // closure and stays Cancel unless the user accepts. On OK, the responsible
                    // person and each exam's missing auditories and note are logged.
                    ViewControl.DoInvoke(() =>
                    {
                        dialogResult = dlg.ShowDialog(ViewControl);
                        if (dialogResult == DialogResult.OK)
                        {
                            var exams = dlg.Exams;
                            var responsible = dlg.Responsible;
                            var msg = string.Join("\n", exams.Select(e =>
                                string.Format("{0}: аудитории, отсутствующие в пакетах - {1}, примечание - {2}",
                                    e.Subject, string.IsNullOrEmpty(e.ExcludedAuditories) ? "нет" : e.ExcludedAuditories, e.Note)));
                            _logger.Info(
                                "Проверка комплектности пакетов.\nОтветственный {0}\nДата экзамена {1:dd.MM.yyyy}\n{2}",
                                responsible, examDate, msg);
                        }
                        dlg.Dispose();
                    });
                }
                if (!validatePackage || dialogResult == DialogResult.OK)
                {
                    // Older records with the same hash are deleted only after the user has
                    // accepted the check (or no check was needed), each once its replacement is
                    // saved. Cancelling the dialog, or a file that fails to read, leaves the
                    // existing records untouched.
                    foreach (var info in result)
                    {
                        using (var input = new FileStream(info.File, FileMode.Open, FileAccess.Read))
                        {
                            // The whole file is loaded into memory as a byte array. A file too
                            // large for this raises the OutOfMemoryException handled below, and
                            // files earlier in the loop stay saved.
                            info.LoadFile(input.ReadFully());
                            Datasource.Save(info);
                        }
                        foreach (var existingPackage in existingPackages.Where(x => x.Hash == info.Hash))
                        {
                            Datasource.Delete(existingPackage);
                        }
                    }
                }
            }
            catch (OutOfMemoryException ex)
            {
                // Memory and serialization failures both close the progress dialog, log the error
                // and report the file as possibly in the wrong format.
                ViewControl.DoInvoke(() => _customDialog.Close());
                _logger.Error(ex, true);
                Action showError = () =>
                {
                    var presenter = AutofacBuilder.Get<ErrorWindowPresenter>();
                    presenter.SetError(ex.Message);
                    presenter.SetMessage("Ошибка чтения файла.\n\rУбедитесь, что вы загружаете файл правильного формата", ErrorState.Error);
                    FormViewer.ShowModal(ViewControl, presenter.ViewControl, "Ошибка");
                };
                ViewControl.DoInvoke(showError);
            }
            catch (SerializationException ex)
            {
                ViewControl.DoInvoke(() => _customDialog.Close());
                _logger.Error(ex, true);
                Action showError = () =>
                {
                    var presenter = AutofacBuilder.Get<ErrorWindowPresenter>();
                    presenter.SetError(ex.Message);
                    presenter.SetMessage("Ошибка чтения файла.\n\rУбедитесь, что вы загружаете файл правильного формата", ErrorState.Error);
                    FormViewer.ShowModal(ViewControl, presenter.ViewControl, "Ошибка");
                };
                ViewControl.DoInvoke(showError);
            }
            catch (Exception ex)
            {
                ViewControl.DoInvoke(() => _customDialog.Close());
                _logger.Error(ex, true);
                // For any other failure, the inner exception's message is shown when there is one,
                // because it usually names the real cause.
                Action showError = () =>
                {
                    var presenter = AutofacBuilder.Get<ErrorWindowPresenter>();
                    presenter.SetMessage("В процессе передачи возникла ошибка общего вида\n\rПодробности см лог", ErrorState.Warning);
                    presenter.SetError(ex.InnerException == null ? ex.Message : ex.InnerException.Message);
                    FormViewer.ShowModal(ViewControl, presenter.ViewControl, "Ошибка");
                };
                ViewControl.DoInvoke(showError);                
            }
            // Every path through the try, successful or failed, ends by refreshing the list for
            // the selected date.
            FillForm();
        }

        /// <summary>
        /// With no argument it uses the application's current exam dates. It selects today if today
        /// is in the list, otherwise the earliest later date; with only past dates the selection is
        /// left as it is. For example, with dates yesterday, today+2 and today+5, today+2 is
        /// selected.
        /// </summary>
        private void BindForm(IEnumerable<DateTime> examDates = null)
        {
            var dates = examDates == null ? _applicationMessage.ExamDates : examDates;
            ViewControl.DoInvoke(
                () =>
                {
                    View.BindExamDates(dates.ToArray());
                    var nowDate = DateTime.Now.Date;
                    if (dates.Contains(nowDate))
                    {
                        View.SelectedDate = nowDate;
                    }
                    else if (dates.Any(d => d > nowDate))
                    {
                        View.SelectedDate = dates.Where(d => d > nowDate).Min();
                    }
                }
            );
            FillForm();
        }
    }
}
