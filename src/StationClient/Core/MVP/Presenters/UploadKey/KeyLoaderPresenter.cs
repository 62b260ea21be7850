/*
 * Drives the key-loading screen. A background loop lists the crypto service's token containers and
 * rebinds the view when the set changes or a rescan is forced; USB changes, form load and
 * DisplayStep wake it early through the shared _handleLock. On authorization the token password is
 * checked and the container loaded, and its certificate goes through _qualeRexManager to request
 * authorization data for the selected exam date. That result leads to saving a main key file,
 * opening the reserve-key form, or showing the report window. Reserve keys requested from that
 * form return through UploadReserveKey_OnGetKey and are saved the same way, and worker threads
 * reach the view through ViewControl.DoInvoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Windows.Forms;
using ClientConnectors.Connectors;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.Entities;
using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Configurations;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.MVP;
using Evvetia.Common.MVP.Presenters;
using Evvetia.Common.Services;
using Evvetia.Common.WMI;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.Interfaces.Entities;
using Evvetia.Crypto.Interfaces.Exceptions;
using Evvetia.DataTransfer;
using StationClient.Core.CheckConnectors;
using StationClient.Core.Core;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Interfaces.UploadKey;
using StationClient.Core.MVP.Presenters.UploadKey.KeyRequests;
using StationClient.Core.Utils;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Files.Core;
using Evvetia.Common.Extensions;
using Evvetia.Extension;
using FP.UrlManagement;
using Evvetia.Common.MVP.Interfaces;

namespace StationClient.Core.MVP.Presenters.UploadKey
{
    /// <summary>
    /// Загрузка ключей шифрования
    /// </summary>
    public class KeyLoaderPresenter : BasePresenter<IKeyLoaderView>
    {

        private readonly ILogger _logger;
        private readonly IWMIEvents _wmiEvents;
        private readonly IQualeRexManager _qualeRexManager;
        private readonly IApplicationMessage _applicationMessage;
        private readonly ISelectedExamHelper _selectedExamHelper;
        private readonly IAuthorizationHelper _authorizationHelper;
        /// <summary>
        /// Second form whose OnGetKey event is routed to UploadReserveKey_OnGetKey;
        /// OpenReserveKeyView refills and shows it.
        /// </summary>
        private readonly IUploadReserveKeyView _uploadReserveKey;
        private readonly IKeyLoaderRequest _keyLoaderRequest;
        private readonly ICheckTokenService _checkTokenService;
        private readonly IDatasourceService _datasource;
        private readonly ICryptoService _cryptoService;
        /// <summary>
        /// Shown when the server rejects the region while _authorizationHelper.IsAuthorized is
        /// still true from an earlier attempt, meaning a confirmed region is now withdrawn.
        /// </summary>
        private const string InvalidRegionCode =
            @"Внимание!
Токен члена ГЭК принадлежит региону, отличному от указанного в настройках станции 
авторизации, подтверждение данных поля «Регион» отменено, возможность использования 
части функций ограничена.
Проверьте правильность значения поля «Регион» и используемый токен члена ГЭК.
Для подтверждения данных поля «Регион» необходимо указать в настройках станции свой 
код региона и выполнить авторизацию с помощью токена члена ГЭК повторно.
Если Вы уверены, что используете правильный токен и указали корректное значение в поле 
«Регион», обратитесь на горячую линию.";
        /// <summary>
        /// Shown when the server rejects the region and _authorizationHelper.IsAuthorized was
        /// already false, meaning the region stays unconfirmed.
        /// </summary>
        private const string InvalidRegionCodeAgain =
            @"Внимание!
Токен члена ГЭК принадлежит региону, отличному от указанного в настройках станции 
авторизации, данные поля «Регион» не подтверждены, возможность использования части 
функций ограничена.
Проверьте правильность значения поля «Регион» и используемый токен члена ГЭК.
Для подтверждения данных поля «Регион» необходимо указать в настройках станции свой
код региона и выполнить авторизацию с помощью токена члена ГЭК повторно.
Если Вы уверены, что используете правильный токен и указали корректное значение в поле 
«Регион», обратитесь на горячую линию.";
        /// <summary>
        /// Wakes ReadContainers before its 5-second wait ends; set by USB changes, View_Load and
        /// DisplayStep.
        /// </summary>
        private readonly EventHandleLock _handleLock = new EventHandleLock();
        /// <summary>
        /// Makes the next scan rebind the view even if the container list is unchanged; the loop
        /// clears it after a successful bind.
        /// </summary>
        private bool _forceReadContainers;
        /// <summary>
        /// Filled by a pool task started in DisplayStep and read by OpenReserveKeyView; it stays 0
        /// if that request has not finished or has failed.
        /// </summary>
        private int maxReserveIk;
        /// <summary>
        /// The single wait or progress dialog in use; code that opens a new one or shows a result
        /// closes the old one first, so at most one stays referenced.
        /// </summary>
        private DialogWindow _customDialog;

        /// <summary>
        /// Last list bound to the view. It starts empty, so the first non-empty scan always differs
        /// from it and gets bound.
        /// </summary>
        private ICspProvider[] _containers = new ICspProvider[]{};

        /// <summary>
        /// Wires view, USB and connection events to this presenter and starts the container polling
        /// loop, which runs for the rest of the process.
        /// </summary>
        public KeyLoaderPresenter(IKeyLoaderView view, IDatasourceService datasource, ILogger logger, IWMIEvents wmiEvents, IQualeRexManager checkConnector, IApplicationMessage applicationMessage, ISelectedExamHelper selectedExamHelper, IAuthorizationHelper authorizationHelper, IUploadReserveKeyView uploadReserveKey, IKeyLoaderRequest keyLoaderRequest, ICheckTokenService checkTokenService, ICryptoService cryptoService) : base(view, datasource) {
            _logger = logger;
            _wmiEvents = wmiEvents;
            _qualeRexManager = checkConnector;
            _applicationMessage = applicationMessage;
            _selectedExamHelper = selectedExamHelper;
            _authorizationHelper = authorizationHelper;
            _uploadReserveKey = uploadReserveKey;
            _keyLoaderRequest = keyLoaderRequest;
            _checkTokenService = checkTokenService;
            _datasource = datasource;
            View.OnAutorize += View_OnAutorize;
            View.OnGetPassword += View_OnGetPassword;
            View.Load += View_Load;
            View.OnExamSelected += ViewOnOnExamSelected;
            _wmiEvents.OnUsbChange += _wmiEvents_OnUsbChange;
            // The polling loop is started before the connection handler and reserve-key handler
            // are attached, so a first container scan can run while the constructor is still
            // wiring events; _cryptoService is assigned before it starts, since a scan that found
            // it unset would end the loop.
            _cryptoService = cryptoService;
            Task.Factory.StartNew(ReadContainers);
            _qualeRexManager.OnConnectionStateChanged += _checkConnector_OnConnectionChange;
            _uploadReserveKey.OnGetKey += UploadReserveKey_OnGetKey;
        }

        /// <summary>
        /// Reads View.SelectedDate through ViewControl.DoInvoke into a captured local, which is
        /// then returned, so the control is touched from the UI thread.
        /// </summary>
        private DateTime? GetExamDate()
        {   
            DateTime? examDate = null;
            ViewControl.DoInvoke(()=> examDate = View.SelectedDate);
            return examDate;
        }

        /// <summary>
        /// Stores the chosen date in the shared helper, where OpenReserveKeyView later reads it as
        /// SelectedExam.
        /// </summary>
        private void ViewOnOnExamSelected()
        {
            _selectedExamHelper.SelectedExam = GetExamDate();
        }

        /// <summary>
        /// Prepares the step each time it is shown. The password is cleared, the connection manager
        /// started, its state and the exam dates bound, and a forced container rescan woken at
        /// once.
        /// </summary>
        public override void DisplayStep() {
            View.Password = "";
            _qualeRexManager.Start();
            ViewControl.DoInvoke(() => View.ConnectionStatus = _qualeRexManager.State);
            BindForm();
            _forceReadContainers = true;
            _handleLock.Set();
            // The maximum reserve count is fetched on a pool thread, so showing the step does not
            // wait for the server call.
            Task.Run(()=>
            {
                maxReserveIk = _qualeRexManager.Execute<IKeyService, int>(c => c.GetMaxReserveIK());
            });
        }

        /// <summary>
        /// Отслеживает изменения статуса связи с сервисом федерального сервера.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _checkConnector_OnConnectionChange(object sender, FederalConnectionStateChangedEventArgs e)
        {
            // Only the Ready state rebinds exam dates; every other state clears them by binding
            // null, so no date can be chosen while offline.
            ViewControl.DoInvoke(() => View.ConnectionStatus = e.CurrentState);
            if (e.CurrentState == ServerConnectionState.Ready)
            {
                BindForm();
            }
            else
            {
                ViewControl.DoInvoke(() => View.BindExamDates(null));
            }
        }

        /// <summary>
        /// Отлавливание изменений состояния разъемов USB.
        /// </summary>
        void _wmiEvents_OnUsbChange() {
            // Wakes the polling loop so a token just plugged in or pulled out shows up without
            // waiting for the 5-second timeout.
            _handleLock.Set();
        }

        /// <summary>
        /// Загрузка формы.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void View_Load(object sender, EventArgs e) {
            // Status shows not connected until the connection handler reports a real state.
            View.ConnectionStatus = ServerConnectionState.NotConnected;
            _handleLock.Set();
        }

        /// <summary>
        /// Password-based key flow. The token is checked, its container loaded, and the password
        /// form shown modally. A certificate is required here only when the encryption type is
        /// XmlDsig.
        /// </summary>
        void View_OnGetPassword() {
            try {
                if (_checkTokenService.Check(View.SelectedContainer, View.Password) != CheckTokenState.Ready) {
                    throw new Exception("Пароль к токену указан неверно!");
                }
                _cryptoService.LoadContainer(View.SelectedContainer, View.Password);

                X509Certificate2 keyCert = _cryptoService.GetCertificate();
                if (ConfigurationService.ConfigurationItem.EncryptionType == EncryptionType.XmlDsig && keyCert == null)
                {
                    throw new CryptoServiceException("Пароль к токену указан неверно");
                }

                IPasswordPresenter passwordPresenter = AutofacBuilder.Get<IPasswordPresenter>();
                passwordPresenter.ViewControl.Dock = DockStyle.Fill;
                StationInfo stationInfo = _datasource.Get<StationInfo>();
                // With no StationInfo saved, region code 0 is used for the source lookup.
                int regionCode = 0;
                if(stationInfo!=null)
                    regionCode = stationInfo.RegionCode;
                // The region's InternetTransfer flag picks the window height: 650 when set, 500
                // otherwise, with width fixed at 920.
                bool internetTransfer = RegionSourceManager.GetSourceByRegion(regionCode).InternetTransfer;
                using (Icon icon = Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location))
                using (Bitmap image = icon.ToBitmap())
                    FormViewer.ShowModal(ViewControl, passwordPresenter.ViewControl, "Формирование ключа по паролю", image, size: new Size(920, internetTransfer ? 650 : 500));
            } catch (System.IO.InvalidDataException exc) {
                // InvalidDataException gets its own message box; any other failure, including the
                // wrong-password exceptions above, goes to View.ErrorToken.
                MessageBox.Show(ViewControl, exc.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                _logger.Error(exc, true);
            } catch (Exception exc) {
                Action action = () => {
                    View.ErrorToken(exc.Message);
                };
                ViewControl.DoInvoke(action);
                _logger.Error(exc, true);
            }
        }

        /// <summary>
        /// Иититализация загрузки ключей шифрования и ключей проверки ЭП.
        /// </summary>
        private void ReadContainers()
        {
            while (true)
            {
                try
                {
                    // Takes an array snapshot, which is compared with the last bound list and kept
                    // as the new one.
                    ICspProvider[] containers = _cryptoService.GetContainerNames().ToArray();
                    // Example: a USB wake finds the same two containers as before, so nothing is
                    // rebound unless a rescan was forced.
                    if (_forceReadContainers || !containers.IsCollectionsEquals(_containers))
                    {
                        _containers = containers;
                        ViewControl.DoInvoke(() => View.BindContainers(containers));
                        _forceReadContainers = false;
                    }
                }
                catch (Exception ex)
                {
                    // A scan that fails (a token pulled out while it is read) is logged, and the
                    // next wake scans again.
                    _logger.Error(ex, true);
                }
                // Blocks until _handleLock is set or 5 seconds pass. With no events the containers
                // are rescanned every 5 seconds.
                _handleLock.WaitEvent(TimeSpan.FromSeconds(5));
            }
        }

        /// <summary>
        /// Runs AuthorizeThread on the task pool and then shows a wait dialog on the UI thread.
        /// When the task ends, its continuation closes whichever dialog _customDialog holds at that
        /// moment.
        /// </summary>
        void View_OnAutorize(AutorizationType authType)
        {
            TaskPool.RunTask(() => AuthorizeThread(authType)).ContinueWith(t =>
            {
                if (_customDialog != null)
                    ViewControl.DoInvoke(_customDialog.Close);
            });
            // A dialog left from an earlier attempt is closed before the field is replaced.
            if (_customDialog != null)
                _customDialog.Close();
            WindowWrapper wrapper = new WindowWrapper(ViewControl.Handle);
            _customDialog = new DialogWindow();
            _customDialog.ShowDlg(wrapper, "Запрос данных с портала", CustomDialogResult.Cancel);
        }

        /// <summary>
        /// Runs after a reserve-key authorization succeeds. It resets the reserve form, fills it
        /// from the server for the helper's region, station and selected exam date, then closes the
        /// wait dialog and shows the form modally.
        /// </summary>
        private void OpenReserveKeyView()
        {
            try {
                _uploadReserveKey.ClearForm();
                // Exams are emptied first, so if the server call below fails, the form keeps no
                // list from a previous opening.
                _uploadReserveKey.PositionExams = new PositionExamDto[0];
                _uploadReserveKey.MaxReserveIk = maxReserveIk;
                // Date stored by ViewOnOnExamSelected when the user picked an exam.
                DateTime? examDate = _selectedExamHelper.SelectedExam;
                _uploadReserveKey.PositionExams = _qualeRexManager.Execute<IKeyService, PositionExamDto[]>(c => c.GetPositionExams(_authorizationHelper.RegionCode, _authorizationHelper.StationCode, examDate.Value));
                _uploadReserveKey.InternetTransfer = RegionSourceManager.GetSourceByRegion(_authorizationHelper.RegionCode).InternetTransfer;
                _uploadReserveKey.AvailablePacksCount = _qualeRexManager.Execute<IKeyService, Dictionary<int, int>>(c => c.GetAvailablePacksCount(_authorizationHelper.RegionCode, _authorizationHelper.StationCode, examDate.Value));
                ViewControl.DoInvoke(() => {
                    if (_customDialog != null)
                    {
                        ViewControl.DoInvoke(_customDialog.Close);
                        _customDialog = null;
                    }
                    FormViewer.ShowModal(ViewControl, _uploadReserveKey.Control, "Получение резервного ключа");
                });
            }
            catch (Win32Exception win32Exception)
            {
                // Token-level errors are logged and shown in a message box on the UI thread.
                Action errShow = () => {
                    MessageBox.Show(ViewControl, $"Ошибка при работе с токеном\n{win32Exception.Message}", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                };
                _logger.Error(win32Exception, true);
                ViewControl.DoInvoke(errShow);
            }
            catch (System.IO.InvalidDataException invalidDataException) {
                // InvalidDataException is treated as a wrong password. The view is asked for the
                // code again, and the message warns that the token is blocked after three wrong
                // entries.
                _logger.Error(invalidDataException, true);
                ViewControl.DoInvoke((() => {
                    View.ShowPromptCode();
                    string msg = "Пароль указан неверно!\nВ случае некорректного ввода пароля необходимо обратиться в удостоверяющий центр для консультации, после трех раз некорректного ввода пароля токен члена ГЭК блокируется и проведение экзамена с его использованием невозможно.";
                    MessageBox.Show(ViewControl, msg, "Станция Авторизации", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }));
            } catch (Exception ex) {
                // Any other failure is logged and shown through the view's token error display.
                _logger.Error(ex, true);
                ViewControl.DoInvoke(() => {
                    View.ErrorToken(ex.Message);
                });
            }
        }

        /// <summary>
        /// Binds all exam dates and selects the earliest one not before today. Example: on day 10
        /// with dates on days 5, 12 and 20, day 12 is selected; if every date is past, the current
        /// selection is left as is.
        /// </summary>
        private void BindForm(IEnumerable<DateTime> examDates = null)
        {
            // Without an argument, as in every call shown, the dates come from
            // _applicationMessage.
            IEnumerable<DateTime> dates = (examDates ?? _applicationMessage.ExamDates);

            ViewControl.DoInvoke(() => { 
                View.BindExamDates(dates.ToArray());
                var now = DateTime.Now.Date;
                DateTime[] upcomingDates = dates.Where(x => x >= now).ToArray();
                if (upcomingDates.Length > 0)
                {
                    DateTime minDate = upcomingDates.OrderBy(x => x).First();
                    View.SelectedDate = minDate;
                }
            });
        }

        /// <summary>
        /// Replaces any open dialog with a new one that runs the action and shows the message; cdr
        /// and hideAfter are passed through to ShowDlg.
        /// </summary>
        private void ShowWaitWindow(Action a, string message, CustomDialogResult cdr = CustomDialogResult.Cancel,TimeSpan? hideAfter = null)
        {
            ViewControl.DoInvoke(() =>
            {
                WindowWrapper wrapper = new WindowWrapper(ViewControl.Handle);
                if (_customDialog != null)
                {
                    _customDialog.Close();
                    _customDialog = null;
                }
                _customDialog = new DialogWindow();
                _customDialog.DoAction(a);
                _customDialog.ShowDlg(wrapper, message, cdr, hideAfter);
            });
        }

        /// <summary>
        /// Runs on the UI thread. A save dialog offers the server-given name with the .dat
        /// extension. Cancelling does nothing, and a failed write is logged and shown rather than
        /// thrown.
        /// </summary>
        private void SaveKey(byte[] tokenKey, string name)
        {   
            ViewControl.DoInvoke(() => { 
                SaveFileDialog sfd = new SaveFileDialog() {
                    FileName = name,
                    DefaultExt = ".dat",
                    Filter = "Ключ доступа к ЭМ (.dat)|*.dat"
                };
                _logger.Info("[ShowDialog] open ");
                if (sfd.ShowDialog() == DialogResult.OK) {
                    _logger.Info("[ShowDialog] open ok");
                    try {
                        FileManager.SaveFile(sfd.FileName, tokenKey, true, true, false);
                        _logger.Info("[ShowDialog] open saved");
                        MessageBox.Show(ViewControl, "Ключ успешно сохранен.", "Сохранение ключа", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex, true);
                        MessageBox.Show(ViewControl, ex.Message, "Станция Авторизации");
                    }
                }
            });
        }


        /// <summary>
        /// Handles a reserve-key request from the reserve form. A null tuple, null bytes or
        /// zero-length bytes mean nothing is available, so an error is shown and nothing is saved.
        /// </summary>
        private void UploadReserveKey_OnGetKey(ReserveKeyArgs arg)
        {
            Tuple<byte[], string> key = null;
            key = _keyLoaderRequest.GetKey(arg);
            if (key?.Item1 == null || key.Item1.Length == 0)
            {
                MessageBox.Show(ViewControl, "Нет доступных для использования резервных ЭМ по данному предмету. Обратитесь на горячую линию сопровождения ППЭ. Получить резервный ключ невозможно.", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // Item2 becomes the default file name in the save dialog.
            SaveKey(key.Item1, key.Item2);
        }

        /// <summary>
        /// Authorization flow run on a pool thread. The outer try covers the token check and load,
        /// and the inner try covers the server exchange. Both route exceptions to message boxes or
        /// the view, so none escape to the task.
        /// </summary>
        private void AuthorizeThread(AutorizationType authType)
        {
            string nameGek;
            X509Certificate2 keyCert;
            try
            {
                // Run through DoInvokeReturn because the check reads View properties on the UI
                // thread.
                if (ViewControl.DoInvokeReturn(() => _checkTokenService.Check(View.SelectedContainer, View.Password)) != CheckTokenState.Ready)
                {
                    throw new CryptoServiceException("Пароль к токену указан неверно");
                }
                
                _cryptoService.LoadContainer(View.SelectedContainer, View.Password);
                keyCert = _cryptoService.GetCertificate();
                // Unlike the password flow, a missing certificate is rejected whatever the
                // encryption type.
                if (keyCert == null)
                {
                    throw new CryptoServiceException("Пароль к токену указан неверно");
                }
                // Holder name taken from the certificate's CN, or empty if it has none.
                nameGek = GetFioUser(keyCert);
                try
                {
                    ReportPresenter reportPresenter = AutofacBuilder.Get<ReportPresenter>();
                    reportPresenter.SetDataFromToken(nameGek, keyCert);
                    ViewControl.DoInvoke(()=> reportPresenter.ShowUploadKey(authType));
                    DateTime? selectedDate = null;
                    ViewControl.DoInvoke(() => { selectedDate = View.SelectedDate; });
                    _logger.Info($"{authType.GetDescription()} дата {selectedDate} токен {keyCert.SerialNumber}");
                    Action saveAction = () => OnSaveCrt(keyCert, nameGek);
                    // The report window receives a save action that writes this certificate
                    // through OnSaveCrt.
                    reportPresenter.SaveCertAction(saveAction);
                    // With no date selected nothing is requested and no result is shown; the wait
                    // dialog is closed by the continuation in View_OnAutorize.
                    if (selectedDate != null)
                    {
                        string oid = null;
                        try
                        {
                            // If reading the key algorithm fails, the failure is logged and the
                            // request goes on with a null oid.
                            oid = keyCert.GetKeyAlgorithm();
                        }
                        catch (Exception ex)
                        {
                            _logger.Error(ex, true);
                        }
                        
                        StationInfo stationInfo = Datasource.Get<StationInfo>();
                        // Without StationInfo, both region and station codes are sent as 0.
                        int regionCode = stationInfo == null ? 0 : stationInfo.RegionCode;
                        int stationCode = stationInfo == null ? 0 : stationInfo.StationCode;
                        // The server is asked for the key only for main-key authorization; a
                        // reserve authorization asks for data alone.
                        bool getKey = authType == AutorizationType.AuthForMainKey;
                        // The certificate's serial number and thumbprint are passed along with the
                        // request.
                        AuthorizationData authorizationData =
                            _qualeRexManager.Execute<IKeyService, AuthorizationData>(
                                c => c.ResponseAuthorizationData(selectedDate.Value, regionCode, stationCode, getKey, oid),
                                false, 2000, null, true, keyCert.SerialNumber, keyCert.Thumbprint);
                        // The message choice reads IsAuthorized before it is overwritten a few
                        // lines below; moving that assignment up would swap the two messages.
                        if (!authorizationData.IsAuthorized)
                            ViewControl.DoInvoke(()=>DialogWindow.Show(ViewControl, _authorizationHelper.IsAuthorized?InvalidRegionCode:InvalidRegionCodeAgain,
                                size: 
                                    new Size
                                    {
                                        Height = 250,
                                        Width = 700
                                    }, contentAlignment: ContentAlignment.MiddleLeft));
                        _logger.Info($"{authType.GetDescription()} Регион станции {regionCode} Регион токена {authorizationData.RegionCode} {(authorizationData.IsAuthorized ? "Настройки подтверждены" : "Настройки не подтверждены")}");
                        _authorizationHelper.IsAuthorized = authorizationData.IsAuthorized;
                        // ExamMessage is used as a format string, with the holder name filling
                        // placeholder {0}.
                        authorizationData.ExamMessage = string.Format(authorizationData.ExamMessage, nameGek);
                        reportPresenter.ResponseData = authorizationData;

                        // A missing key for an exam that is not appointed is only logged; the
                        // branches below still run.
                        if (authorizationData.TokenKey == null && authorizationData.IsAppointedExam==false)
                            {
                               this._logger.Error(authorizationData.AppoindedExamMessage,false);
                            }
                        
                                // Result routing: a key with a successful main authorization is
                                // saved, a successful reserve authorization opens the reserve
                                // form, and anything else shows the report. Example: main
                                // authorization with ExamSuccess true but a null TokenKey falls
                                // through to the report window.
                                if (authorizationData.TokenKey != null && authType == AutorizationType.AuthForMainKey && authorizationData.ExamSuccess == true)
	                                {
	                                    SaveKey(authorizationData.TokenKey, authorizationData.KeyName);
	                                }
                        else if (authType == AutorizationType.AuthForReserveKey && authorizationData.ExamSuccess == true)
                        {
                            OpenReserveKeyView();
                        }
                        else
                        {
                            // The wait dialog is closed and cleared before the report is shown
                            // modally, so it does not stay on top of the report.
                            ViewControl.DoInvoke(() => {
                                if (_customDialog != null)
                                {
                                    ViewControl.DoInvoke(_customDialog.Close);
                                    _customDialog = null;
                                }
                                FormViewer.ShowModal(ViewControl, reportPresenter.ViewControl, "Авторизация");
                            });
                        }
                    }
                }
                catch (EndpointNotFoundException end)
                {
                    // Connection failure: a warning window lists likely network causes, with the
                    // exception and inner messages shown as details.
                    string message = "Не удалось установить соединение с сервером. Обратитесь к техническому специалисту.\n" +
                                        "Возможные причины:\n" +
                                        " – отсутствие на рабочей станции интернет-соединения;\n" +
                                        " – не настроен прокси-сервер;\n" +
                                        " – доступ закрыт на уровне провайдера по политике безопасности;\n" +
                                        " – используется интернет-фильтр.";
                    Action a = () => {
                        ErrorWindowPresenter errorPresenter = AutofacBuilder.Get<ErrorWindowPresenter>();
                        errorPresenter.SetMessage(message, ErrorState.Warning, ConfigurationService.ConfigurationItem.EncryptionType == EncryptionType.XmlDsig);
                        string err = end.Message + Environment.NewLine + end.InnerException.Return(inner=>inner.Message, string.Empty); 
                        errorPresenter.SetError(err);
                        FormViewer.ShowModal(ViewControl, errorPresenter.ViewControl, "Ошибка");
                    };
                    ViewControl.DoInvoke(a);
                }
                catch (SecurityAccessDeniedException de)
                {
                    // Access denied by the server is reported as the server holding no data for
                    // this certificate. The window can save the certificate through OnSaveCrt, and
                    // its label depends on whether the encryption type is Xml.
                    Action a = () =>
                    {
                        ErrorWindowPresenter errorPresenter = AutofacBuilder.Get<ErrorWindowPresenter>();
                        errorPresenter.OnSaveCert += () => OnSaveCrt(keyCert, nameGek);
                        string message = de.Message;
                        string cert = ConfigurationService.ConfigurationItem.EncryptionType == EncryptionType.Xml ? "члена ГЭК" : "токена ОГЭ";
                        errorPresenter.SetMessage($"На сервере нет данных о сертификате {cert}. Обратитесь в Ваш РЦОИ.", ErrorState.Error, ConfigurationService.ConfigurationItem.EncryptionType == EncryptionType.XmlDsig);
                        errorPresenter.SetError(message);
                        FormViewer.ShowModal(ViewControl, errorPresenter.ViewControl, "Ошибка");
                    };
                    ViewControl.DoInvoke(a);
                }
                catch (MessageSecurityException de)
                {
                    // Message security failures get the same certificate window as access denial.
                    Action a = () =>
                    {
                        ErrorWindowPresenter errorPresenter = AutofacBuilder.Get<ErrorWindowPresenter>();
                        errorPresenter.OnSaveCert += () => OnSaveCrt(keyCert, nameGek);
                        string message = de.Message;
                        string cert = ConfigurationService.ConfigurationItem.EncryptionType == EncryptionType.Xml ? "члена ГЭК" : "токена ОГЭ";
                        errorPresenter.SetMessage($"На сервере нет данных о сертификате {cert}. Обратитесь в Ваш РЦОИ.", ErrorState.Error, ConfigurationService.ConfigurationItem.EncryptionType == EncryptionType.XmlDsig);
                        errorPresenter.SetError(message);
                        FormViewer.ShowModal(ViewControl, errorPresenter.ViewControl, "Ошибка");
                    };
                    ViewControl.DoInvoke(a);
                }
                catch (Exception e)
                {
                    // Any other server-side failure is logged and shown through the view's token
                    // error display.
                    Action act = () =>
                    {
                        View.ErrorToken(e.Message);
                    };
                    _logger.Error(e, true);
                    ViewControl.DoInvoke(act);
                }
            } catch (Win32Exception win32Exception)
            {
                // Token errors from the check or container load, outside the inner try, are logged
                // and shown in a message box.
                Action errShow = () =>
                {
                    MessageBox.Show(ViewControl, $"Ошибка при работе с токеном\n{win32Exception.Message}", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                };
                _logger.Error(win32Exception, true);
                ViewControl.DoInvoke(errShow);
            }
            catch (System.IO.InvalidDataException invalidDataException) {
                // As in OpenReserveKeyView, InvalidDataException means a wrong password: the code
                // is prompted again and the blocking warning shown.
                Action act = () =>
                {
                    View.ShowPromptCode();
                    string msg = "Пароль указан неверно!\nВ случае некорректного ввода пароля необходимо обратиться в удостоверяющий центр для консультации, после трех раз некорректного ввода пароля токен члена ГЭК блокируется и проведение экзамена с его использованием невозможно.";
                    MessageBox.Show(ViewControl, msg, "Станция Авторизации", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                };
                _logger.Error(invalidDataException, true);
                ViewControl.DoInvoke(act);
            }
            catch (Exception ex) {
                // Remaining failures, including the wrong-password exceptions thrown above, reach
                // the view's token error display.
                Action act = () =>
                {
                    View.ErrorToken(ex.Message);
                };
                ViewControl.DoInvoke(act);
                _logger.Error(ex, true);
            }
        }

        /// <summary>
        /// Offers to save the certificate as a .cer file named from its serial number and holder
        /// name; the bytes written are RawData, the DER encoding.
        /// </summary>
        private void OnSaveCrt(X509Certificate2 certificate2,string nameGek)
        {
            SaveFileDialog sfd = new SaveFileDialog() {
                FileName = $"{certificate2.SerialNumber}_{nameGek}",
                DefaultExt =".cer",
                Filter = "Certificate file (.cer)|*.cer"
            };
            if (sfd.ShowDialog() == DialogResult.OK && certificate2!=null) {
                try {
                    // Write failures are logged and shown, not rethrown, since this runs from a
                    // button handler.
                    Files.Core.FileManager.SaveFile(sfd.FileName, certificate2.RawData, true, true, false);
                } catch (Exception ex) {
                    _logger.Error(ex,true);
                    MessageBox.Show(ViewControl, ex.Message, "Станция Авторизации");
                }
            }
        }

        /// <summary>
        /// Opens Explorer with the file selected; a failure to start it is only logged.
        /// </summary>
        private void FocusFile(string file)
        {
            try
            {
                Process.Start("explorer.exe", "/select, " + file);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, true);
            }
        }

        /// <summary>
        /// Returns the CN value from the single-line subject, or an empty string. Example: "CN=A B,
        /// C=RU" splits into "CN=A B" and " C=RU", giving "A B".
        /// </summary>
        public string GetFioUser(X509Certificate2 certificate2)
        {
            string subject = certificate2.SubjectName.Format(false);
            if (!String.IsNullOrEmpty(subject))
            {
                var dict = new Dictionary<string, string>();
                var parts = subject.Split(new[] { ',' });
                foreach (var part in parts)
                {
                    var items = part.Split(new[] { '=' });
                    // Parts that do not split into exactly two pieces are skipped, and a repeated
                    // key keeps its first value. This means a CN containing a comma or '=' is cut
                    // or dropped.
                    if (items.Length == 2 && !dict.ContainsKey(items[0].Trim()))
                    {
                        dict.Add(items[0].Trim(), items[1].Trim());
                    }
                }
                if (dict.ContainsKey("CN"))
                {
                    return dict["CN"];
                }
            }
            return String.Empty;
        }

    }
}
