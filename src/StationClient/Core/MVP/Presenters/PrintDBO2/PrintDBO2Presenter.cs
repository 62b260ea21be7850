/*
 * Drives the station screen that gets DBO No.2 numbers from a server, builds PDF blanks for them,
 * prints them and records whether the print came out right. Events from the connection manager,
 * WMI printer changes, authorization and reserve messages, and view buttons all enter here. Each
 * change ends in a View.RefreshControlsState call built from three inputs: authorized, connected
 * and reserve. Server work goes through _qualeRexManager.Execute with IKeyService, and every
 * server query is skipped unless the station is authorized and not in reserve mode. After a real
 * print, a modal EvvetiaWindowPresenter asks the user to confirm, and the answer is sent back as
 * the batch status.
 */
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.ServiceInterfaces;
using Foxit.PDF.Printing;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Configurations;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums.Common;
using Evvetia.Common.MVP.Presenters;
using Evvetia.Common.Services;
using Evvetia.Common.WMI;
using Evvetia.DataTransfer;
using Evvetia.Extension;
using Evvetia.Print.PdfHelper;
using Scheduler.Core.Enums;
using StationClient.Core.CheckConnectors;
using StationClient.Core.Core;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Interfaces.PrintDBO2;
using StationClient.Core.MVP.Views.PrintDBO2;
using StationClient.Core.Properties;
using StationClient.Core.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static StationClient.Core.MVP.Views.PrintDBO2.PrintPdfController;

namespace StationClient.Core.MVP.Presenters.PrintDBO2
{
    public class PrintDBO2Presenter : BasePresenter<IPrintDBO2View>
    {
        private readonly IQualeRexManager _qualeRexManager;
        private readonly ILogger _logger;
        
        private readonly IWmiService _wmiService;

        private readonly IAuthorizationHelper _authorizationHelper;
        /// <summary>
        /// Starts as Disconnected until DisplayStep copies the manager state or a connection event
        /// updates it; the refresh overloads read it to get the "connected" input.
        /// </summary>
        private ServerConnectionState _connectionStatus = ServerConnectionState.Disconnected;

        public PrintDBO2Presenter(IPrintDBO2View view, IDatasourceService datasource, 
            IQualeRexManager qualeRexManager, ILogger logger, IWmiService wmiService, 
            IAuthorizationHelper authorizationHelper, IApplicationMessage applicationMessage) : base(view, datasource)
        {
            _logger = logger;
            _qualeRexManager = qualeRexManager;
            _qualeRexManager.OnConnectionStateChanged += _checkConnector_OnConnectionChange;

            AutofacBuilder.Get<IWMIEvents>().OnPrinters += PrintDBO2Presenter_OnPrinters;

            _wmiService = wmiService;
            _authorizationHelper = authorizationHelper;
            applicationMessage.AuthorizationChange += RefreshAuthorizedState;
            applicationMessage.IsReserveChange += ApplicationMessage_IsReserveChange;

            View.OnReceiveAndPrint += ReceiveAndPrint;
            View.OnTestPrint += View_OnTestPrint;
            View.OnPrinterChanged += PrinterChanged;
            View.OnSetPrintState += OnSetPrintState;
        }

        private void ApplicationMessage_IsReserveChange(bool isReserve)
        {
            // The new reserve flag comes from the message, but authorization is read from the
            // helper; a null helper gives a null value, which counts as not authorized.
            RefreshAuthorizedState(_authorizationHelper?.IsAuthorized, isReserve);
        }

        private void OnSetPrintState(int dboStatisticId, DboStatisticsStatus status)
        {
            _logger.Info($"Пользователь по ссылке пометил ДБО Id = {dboStatisticId} как {status.ToString()} ");

            // The statistics grid is refreshed right after the call, so the marked row shows its
            // new status.
            _qualeRexManager.Execute<IKeyService>(ViewControl,
                c => c.SetDboStatisticStatus(dboStatisticId, status), ignoreException: true);
            UpdateDboStatistics();
        }

        public List<string> GetLocalPrinters()
        {
            // With more than one printer, a prompt entry is placed first so nothing is picked by
            // default. For example, three printers give four entries with the prompt at index 0.
            // One or zero printers are returned unchanged.
            var printerList = _wmiService.FindLocalPrinters(true).ToList();
            if (printerList.Count > 1)
                printerList.Insert(0, "Выберите принтер ...");
            return printerList;
        }

        private void PrinterChanged(string selectedPrinter)
        {
            RefreshAuthorizedState();
        }

        private void RefreshAuthorizedState()
        {
            // A null helper is treated as reserve mode and not authorized.
            RefreshAuthorizedState(_authorizationHelper?.IsAuthorized, _authorizationHelper == null || _authorizationHelper.IsReserve);
        }

        private void RefreshAuthorizedState(bool? isAuthorized, bool isReserve)
        {
            // A null isAuthorized counts as false, so controls unlock only on an explicit true.
            View.RefreshControlsState(isAuthorized.HasValue && isAuthorized.Value, _connectionStatus == ServerConnectionState.Connected, isReserve);
        }

        private void RefreshAuthorizedState(bool? isAuthorized)
        {
            RefreshAuthorizedState(isAuthorized, _authorizationHelper == null || _authorizationHelper.IsReserve);
        }

        private void ReBindPrinters(IEnumerable<string> printers)
        {
            // An array input is reused, and any other sequence is enumerated once; the view always
            // receives a new List.
            string[] printerArr = printers as string[] ?? printers.ToArray();
            View.BindPrinters(printerArr.ToList());
        }

        private void PrintDBO2Presenter_OnPrinters(IEnumerable<string> printers)
        {
            ReBindPrinters(printers);
        }

        /// <summary>
        /// Start runs before State is read, so the stored status reflects the attempt to connect.
        /// Printers and control states are set on the calling thread, while the two server queries
        /// run in a separate task.
        /// </summary>
        public override void DisplayStep()
        {
            View.SetVisibleWarning(false);
            _qualeRexManager.Start();
            _connectionStatus = _qualeRexManager.State;

            ReBindPrinters(GetLocalPrinters());
            RefreshAuthorizedState();
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                UpdateDboInformation();
                UpdateDboStatistics();
            });
        }

        private void _checkConnector_OnConnectionChange(object sender, FederalConnectionStateChangedEventArgs e)
        {
            // The status is stored so later refreshes triggered by printer or authorization
            // changes use the latest connection state.
            _connectionStatus = e.CurrentState;
            View.RefreshControlsState(_authorizationHelper != null && _authorizationHelper.IsAuthorized, e.CurrentState == ServerConnectionState.Connected, _authorizationHelper.IsReserve);
        }

        /// <summary>
        /// Builds one PDF page per number and gives them all the same unique hash. Three numbers
        /// give three pages that are merged into one PDF, and a single number returns its page with
        /// no merge. An empty sequence returns null. China maps to type 14 with the "КИТ" tag, Phys
        /// to type 0 with "ФИЗ", and any other kind to type 0 with an empty tag. The final flag is
        /// true only for China and Phys.
        /// </summary>
        private byte[] CreateBlank(IEnumerable<string> numbers, int regionCode, int stationCode,
            int positionNumber, bool isReserv, byte[] sourceBlank, BlankKind blankType, ExamType examType)
        {
            byte[] blanks = null;
            List<byte[]> pages = new List<byte[]>();

            // The hash is taken once per call so every page in the batch carries it; the out value
            // is discarded.
            string uniqueHash = WmiUtility.GetNewUniqueHash(out string _);
            foreach (var dboNumber in numbers)
            {
                int type = 0;
                string additionalType = "";
                if (blankType == BlankKind.China)
                {
                    type = 14;
                    additionalType = "КИТ";
                }
                else if (blankType == BlankKind.Phys)
                {
                    additionalType = "ФИЗ";
                }

                pages.Add(CommonLogic.CreateBlank(dboNumber, regionCode, stationCode, positionNumber, type,
                    additionalType, isReserv, sourceBlank, uniqueHash, examType, true,
                    blankType == BlankKind.China || blankType == BlankKind.Phys));
            }

            if (pages.Count > 0)
            {
                blanks = pages.Count > 1 ? PdfHelper.MergePdf(pages.ToArray()) : pages[0];
            }

            return blanks;
        }

        private void View_OnTestPrint(BlankKind blankType)
        {
            _logger.Info("Тестовая печать ДБО№2");
            // Under RSA encryption the first fixed numbers are used with the ANT exam type.
            // Otherwise a second set is used with the AT exam type, and in that case Phys gets its
            // own number. Under RSA, Phys shares the default number.
            var realCert = ConfigurationService.ConfigurationItem.EncryptionType == EncryptionType.RSA;
            var dboNumber = blankType == BlankKind.China ? "2300014000002" : "2300000000009";
            ExamType examType = ExamType.ANT_DBO_2_CHINA;
            if (!realCert)
            {
                dboNumber = blankType == BlankKind.China ? "2306014000004" : blankType == BlankKind.Phys ? "2306003000008" : "2306000000001";
                examType = ExamType.AT_DBO_2_CHINA;
            }
            var numbers = new List<string>() {dboNumber};
            int regionCode = _authorizationHelper.RegionCode;
            int stationCode = _authorizationHelper.StationCode;
            int positionNumber = GetPosition();
            bool isReserv = _authorizationHelper.IsReserve;
            // The test template follows the blank kind: Phys, China or the default test resource.
            byte[] blank = CreateBlank(numbers, regionCode, stationCode, positionNumber, isReserv, 
                blankType == BlankKind.Phys ? Resources.AdditionalBlankTestPhys : blankType == BlankKind.China ? Resources.AdditionalBlankTestChina : Resources.AdditionalBlankTest, blankType, examType);
            if (blank != null)
            {
                var pc = new PrintPdfController(View.SelectedPrinter, OrientationType.Landscape);

                pc.PrintDocument(blank, "Numbers");

                _logger.Info("Тестовые бланки сформированы и направлены на печать.");
            }
        }

        /// <summary>
        /// A type of 2 selects the production additional blank; any other value selects the
        /// recognition template. ReceiveAndPrint passes the wave from the server, so wave 1 uses
        /// the recognition template, the same case that shows the warning. Within each branch, the
        /// kind picks the Phys, China or default resource.
        /// </summary>
        public static byte[] GetBlank(int type, BlankKind blankType)
        {
            if (type == 2) // доп. бланк
                return blankType == BlankKind.Phys ? Resources.AdditionalBlankPhys : blankType == BlankKind.China ? Resources.AdditionalBlankProdChina : Resources.AdditionalBlank;
            else // бланк распознавания
                return blankType == BlankKind.Phys ? Resources.AdditionalBlankAprobationPhys : blankType == BlankKind.China ? Resources.AdditionalBlankAprobationChina : Resources.AdditionalBlankAprobation;
        }

        private int GetPosition()
        {
            // Stays 0 when the datasource has no StationInfo.
            int position = 0;
            StationInfo stationInfo = Datasource.Get<StationInfo>();
            if (stationInfo != null)
            {
                position = stationInfo.Position;
            }
            return position;
        }

        private void ReceiveAndPrint(BlankKind blankType)
        {
            // When not authorized, or when in reserve mode, nothing happens, not even the
            // statistics refresh.
            if (_authorizationHelper != null && _authorizationHelper.IsAuthorized && !_authorizationHelper.IsReserve)
            {
                _logger.Info($@"Количество ДБО№2 для печати {View.PrintNumberCount}");
                int blankTypeWave = 0;
                int dboStatisticId = 0;
                // The server call fills blankTypeWave and dboStatisticId through ref parameters,
                // and the number list is null when the call fails.
                var numbers = _qualeRexManager.Execute<IKeyService, IEnumerable<string>>(ViewControl,
                    c => c.GetDboNumbers(_authorizationHelper.RegionCode, _authorizationHelper.StationCode,
                    View.PrintNumberCount,
                    blankType, ref blankTypeWave, ref dboStatisticId), true);
                if (numbers != null)
                {
                    // A wave of 0 means the server has stopped issuing numbers, so an error box is
                    // shown and nothing is printed; statistics are still refreshed below.
                    if (blankTypeWave == 0)
                    {
                        _logger.Info("Получение номеров запрещено");
                        MessageBox.Show(ViewControl,
                            "В данный момент выдача и печать ДБО№2 приостановлена.\nВ случае необходимости печати ДБО2 обратитесь на горячую линию.",
                            "Невозможно получить номера ДБО№2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (numbers != null && numbers.Any())
                    {
                        var examType = _qualeRexManager.Execute<IKeyService, ExamType>(ViewControl, c => c.GetExamType());

                        if (blankTypeWave == 1)
                        {
                            View.SetVisibleWarning(true); // Задание на распознания новой волны
                        }

                        // Aggregate puts each next item in front, so A, B, C is logged as "C, B,
                        // A". It runs only after the Any check, because Aggregate throws on an
                        // empty list.
                        _logger.Info($"Получены номера для печати {numbers.Aggregate((workingSentence, next) => next + ", " + workingSentence)}");
                        // The guard above ensures IsReserve is false here.
                        byte[] blank = CreateBlank(numbers, _authorizationHelper.RegionCode, _authorizationHelper.StationCode, GetPosition(), _authorizationHelper.IsReserve, GetBlank(blankTypeWave, blankType), blankType, examType);

                        if (blank != null)
                        {
                            var pc = new PrintPdfController(View.SelectedPrinter, OrientationType.Landscape);
                            
                            pc.PrintDocument(blank, "Numbers");

                            var window = AutofacBuilder.Get<EvvetiaWindowPresenter>();
                            // The bold line holds the kind description in lower case and the
                            // count; the long troubleshooting text is the part the window reveals
                            // only after its delay.
                            window.SetText("ДБО№2 направлены на печать", $"тип: {blankType.GetDescription(", ").ToLower()}\nколичество: {numbers.Count()}",
                                "Процесс печати не начался спустя минуту и более после того, как на принтер было отправлено задание:\r\n    1. Если принтер был заменён на новый, убедитесь, что в настройках станции выбран корректный принтер и напечатайте тестовый ДБО№2.\r\n    2. Если замены принтера не было, убедитесь, что:\r\n        - принтер включен;\r\n        - принтер подключен к компьютеру;\r\n        - в принтере достаточно бумаги;\r\n        - в картридже не закончился тонер.");
                            _logger.Info($"Запрашиваем у пользователя корректность печати ДБО2 Id = {dboStatisticId}");
                            // The dialog blocks until the user answers. Yes marks the batch
                            // Printed, and any other result, such as closing the window, marks it
                            // Discarded under the same dboStatisticId.
                            var dialogResult = FormViewer.ShowModal(View.Control, window.ViewControl, "Подтверждение печати ДБО№2", null, FormBorderStyle.FixedSingle, window.GetSize());
                            _logger.Info($"Пользователь пометил ДБО Id = {dboStatisticId} как {(dialogResult == DialogResult.Yes ? "корректный" : "бракованный")} ");
                            var state = dialogResult == DialogResult.Yes ? DboStatisticsStatus.Printed : DboStatisticsStatus.Discarded;
                            _qualeRexManager.Execute<IKeyService>(ViewControl, c => c.SetDboStatisticStatus(dboStatisticId, state), true);
                            _logger.Info("Бланки сформированы и направлены на печать.");
                        }
                        // Runs for every non-empty batch, even when no blank was produced.
                        UpdateDboInformation();

                    }
                }
                UpdateDboStatistics();
            }
        }

        private void UpdateDboInformation()
        {
            if (_authorizationHelper != null && _authorizationHelper.IsAuthorized && !_authorizationHelper.IsReserve)
            {
                bool activeChina = false;
                bool activePhysics = false;
                // The server returns summary text and sets two ref flags saying whether the China
                // and Phys kinds are active; all three go to the view as they are.
                var result = _qualeRexManager.Execute<IKeyService, string>(ViewControl,
                    c => c.GetDboInformation(_authorizationHelper.RegionCode, _authorizationHelper.StationCode,
                             ref activeChina, ref activePhysics), true);
                View.UpdateDboInformation(result, activeChina, activePhysics);
            }
        }

        private void UpdateDboStatistics()
        {
            if (_authorizationHelper != null && _authorizationHelper.IsAuthorized && !_authorizationHelper.IsReserve)
            {
                // Each item is wrapped in a DboBlankStatisticCover before it reaches the grid.
                var result = _qualeRexManager.Execute<IKeyService, IEnumerable<DboBlankStatisticItem>>(ViewControl,
                    c => c.GetDboStatistics(_authorizationHelper.RegionCode, _authorizationHelper.StationCode), true);
                // A failed call returns null (its error shown and logged); the grid then keeps the
                // statistics it shows.
                if (result != null)
                    View.UpdateDboStatistics(result.Select(x => new DboBlankStatisticCover(x)));
            }
        }
    }
}
