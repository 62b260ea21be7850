/*
 * Shows the full packages that match the selected exam dates, downloads them, saves them to a
 * removable drive and reports their status to the service. The constructor wires view events,
 * application messages, connection events and the package request monitor. DisplayStep starts the
 * monitor, binds exam dates, updates connection and authorization state, then fetches the list in
 * the background. Each monitor refresh sorts the packages, cancels every waiting package except
 * the first, restarts the download queue and stores the list. The FullPackages setter then redraws
 * the view, filtered by the selected dates.
 */
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.CommonConstants;
using Evvetia.Common.Dialog;
using Evvetia.Common.Extensions;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;
using Evvetia.Common.MVP;
using Evvetia.Common.MVP.Presenters;
using Evvetia.Common.Services;
using Evvetia.Compress;
using Evvetia.Compress.Sources;
using Evvetia.DataTransfer;
using Evvetia.Extension;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Files.Core;
using Files.Core.Dir;
using StationClient.Core.Core;
using StationClient.Core.Core.Download;
using StationClient.Core.Core.Upload;
using StationClient.Core.Connectors;
using StationClient.Core.CheckConnectors;
using StationClient.Core.MVP.Interfaces.UploadKey;
using StationClient.Core.MVP.Views.DownloadFullPackages;
using StationClient.Core.Utils;

namespace StationClient.Core.MVP.Presenters.DownloadFullPackages
{
    /// <summary>
    /// Handlers run both from UI events and from background callbacks, so GetExamDate, BindForm,
    /// DisplayStep and the save continuation reach the view through ViewControl.DoInvoke.
    /// </summary>
    public class DownloadFullPackagesPresenter : BasePresenter<IDownloadFullPackagesView>
    {
        private ClientConnectors.ServiceInterfaces.IFullPackages _fullPackagesService;
        /// <summary>
        /// The service is resolved from AutofacBuilder while the field is null or a NullProxy, and
        /// on each access until then; after that the resolved instance is cached.
        /// </summary>
        private IFullPackages FullPackagesService =>
            _fullPackagesService is NullProxy || _fullPackagesService == null
                ? _fullPackagesService = AutofacBuilder.Get<IFullPackages>()
                : _fullPackagesService;
        /// <summary>
        /// FillForm reads this field directly; assign through FullPackages so the view is redrawn.
        /// </summary>
        private FullPackageDto[] _fullPackages;
        private readonly IQualeRexManager _qualeRexManager;
        private readonly ILogger _logger;
        private readonly IFileDownloadClient _fileDownloadClient;
        private readonly IApplicationMessage _applicationMessage;
        private readonly IFullPackageRequestMonitor _packageRequestMonitor;
        private readonly IAuthorizationHelper _authorizationHelper;
        private readonly FileDownloadQueue _fileDownloadPackageQueue;
        private readonly Enviroment _enviroment;
        /// <summary>
        /// Holds the progress dialog of the latest save; a new save replaces it and its task
        /// continuation closes it.
        /// </summary>
        private ProgressDialogWindow _customDialog;
        private readonly string _fullPackagesFolderName;

        private FullPackageDto[] FullPackages
        {
            get => _fullPackages;
            // Every assignment redraws the list, including the empty arrays used to clear it.
            set
            {
                _fullPackages = value;
                FillForm();
            }
        }

        public DownloadFullPackagesPresenter(
            IDownloadFullPackagesView view,
            IDatasourceService datasource,
            IQualeRexManager qualeRexManager,
            FileDownloadQueue fileDownloadPackageQueue,
            ILogger logger,
            IFileDownloadClient fileDownloadClient,
            IApplicationMessage applicationMessage,
            IFullPackageRequestMonitor packageRequestMonitor,
            IAuthorizationHelper authorizationHelper,
            Enviroment enviroment,
            ICommonConstants commonConstants) : base(view, datasource)
        {
            _qualeRexManager = qualeRexManager;
            _logger = logger;
            _fileDownloadClient = fileDownloadClient;
            _fileDownloadPackageQueue = fileDownloadPackageQueue;
            View.Load += View_Load;
            View.OnDownloadEm += View_OnDownloadEm;
            View.OnSavedEm += ViewOnOnSavedEm;
            View.OnExamSelected += View_OnExamSelected;
            View.OnRefreshClick += ViewOnOnRefreshClick;
            _enviroment = enviroment;
            _applicationMessage = applicationMessage;
            _packageRequestMonitor = packageRequestMonitor;
            // The event passes the new dates to BindForm, which rebinds the date selector.
            _applicationMessage.ExamDatesChange += BindForm;
            _authorizationHelper = authorizationHelper;
            // RefreshAuthorizedState also stops the download queue when the station is no longer
            // authorized or connected.
            applicationMessage.AuthorizationChange += RefreshAuthorizedState;
            _qualeRexManager.OnConnectionStateChanged += _checkConnector_OnConnectionChange;
            _qualeRexManager.OnFullPackageAdressChange += _qualeRexManager_OnFullPackageAdressChange;
            // Forwards per-file transfer progress from the queue to the view, with the last chunk
            // received.
            _fileDownloadPackageQueue.OnFileInfoChange += (dto, lastUploadChunk) => { View.UpdateTransferFile(dto, _enviroment, lastUploadChunk); };
            _fullPackagesFolderName = commonConstants.FullPackagesFolderName;
            // Leaving the view stops polling; DisplayStep starts it again.
            View.OnBack += _packageRequestMonitor.Stop;
            _packageRequestMonitor.PackageRequestRefresh += dtos =>
            {
                // OrderByDescending on a bool puts true first, so packages not yet Loaded come
                // first, then the earliest exam date, then the largest file. A WaitingLoad package
                // for day 5 therefore sorts ahead of a Loaded one for day 1.
                var sortedDtos = dtos
                    .OrderByDescending(x => x.Status != FullPackageStatuses.Loaded)
                    .ThenBy(x => x.ExamDate)
                    .ThenByDescending(x => x.FileLength)
                    .ToArray();

                if (sortedDtos.Length > 1)
                {
                    // Only the first WaitingLoad package in sorted order keeps waiting. With three
                    // waiting packages, the second and third become LoadCancel both locally and on
                    // the service.
                    sortedDtos.Where(x => x.Status == FullPackageStatuses.WaitingLoad)
                        .Skip(1)
                        .Do(x =>
                        {
                            x.Status = FullPackageStatuses.LoadCancel;
                            // A failed service call is only logged; the local status and the info
                            // log entry change anyway.
                            SafeExecute(() =>
                            {
                                var fullPackageArgument = new FullPackageArgument
                                {
                                    RegionCode = _authorizationHelper.RegionCode,
                                    StationCode = _authorizationHelper.StationCode,
                                    FullPackageNumber = x.Number
                                };

                                return FullPackagesService.ChangeStatus(fullPackageArgument,
                                    FullPackageStatuses.LoadCancel);
                            });

                            _logger.Info(
                                $"Изменили статус на {FullPackageStatuses.LoadCancel.ToString()} у пакета  {Path.GetFileName(x.PackagePath)}");
                        });
                }

                // The running tasks are stopped before every sorted package is queued again, so
                // the queue follows the new order.
                _fileDownloadPackageQueue.StopTasks();

                sortedDtos.Do(x => { _fileDownloadPackageQueue.RunTask(x); });
                // Stores the list in the order the monitor delivered it; the setter redraws the
                // view.
                FullPackages = dtos;
            };
        }

        private void _qualeRexManager_OnFullPackageAdressChange(string address, ServerConnectionState state)
        {
            // If the call throws, SafeExecute passes the default value of its result type as the
            // connection state.
            var eMConnection = SafeExecute(() => FullPackagesService.ClientCanConnect());
            // With no helper, IsAuthorized == true gives false and IsReserve != false gives true,
            // the same as in RefreshAuthorizedState.
            View.RefreshControlsState(_authorizationHelper?.IsAuthorized == true, _authorizationHelper?.IsReserve != false, eMConnection);
        }

        /// <summary>
        /// Catches any exception, logs only its message and returns default(T). Callers cannot tell
        /// a failure from a real default result; a result compared with FullPackageResult.Success
        /// counts as a failure unless Success is the default.
        /// </summary>
        private T SafeExecute<T>(Func<T> func)
        {
            try
            {
                return func();
            }
            catch (Exception e)
            {
                _logger.Error(e.Message);
                return default(T);
            }
        }

        private void ViewOnOnRefreshClick()
        {
            RefreshForm();
        }

        private void ViewOnOnSavedEm(FullPackageItem fullPackageItem)
        {
            _logger.Info($"Сохраняем пакеты по заявке по заявке {fullPackageItem.Number}");
            var dlg = new SelectDriveDialog();
            if (dlg.ShowDialog(ViewControl) == DialogResult.OK)
            {
                // With no drive chosen, the method returns before copying anything or changing the
                // status.
                if (string.IsNullOrEmpty(dlg.SelectedDrive)) return;
                var hasError = false;
                if (fullPackageItem != null)
                {
                    // Drive root, then the configured full packages folder, then the package file
                    // name. Only the non-Pdf branch uses this path.
                    var path = Path.Combine(
                        new DriveInfo(dlg.SelectedDrive).Name, 
                        _fullPackagesFolderName,
                        Path.GetFileName(fullPackageItem.PackagePath));
                    try
                    {
                        // Any earlier progress dialog is closed before a new one replaces it.
                        if (_customDialog != null)
                        {
                            _customDialog.Close();
                        }
                        // Wraps the view's window handle so the progress dialog is shown with the
                        // view as its owner.
                        var owner = new WindowWrapper(ViewControl.Handle);
                        // The new dialog is in the field before the task starts, so the
                        // ContinueWith closes this one even when the task ends first.
                        _customDialog = new ProgressDialogWindow();
                        TaskPool.RunTask(() =>
                           {
                               try
                               {
                                   // For a Pdf package, the service supplies the archive name and
                                   // password. The stored archive is unzipped into a folder at the
                                   // root of the selected drive, named after the archive without
                                   // its extension; "archive.zip" on "E:\" gives "E:\archive".
                                   if (fullPackageItem.FullPackageType == FullPackageType.Pdf)
                                   {
                                       var pdfArchivesDto = FullPackagesService.GetPdfArchivesDto(fullPackageItem.Number);
                                       var outputDirectory = Path.Combine(dlg.SelectedDrive,
                                           Path.GetFileNameWithoutExtension(pdfArchivesDto.FileName));
                                       CheckDirectory.CheckExistDirectory(outputDirectory, true);

                                       CompressFiles.ZipDeCompress(new DecompressArgument()
                                       {
                                           Password = pdfArchivesDto.Password,
                                           Source = new ZipFileSource(
                                               GetPackagePath(fullPackageItem.Number, fullPackageItem.FullPackageType)),
                                           OutputDirectory = outputDirectory
                                       });
                                   }
                                   else
                                   {
                                       // For other types, the stored package file named by its
                                       // number is copied to the drive path built above.
                                       FileManager.SaveFile(path,
                                           GetPackagePath(fullPackageItem.Number, fullPackageItem.FullPackageType));
                                   }
                               }
                               catch (Exception e)
                               {
                                   // This flag is set on the worker task and read by the code
                                   // after ShowDlg, which chooses the message and decides whether
                                   // the status is changed.
                                   hasError = true;
                                   _logger.Error(e, true);
                               }
                           })
                           .ContinueWith(t =>
                           {
                               if (_customDialog != null)
                               {
                                   ViewControl.DoInvoke(_customDialog.Close);
                               }
                           });
                        _customDialog.ShowDlg(owner, "Идет сохранение ЭМ...");
                    }
                    catch (Exception ex)
                    {
                        // Errors while closing, creating or showing the dialogs are shown to the
                        // user and block the status change.
                        hasError = true;
                        MessageBox.Show(ViewControl, ex.Message);
                    }

                    // The result text differs for Pdf archives and internet packages; the icon and
                    // caption follow hasError.
                    if (fullPackageItem.FullPackageType == FullPackageType.Pdf)
                    {
                        MessageBox.Show(ViewControl,
                            hasError
                                ? "При сохранении Резервных ЭМ возникла ошибка. \nПроверьте флеш-накопитель и повторите сохранение."
                                : "Резервные ЭМ успешно сохранены на флеш-накопитель.",
                            hasError ? "Операция выполнена с ошибками" : "Операция выполнена успешно",
                            MessageBoxButtons.OK, hasError ? MessageBoxIcon.Error : MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(ViewControl,
                            hasError
                                ? "При сохранении интернет-пакета с ЭМ возникла ошибка. \nПроверьте флеш-накопитель и повторите сохранение."
                                : "Интернет-пакет с ЭМ успешно сохранен на флеш-накопитель.",
                            hasError ? "Операция выполнена с ошибками" : "Операция выполнена успешно",
                            MessageBoxButtons.OK, hasError ? MessageBoxIcon.Error : MessageBoxIcon.Information);
                    }


                    if (!hasError)
                    {
                        _logger.Info($"Сохранили пакеты по заявке по заявке {1} файлов");
                    }

                    if (hasError)
                    {
                        _logger.Info("При сохранении интернет-пакета с ЭМ возникла ошибка. \nПроверьте флеш-накопитель и повторите сохранение.");
                    }

                    // On any error the package keeps its status and the list is not refreshed.
                    if (hasError) return;
                }

                // Marks the package as Saved, sending its number and type. A failed call yields
                // the default result, which is logged as unsuccessful.
                var result = SafeExecute(() =>
                {
                    var fullPackageArgument = new FullPackageArgument
                    {
                        RegionCode = _authorizationHelper.RegionCode,
                        StationCode = _authorizationHelper.StationCode,
                        FullPackageNumber = fullPackageItem.Number,
                        FullPackageType = fullPackageItem.FullPackageType
                    };
                    return FullPackagesService.ChangeStatus(fullPackageArgument, FullPackageStatuses.Saved);
                });

                _logger.Info($"Изменили статус на {FullPackageStatuses.Saved.ToString()} у пакета  {Path.GetFileName(fullPackageItem.PackagePath)}, {(result == FullPackageResult.Success ? "успешно" : "безуспешно")}");

                // The list is reloaded only after a successful status change, so the view shows
                // the new Saved state.
                if (result == FullPackageResult.Success)
                {
                    RefreshForm();
                }
            }
        }

        private void View_OnDownloadEm(FullPackageItem fullPackageItem)
        {
            // Only the local status changes here; the queue does the download and the service is
            // not called.
            fullPackageItem.FullPackage.Status = FullPackageStatuses.WaitingLoad;
            _fileDownloadPackageQueue.RunTask(fullPackageItem.FullPackage);
        }

        /// <summary>
        /// Pdf archives come from the PdfArchives folder and other types from PackagesFolderStore,
        /// with the package number as the file name; package 17 of a non-Pdf type maps to
        /// PackagesFolderStore\17.
        /// </summary>
        public string GetPackagePath(int fullPackageNumber, FullPackageType fullPackageType)
        {
            return Path.Combine(fullPackageType == FullPackageType.Pdf
                ? _enviroment.PdfArchives
                : _enviroment.PackagesFolderStore, fullPackageNumber.ToString());
        }

        private void RefreshAuthorizedState()
        {
            RefreshAuthorizedState(_authorizationHelper?.IsAuthorized);
        }

        private void RefreshAuthorizedState(bool? isAuthorized)
        {
            var emConnection = _fileDownloadClient.EmConnection;
            // Stops all downloads when authorization is unknown or false, or when the EM
            // connection is not exactly Connected.
            if (!isAuthorized.HasValue ||
                !isAuthorized.Value ||
                emConnection != ServerConnectionState.Connected)
            {
                _fileDownloadPackageQueue.StopTasks();
            }

            // A null authorization value counts as not authorized, and a missing helper counts as
            // reserve.
            View.RefreshControlsState(isAuthorized.HasValue && isAuthorized.Value, _authorizationHelper == null || _authorizationHelper.IsReserve, emConnection);
        }

        private void FillForm()
        {
            // Reads the selected dates through DoInvoke, so this method can run from the
            // background task in RefreshForm.
            var examDate = GetExamDate();

            if (_fullPackages == null)
            {
                // A null list clears the view.
                View.RefreshList(null);
                return;
            }

            // Keeps only packages whose ExamDate equals one of the selected dates; with no
            // selection, or a null one, the list shown is empty.
            View.RefreshList(_fullPackages.Select(x => new FullPackageItem(x, View.Control, _enviroment))
                .Where(x => examDate != null && examDate.Any(y => y == x.ExamDate)).ToList());
        }

        private void RefreshForm()
        {
            // The fetch runs off the UI thread. A list is requested only when dates are selected
            // and the station is authorized and not in reserve mode; otherwise the list is
            // emptied.
            Task.Run(() =>
            {
                var examDate = GetExamDate();
                if (examDate != null && examDate.Any())
                {
                    if (_authorizationHelper != null && _authorizationHelper.IsAuthorized && !_authorizationHelper.IsReserve)
                    {
                        var fullPackageArgument = new FullPackageArgument
                        {
                            RegionCode = _authorizationHelper.RegionCode,
                            StationCode = _authorizationHelper.StationCode,
                        };

                        var fullPackages = _fileDownloadClient.GetFullPackageDto(fullPackageArgument);
                        if (fullPackages != null)
                        {
                            // If any response reports PaperIdNotFound, all responses are
                            // discarded, the list is emptied and the user is told the station code
                            // is unknown.
                            if (fullPackages.Any(x => x.ErrorType == FullPackageResult.PaperIdNotFound))
                            {
                                FullPackages = new FullPackageDto[0];
                                ViewControl.DoInvoke(() => MessageBox.Show(ViewControl,
                                    "Сведения о ППЭ отсутствуют на федеральном портале. Получение пакетов с ЭМ невозможно.\n"
                                    + "Укажите корректный код ППЭ в настройках станции. Если код ППЭ указан правильно, обратитесь на горячую линию.",
                                    "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error));
                            }
                            else if (fullPackages.Where(x => x.ReturnValue != null).SelectMany(x => x.ReturnValue).Any())
                            {
                                // Joins the ReturnValue arrays of all responses. When they are all
                                // null or empty, or the whole response is null, FullPackages is
                                // not reassigned and the view keeps its previous list.
                                FullPackages = fullPackages
                                    .Where(x => x.ReturnValue != null)
                                    .SelectMany(x => x.ReturnValue).ToArray();
                            }
                        }
                    }
                    else
                    {
                        FullPackages = new FullPackageDto[0];
                    }

                }
                else
                {
                    FullPackages = new FullPackageDto[0];
                }
            });
        }

        private void View_OnExamSelected(DateTime[] selectedDate)
        {
            // FillForm reads the selection back from the view through GetExamDate.
            FillForm();
        }

        private DateTime[] GetExamDate()
        {
            // Starts as an empty array; DoInvoke then replaces it with View.SelectedDate, which
            // callers still check for null.
            var examDate = new DateTime[0];
            ViewControl.DoInvoke(() =>
            {
                examDate = View.SelectedDate;
            });
            return examDate;
        }

        public override void DisplayStep()
        {
            // Order matters: polling starts first, then the dates are bound, so RefreshForm can
            // read a selection. Connection and authorization state follow, and the list fetch
            // comes last.
            _packageRequestMonitor.Start();
            BindForm();
            ViewControl.DoInvoke(() =>
            {
                View.ConnectionStatus = _qualeRexManager.State;
            });
            RefreshAuthorizedState();
            RefreshForm();
        }

        private void _checkConnector_OnConnectionChange(object sender, FederalConnectionStateChangedEventArgs e)
        {
            // Re-checks whether the client can reach the package service and updates the controls,
            // the same way an address change does.
            var eMConnection = SafeExecute(() => FullPackagesService.ClientCanConnect());
            View.RefreshControlsState(_authorizationHelper?.IsAuthorized == true,  _authorizationHelper?.IsReserve != false, eMConnection);
        }

        private void View_Load(object sender, EventArgs e)
        {
            // Shows Connecting until DisplayStep sets the manager's actual state.
            View.ConnectionStatus = ServerConnectionState.Connecting;
        }
        private void BindForm(IEnumerable<DateTime> examDates = null)
        {
            // With no argument the application's current exam dates are bound; the ExamDatesChange
            // event passes the new dates.
            var dates = examDates == null ? _applicationMessage.ExamDates : examDates;
            ViewControl.DoInvoke(() => View.BindExamDates(dates.ToArray()));
        }
    }
}
