/*
 * Drives the screen where a station requests EM packages for a chosen exam date, receives them and
 * copies them to a removable drive. View events, application messages, connection changes and the
 * package request monitor all lead into FillForm and RefreshAuthorizedState. FillForm reloads the
 * request list from the server, and RefreshAuthorizedState enables controls from the
 * authorization, reserve and connection state. Requests that the monitor reports as New,
 * InProcessing or CommutationProcessed are handed to the download queue, whose progress is pushed
 * back to the view. Selecting a date runs FillForm and then starts the monitor for that date.
 * Saving copies the downloaded packages to a drive and moves the request to
 * StationCommissionCreated only if every copy succeeded.
 */
using ClientConnectors.Connectors;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.ServiceInterfaces;
using InvoicesArg = ClientConnectors.ServiceInterfaces.InvoicesArg;
using Files.Core;
using Evvetia.Common;
using Evvetia.Common.Dialog;
using Evvetia.Common.Extensions;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;
using Evvetia.Common.MVP.Presenters;
using Evvetia.Common.Services;
using Evvetia.Common.WMI;
using Evvetia.DataTransfer;
using Evvetia.Entities.Packages;
using Evvetia.Extension;
using StationClient.Core.CheckConnectors;
using StationClient.Core.Core;
using StationClient.Core.Core.Download;
using StationClient.Core.Core.Upload;
using StationClient.Core.DataInit;
using StationClient.Core.MVP.Interfaces;
using StationClient.Core.MVP.Interfaces.UploadKey;
using StationClient.Core.MVP.Views.DownloadEm;
using StationClient.Core.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evvetia.Common.CommonConstants;
using Evvetia.Crypto.Interfaces;
using Evvetia.ProtocolEntities;

namespace StationClient.Core.MVP.Presenters.DownloadEM
{
    public class DownloadEmPresenter : BasePresenter<IDownloadEmView>
    {
        private readonly IQualeRexManager _qualeRexManager;
        
        private readonly IScheduleLoaderService _scheduleLoaderService;

        private readonly IWMIEvents _wmiEvents;
        /// <summary>
        /// A second IQualeRexManager, used here only for its State and OnConnectionStateChanged;
        /// every server call in this class goes through _qualeRexManager.
        /// </summary>
        private readonly IQualeRexManager _checkConnector;
        private readonly IApplicationMessage _applicationMessage;
        private readonly ISelectedExamHelper _selectedExamHelper;
        private readonly IPackageRequestMonitor _packageRequestMonitor;
        private readonly IAuthorizationHelper _authorizationHelper;
        private readonly FileDownloadPackageQueue _fileDownloadPackageQueue;
        private readonly ILogger _logger;
        private readonly Enviroment _enviroment;
        private readonly ICommonConstants _commonConstants;
        /// <summary>
        /// Progress dialog of the current save: a save closes any earlier dialog before making a
        /// new one, and the copy task's continuation closes the current one.
        /// </summary>
        private ProgressDialogWindow _customDialog;
        public DownloadEmPresenter(IScheduleLoaderService scheduleLoaderService,
            IDownloadEmView view, IDatasourceService datasource, IQualeRexManager qualeRexManager,
            FileDownloadPackageQueue fileDownloadPackageQueue,
            ILogger logger, IQualeRexManager checkConnector, 
            ISelectedExamHelper selectedExamHelper,
            IApplicationMessage applicationMessage,
            IPackageRequestMonitor packageRequestMonitor, IAuthorizationHelper authorizationHelper, 
            Enviroment enviroment, ICommonConstants commonConstants)
            : base(view, datasource)
        {
            _qualeRexManager = qualeRexManager;
            _scheduleLoaderService = scheduleLoaderService;
            _logger = logger;
            _fileDownloadPackageQueue = fileDownloadPackageQueue;
            View.OnCreateInvoice += View_OnCreateInvoice;
            View.Load += View_Load;
            View.OnDownloadEm += View_OnDownloadEm;
            View.OnSavedEm += ViewOnOnSavedEm;
          
            View.OnExamSelected += View_OnExamSelected;
            View.OnRefreshClick += ViewOnOnRefreshClick;
            _enviroment = enviroment;
            _commonConstants = commonConstants;
            _selectedExamHelper = selectedExamHelper;
            _applicationMessage = applicationMessage;
            _packageRequestMonitor = packageRequestMonitor;
            
            // When the exam dates change, the date list is rebound and a date is reselected; a
            // null argument makes BindForm fall back to _applicationMessage.ExamDates.
            _applicationMessage.ExamDatesChange += BindForm;

            _authorizationHelper = authorizationHelper;
            applicationMessage.AuthorizationChange += RefreshAuthorizedState;
            applicationMessage.IsReserveChange += ApplicationMessage_IsReserveChange;

            _checkConnector = checkConnector;
            _checkConnector.OnConnectionStateChanged += _checkConnector_OnConnectionChange;

            // Download progress from the queue goes straight to the view, together with the
            // environment and the last uploaded chunk.
            this._fileDownloadPackageQueue.OnFileInfoChange += (dto, lastUploadChunk) =>
            {
                View.UpdateTransferFile(dto, _enviroment,lastUploadChunk);
            };
            // Each monitor refresh replaces the whole list, and a null list leaves it untouched.
            // Requests still New, InProcessing or CommutationProcessed are handed to the queue on
            // every refresh, so the same request is passed again on later refreshes until its
            // status moves on.
            _packageRequestMonitor.PackageRequestRefresh += (dtos) =>
            {
                if (dtos != null)
                {
                    View.RefreshList(dtos.Select(x => new EmFileItem(x, ViewControl, _enviroment)).ToList());
                    dtos.Where(x => x.Status == InvoiceInfoStatuses.New || x.Status == InvoiceInfoStatuses.InProcessing || x.Status == InvoiceInfoStatuses.CommutationProcessed).Do(x =>
                    {
                        this._fileDownloadPackageQueue.RunTask(x);
                    });
                }
            };
        }

        private void ViewOnOnRefreshClick()
        {
            FillForm();
        }


        /// <summary>
        /// Offers the exams held on the selected date for a new request; without a selected date
        /// nothing happens.
        /// </summary>
        private void View_OnCreateInvoice()
        {
            var examDate = this.GetExamDate();
            if (examDate != null)
            {


                var exams = this._qualeRexManager.Execute<IKeyService, ExamDto[]>(this.ViewControl, u => u.GetExams());
                // A failed call gives no exams: nothing is offered, as without a date.
                if (exams == null)
                    return;
                // Subject names are matched by code from the schedule; an exam whose code has no
                // matching subject keeps the name it already had.
                var subjects = _scheduleLoaderService.GetSubjects();
                var examsOnDate = exams.Where(x => x.ExamDate == examDate.Value).ToArray();
                foreach (var exam in examsOnDate)
                {
                    var subject = subjects.FirstOrDefault(x => x.Code == exam.SubjectCode);
                    if (subject != null)
                    {
                        exam.SubjectName = subject.Name;
                    }
                }
                // The creator gets only the exams of the selected date, plus the region and
                // station codes of the authorized station.
                var invoiceCreator = new InvoiceCreator(examsOnDate, this._authorizationHelper.RegionCode, this._authorizationHelper.StationCode);
                invoiceCreator.Control.Dock = DockStyle.Fill;
                if (FormViewer.ShowModal(this.ViewControl, invoiceCreator.Control, "Создание заявки", null,
                        null,
                        new Size(800, 600)) ==
                    DialogResult.OK)
                {
                    // Only OK sends the request the creator built; the list below is reloaded in
                    // either case.
                    this._qualeRexManager.Execute<IInvoicePackages>(this.ViewControl, u => u.CreateInvoice(invoiceCreator.InvoiceDtoToCreate));
                }

                FillForm();
            }
        }
     
        /// <summary>
        /// Maps the four StateCommissione package types to their reserve-pack folder names from the
        /// constants; any other type gives null.
        /// </summary>
        private string GetFolderToSave(PackageType packageType)
        {
            switch (packageType)
            {
                case PackageType.StateCommissionePrint:
                    return _commonConstants.ReservePackPrintFolderName;
                case PackageType.StateCommissioneListening:
                    return _commonConstants.ReservePackListeningFolderName;
                case PackageType.StateCommissioneKege:
                    return _commonConstants.ReservePackKegeFolderName;
                case PackageType.StateCommissioneVoiceFiles:
                    return _commonConstants.ReservePackVoiceFolderName;
                default:
                    return null;
            }
        }


        /// <summary>
        /// Copies each package of the request to the chosen drive, then, when all were copied, marks
        /// the request as handed to the commission.
        /// </summary>
        private void ViewOnOnSavedEm(EmFileItem emFileItem)
        {
           
            _logger.Info($"Сохраняем пакеты по заявке по заявке {emFileItem.Invoice.Number}");
            SelectDriveDialog dlg= new SelectDriveDialog();
            if (dlg.ShowDialog(ViewControl) == DialogResult.OK)
            {
                if (!string.IsNullOrEmpty(dlg.SelectedDrive))
                {
                    // The status change below runs only when every package was copied.
                    bool hasError = true;
                    // Without an invoice or package list nothing is copied, no summary is shown,
                    // and hasError stays true, so the status is not changed.
                    if (emFileItem != null && emFileItem.Invoice != null && emFileItem.Invoice.Packages != null)
                    {
                        hasError = false;
                        string path;
                        try
                        {
                            if (_customDialog != null)
                            {
                                _customDialog.Close();
                            }
                            // The wrapper hands the view's window handle to the progress dialog as
                            // its owner.
                            WindowWrapper windowWrapper = new WindowWrapper(this.ViewControl.Handle);
                            // The new dialog is in the field before the task starts, so the
                            // ContinueWith closes this one even when copying ends first.
                            _customDialog = new ProgressDialogWindow();
                            // Copying runs on the task pool; hasError is shared with this method
                            // through the closure and is written from that task.
                            TaskPool.RunTask(() =>
                                {
                                    foreach (var packageItem in emFileItem.Invoice.Packages)
                                    {
                                        var fileName = Path.GetFileName(packageItem.PackagePath);
                                        // The destination is the drive root, then the type's
                                        // folder, then the file name of PackagePath; drive E with
                                        // a package at ...\a.zip gives E:\<folder>\a.zip.
                                        path = Path.Combine(new DriveInfo(dlg.SelectedDrive).Name,
                                            GetFolderToSave(emFileItem.Invoice.PackageType), fileName);
                                        try
                                        {
                                            // The source is read from GetPackagePath using the
                                            // package id as its name, so invoice 17 with package
                                            // id 5 is read from PackagesFolder\17\5; the target is
                                            // overwritten.
                                            FileManager.SaveFile(path, GetPackagePath(emFileItem.Invoice.Number, Path.GetFileName(packageItem.InvoicePackageId.ToString())), true);
                                        }
                                        catch (Exception e)
                                        {
                                            // One failed file does not stop the others; it
                                            // switches the final message to the error version
                                            // and leaves the status as it is.
                                            hasError = true;
                                            this.ViewControl.DoInvoke(() => MessageBox.Show(ViewControl, e.Message));
                                        }
                                    }
                                })
                                .ContinueWith(t =>
                                {
                                    // The dialog is closed through DoInvoke on the view's thread,
                                    // because the continuation does not run on that thread.
                                    if (_customDialog != null)
                                        this.ViewControl.DoInvoke(_customDialog.Close);
                                });
                            // The summary below reads hasError after ShowDlg returns; the copy
                            // task's continuation is what closes this dialog.
                            _customDialog.ShowDlg(windowWrapper, "Идет сохранение архива с ЭМ...");
                        }
                        catch (Exception e)
                        {
                            // A failure while setting up the dialog or the task counts as a failed
                            // save.
                            hasError = true;
                            MessageBox.Show(ViewControl, e.Message);
                        }

                        MessageBox.Show(ViewControl,
                            hasError
                                ? "Не все пакеты с ЭМ успешно сохранены на флеш-накопитель\nПроверьте флеш-накопитель и повторите сохранение."
                                : "Пакеты с ЭМ успешно сохранены на флеш-накопитель.",
                            hasError ? "Операция выполнена с ошибками" : "Операция выполнена успешно",
                            MessageBoxButtons.OK,
                            hasError ? MessageBoxIcon.Error : MessageBoxIcon.Information);
                        _logger.Info(
                            $"Сохранили пакеты по заявке по заявке {emFileItem.Invoice.Packages.Length} файлов");
                    }
                    
                    // Any copy error, or a missing package list, ends here and the request status
                    // is left unchanged.
                    if (hasError)
                        return;
                    // The status change counts as done only when the call returns
                    // FullPackageResult.Ok, and only then is the list reloaded.
                    var result = this._qualeRexManager.Execute<IInvoicePackages, FullPackageResult>(this.ViewControl, x =>
                            x.ChangeInvoiceSatatus(emFileItem.Number, InvoiceInfoStatuses.StationCommissionCreated)) ==
                        FullPackageResult.Ok;
                    _logger.Info("Изменили статус на " + InvoiceInfoStatuses.StationCommissionCreated.ToString() + ", " +
                                 (result ? "успешно" : "безуспешно"));
                    if (result)
                    {
                        FillForm();
                    }
                }
            }
            else
            {
                return;
            }

        }
        /// <summary>
        /// Queues the whole request for download; progress comes back through OnFileInfoChange.
        /// </summary>
        private void View_OnDownloadEm(EmFileItem emFileItem)
        {
            this._fileDownloadPackageQueue.RunTask(emFileItem.Invoice);
        }

        /// <summary>
        /// Local path of a downloaded package: PackagesFolder\&lt;invoice number&gt;\&lt;package
        /// name&gt;, e.g. invoice 17 and name p.zip give PackagesFolder\17\p.zip. Saving and the
        /// cleanup of canceled requests both build their paths with it.
        /// </summary>
        public string GetPackagePath(int invoiceNumber, string packageName)
        {
            return Path.Combine(_enviroment.PackagesFolder, invoiceNumber.ToString(), packageName);
        }
        /// <summary>
        /// With no authorization helper, the state counts as not authorized and as reserve.
        /// </summary>
        private void RefreshAuthorizedState()
        {
            RefreshAuthorizedState(this._authorizationHelper?.IsAuthorized, this._authorizationHelper == null || this._authorizationHelper.IsReserve);
        }
        /// <summary>
        /// A null isAuthorized counts as false, and only a last recorded state of exactly Connected
        /// counts as connected, so Activating and Disconnected both count as not connected.
        /// </summary>
        private void RefreshAuthorizedState(bool? isAuthorized, bool isReserve)
        {
            View.RefreshControlsState(isAuthorized != null && isAuthorized.Value, this._connectionStatus == ServerConnectionState.Connected, isReserve);
        }
        private void RefreshAuthorizedState(bool? isAuthorized)
        {
            var isReserve = (this._authorizationHelper == null || this._authorizationHelper.IsReserve);
            RefreshAuthorizedState(isAuthorized, isReserve);
        }
        /// <summary>
        /// Uses the reserve flag carried by the event instead of reading it from the helper.
        /// </summary>
        void ApplicationMessage_IsReserveChange(bool isReserve)
        {
            RefreshAuthorizedState(this._authorizationHelper?.IsAuthorized, isReserve);
        }
        /// <summary>
        /// Reloads the request list for the selected date. With no date the list is cleared; when
        /// the station is not authorized, or the server call returns null, the current list is left
        /// as it is.
        /// </summary>
        private void FillForm()
        {
            var examDate = this.GetExamDate();
            if (examDate != null)
            {
                if (this._authorizationHelper != null && this._authorizationHelper.IsAuthorized)
                {
                    var invoicesResult = this._qualeRexManager.Execute<IInvoicePackages, FullPackagesResult<InvoiceDto[]>>(this.ViewControl, c => c.GetInvoices(new InvoicesArg()
                    {
                        RegionCode = this._authorizationHelper.RegionCode,
                        StationCode = this._authorizationHelper.StationCode,
                        ExamDate = examDate.Value
                    }));
                    if (invoicesResult != null)
                    {
                        // An unknown station code clears the list and shows an error; any other
                        // error type still goes on to read ReturnValue.
                        if (invoicesResult.ErrorType == FullPackageResult.UnknownStationCode)
                        {
                            View.RefreshList(new List<EmFileItem>());
                            MessageBox.Show(ViewControl, "Сведения о ППЭ отсутствуют на федеральном портале. Получение пакетов с ЭМ невозможно.\nУкажите корректный код ППЭ в настройках станции. Если код ППЭ указан правильно, обратитесь на горячую линию.", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                        else
                        {
                            if (invoicesResult.ReturnValue != null)
                            {
                                // Local files of canceled requests are removed before the new list
                                // is shown.
                                this.RemoveObsoletPackages(invoicesResult.ReturnValue);
                                View.RefreshList(
                                    invoicesResult.ReturnValue.Select(x => new EmFileItem(x, View.Control, _enviroment))
                                            .ToList());
                            }
                        }
                    }

                }
            }
            else
            {
                this.View.RefreshList(new List<EmFileItem>());
            }
        }

        /// <summary>
        /// Deletes the downloaded files of canceled requests, each found at GetPackagePath with the
        /// invoice number and the file name of PackagePath. Packages without a path are skipped,
        /// and a failed delete is ignored so the remaining files are still tried.
        /// </summary>
        private void RemoveObsoletPackages(InvoiceDto[] invoices)
        {

            var canceledInvoices = invoices.Where(x => x.Status == InvoiceInfoStatuses.Canceled).ToArray();
            if (canceledInvoices.Any())
            {
                foreach (var canceledInvoice in canceledInvoices)
                {
                    if (canceledInvoice.Packages != null)
                    {
                        foreach (var package in canceledInvoice.Packages)
                        {
                            if (!string.IsNullOrEmpty(package.PackagePath))
                            {
                                var filePath = this.GetPackagePath(canceledInvoice.Number, Path.GetFileName(package.PackagePath));
                                if (File.Exists(filePath))
                                {
                                    try
                                    {
                                        File.Delete(filePath);
                                    }
                                    catch (Exception e)
                                    {

                                    }
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// The list is loaded before the date is shared and the monitor started; with no date the
        /// helper gets null and the monitor is not started.
        /// </summary>
        private void View_OnExamSelected()
        {
            FillForm();
            var d = this.GetExamDate();
            this._selectedExamHelper.SelectedExam = d;
            if (d != null)
            {
                this._packageRequestMonitor.Start(d.Value);
            }
        }
        /// <summary>
        /// Reads the view's selected date inside ViewControl.DoInvoke and returns the value
        /// captured there.
        /// </summary>
        private DateTime? GetExamDate()
        {
            DateTime? examDate=null;
            this.ViewControl.DoInvoke(() =>
            {
                examDate = View.SelectedDate;
            });
            return examDate;
        }
        /// <summary>
        /// Last known connection state, read by RefreshAuthorizedState; it stays Disconnected until
        /// DisplayStep or a connection event updates it.
        /// </summary>
        ServerConnectionState _connectionStatus = ServerConnectionState.Disconnected;
        /// <summary>
        /// The state is recorded before RefreshAuthorizedState runs, so the controls see the
        /// current connection; the dates are bound before that, which may change the selected date.
        /// </summary>
        public override void DisplayStep()
        {
            this._connectionStatus = _checkConnector.State;
            BindForm();
            this.ViewControl.DoInvoke(() => { View.ConnectionStatus = this._checkConnector.State; });
            RefreshAuthorizedState();
        }
        void _checkConnector_OnConnectionChange(object sender, FederalConnectionStateChangedEventArgs e)
        {
            this._connectionStatus = e.CurrentState;
            RefreshAuthorizedState();
        }
        /// <summary>
        /// The view shows Activating until DisplayStep sets the real state.
        /// </summary>
        private void View_Load(object sender, EventArgs e)
        {
            View.ConnectionStatus = ServerConnectionState.Activating;
        }
        /// <summary>
        /// Binds the given dates, or the application's dates when none are passed, then selects
        /// today if it is listed, otherwise the earliest later date. With today the 10th and dates
        /// 8, 12 and 15, the 12th is selected. With only past dates the selection is left as it is.
        /// </summary>
        private void BindForm(IEnumerable<DateTime> examDates = null)
        {
            
            var dates = (examDates == null) ? _applicationMessage.ExamDates : examDates;
            this.ViewControl.DoInvoke(() =>
            {
               
                View.BindExamDates(dates.ToArray());
                var nowDate = DateTime.Now.Date;
                if (dates.Contains(nowDate))
                {
                    View.SelectedDate = nowDate;
                }
                else
                {
                    if (dates.Any(d => d > nowDate))
                    {
                        var minDate = dates.Where(d => d > nowDate).Min();
                        View.SelectedDate = minDate;
                    }
                }
            });
            
        }
    }
}
