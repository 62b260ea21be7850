/*
 * A user control for choosing package files, checking each one and handing the accepted ones to
 * the hosting form for transfer. Files chosen in the open dialog have their metadata read first.
 * CreateItem then gives each file one Item whose CheckResult is Success, Warning or Error, based
 * on its type, the station's authorization state, the selected exam date, region and station code,
 * an integrity check and earlier transfers. RefreshVisible recomputes the Upload button, the
 * repeat checkbox and the error label from the item list, so it runs after every change to the
 * list or the checkbox. The host reads FileNames and Comment; OK and Cancel close the form with a
 * DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.MVP.Interfaces;
using Evvetia.Common.MVP.Views;
using Evvetia.Common.Services;
using Evvetia.Compress;
using Evvetia.Extension;
using Evvetia.Serializer.Serializer;
using Evvetia.ValidationMessage.Enums;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Interfaces.BlankUpload;
using StationClient.Core.Properties;
using StationClient.Core.Utils;
using UICommon;
using Data.Transfer.Enities;
using CommonServiceLocator;

namespace StationClient.Core.MVP.Views.BlankUpload
{
    public partial class BlankUploadFileSelector : BaseUserControl, IBlankUploadFileSelector
    {
        /// <summary>
        /// Supplies the Region lookup for metadata messages and the FileTransferInfo records used
        /// to spot packages that were already transferred.
        /// </summary>
        private readonly IDatasourceService _datasource;
        /// <summary>
        /// Gives the exam date that package dates must match; files are only read while an exam is
        /// selected.
        /// </summary>
        private readonly ISelectedExamHelper _selectedExamHelper;
        private readonly IBSerializer _serializer;
        /// <summary>
        /// Holds the key codes currently held down in the comment box: KeyDown adds a code and
        /// KeyUp removes it, and the set ignores repeated adds.
        /// </summary>
        private readonly HashSet<Keys> _pressedKeys = new HashSet<Keys>();
        /// <summary>
        /// Passed to IsSuccessMetadata, where true lets region and station mismatches pass; the
        /// exam date must still match.
        /// </summary>
        private bool _ignoreStation;
        /// <summary>
        /// Resolved through the service locator by this field initializer, which runs before the
        /// constructor body. It reads package metadata in ReadHeader and verifies package integrity
        /// in CheckHash.
        /// </summary>
        IDataPackageSerialiser dataPackageSerialiser = ServiceLocator.Current.GetInstance<IDataPackageSerialiser>();

        #region Constructor

        /// <summary>
        /// The designer builds the controls first, because the later calls use _icFiles and the
        /// buttons. Emptying the list and refreshing leaves Upload disabled, and the repeat
        /// checkbox and error label hidden, until files are added.
        /// </summary>
        public BlankUploadFileSelector(IDatasourceService datasource, ISelectedExamHelper selectedExamHelper, IBSerializer serializer)
        {
            InitializeComponent();
            _datasource = datasource;
            _selectedExamHelper = selectedExamHelper;
            _serializer = serializer;
            _icFiles.Clear();
            RefreshVisible();
        }

        #endregion

        #region Properties


        /// <summary>
        /// Package types this selector accepts. Add-file handling reads it without a null check, so
        /// it must be set before the user can click Add. It decides the dialog filter and which
        /// header types go on to validation.
        /// </summary>
        public TypeFile[] ValidTypes { get; set; }

        /// <summary>
        /// True when at least one item passed, or when there is a Warning (already transferred)
        /// item and the user has ticked the repeat checkbox. Error items never enable Upload on
        /// their own.
        /// </summary>
        private bool EnbleUploadButton => _icFiles.DataSource.Any(x => x.CheckResult == CheckRuleResult.Success)
                                          ||
                                          (_icFiles.DataSource.Any(x => x.CheckResult == CheckRuleResult.Warning) &&
                                           _chRepete.Checked);

        /// <summary>
        /// The repeat checkbox is only shown while a Warning item is in the list.
        /// </summary>
        private bool VisibleRepeate => _icFiles.DataSource.Any(x => x.CheckResult == CheckRuleResult.Warning);

        private bool VisibleError => _icFiles.DataSource.Count > 0 && _icFiles.DataSource.Any(x => x.CheckResult == CheckRuleResult.Error);

        /// <summary>
        /// Returns the Ids of items that will be sent: every Success item, plus Warning items only
        /// while the repeat checkbox is ticked. For example, with one Success, one Warning and one
        /// Error item, this gives one Id unchecked and two checked.
        /// </summary>
        public string[] FileNames => _icFiles.DataSource
            .Where(x => x.CheckResult == CheckRuleResult.Success ||
                        (_chRepete.Checked && x.CheckResult == CheckRuleResult.Warning))
            .Select(x => x.Id)
            .ToArray();

        public string Comment => _tbComment.Text;

        #endregion
        #region Methods

        /// <summary>
        /// Resets the selector for reuse by emptying the comment and the file list. It then
        /// refreshes, so Upload goes back to disabled.
        /// </summary>
        public void Clear()
        {
            _tbComment.Text = "";
            _icFiles.Clear();
            RefreshVisible();
        }
        #endregion

        #region Events
        /// <summary>
        /// Opens a multi-select file dialog, reads each chosen file's header, adds one list item
        /// per file, then refreshes the controls.
        /// </summary>
        private void btnAddFiles_Click(object sender, EventArgs e)
        {
            string DefaultExt = "";
            string Filter = "";

            // Blank and OtherFiles packages share the .bnk filter.
            if(ValidTypes.Any(x => x== TypeFile.Blank || x == TypeFile.OtherFiles))
            {
                DefaultExt = ".bnk";
                Filter = "Пакет с бланками |*.bnk";

            }
            // This runs after the .bnk branch, so when ValidTypes holds both kinds the .kbnk
            // filter replaces it. When neither kind is present, the filter stays empty.
            if (ValidTypes.Any(x => x == TypeFile.Kege))
            {
                DefaultExt = ".kbnk";
                Filter = "Ответы участников |*.kbnk";

            }
            using (var dlg = new OpenFileDialog { DefaultExt = DefaultExt, Filter = Filter })
            {
                dlg.Multiselect = true;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // Without a selected exam, the chosen files are dropped with no item and no
                    // message. CheckHeader relies on this guard when it reads SelectedExam.Value.
                    if (_selectedExamHelper.SelectedExam.HasValue)
                    {
                        // Headers are read for all files before any item is built. Each item is
                        // then added on its own, in dictionary order.
                        var items = ReadHeader(dlg.FileNames);

                        foreach (var item in items)
                        {
                            var addItem = CreateItem(item);
                            _icFiles.AddItems(new[] { addItem });
                        }

                        RefreshVisible();
                    }
                }
            }
        }

        /// <summary>
        /// Cancel: sets the hosting form's result to Cancel and closes it, leaving the file list as
        /// it is.
        /// </summary>
        private void bt_checkConnect_Click(object sender, EventArgs e)
        {
            FindForm().DialogResult = DialogResult.Cancel;
            FindForm().Close();
        }
        /// <summary>
        /// Upload: this button is only enabled when EnbleUploadButton holds. It closes the hosting
        /// form with OK.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            FindForm().DialogResult = DialogResult.OK;
            FindForm().Close();
        }

        /// <summary>
        /// Maps each path to its package metadata. If opening or reading a file throws for any
        /// reason, the path maps to null instead, so one bad file does not stop the others.
        /// CreateItem turns a null into a format error item. Each stream is opened read-only and
        /// disposed right after reading.
        /// </summary>
        private Dictionary<string, DataPackage> ReadHeader(string[] fileNames)
        {
            var result = new Dictionary<string, DataPackage>();
            foreach (var fileName in fileNames)
            {
                try
                {
                    using (var file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        result[fileName] = dataPackageSerialiser.ReadDataPackageMetadata(file);
                    }
                }
                catch
                {
                    result[fileName] = null;
                }
            }

            return result;
        }


        /// <summary>
        /// Decides one file's status in a fixed order. A null header gives a format error. An
        /// allowed Kege package needs the station to be authorized. An allowed OtherFiles package
        /// goes straight to CheckHeader with no authorization or reserve check. An allowed Blank
        /// package is refused on a reserve station. Any other header type is treated as a format
        /// error.
        /// </summary>
        private Item CreateItem(KeyValuePair<string, DataPackage> file)
        {
            var header = file.Value;
            if (header == null)

            {
                // The format error text depends on whether the selector accepts Kege files, not on
                // the file, because the header could not be read.
                if (ValidTypes.Any(x => x == TypeFile.Kege))
                {
                    return InvalidFormatKege(file.Key);
                }
                else
                {
                    return InvalidFormat(file.Key);
                }
                

            }
            // Resolved here rather than injected, and shared by the authorization, reserve and
            // metadata checks below.
            var authorizationHelper = AutofacBuilder.Get<IAuthorizationHelper>();

            if (header.File == TypeFile.Kege && (ValidTypes != null && ValidTypes.Any(x=> x == header.File)))
            {
                if (authorizationHelper.IsAuthorized)
                {
                    return CheckHeader(file, authorizationHelper);

                }
                else
                {
                    return NotAuthorized(file.Key);
                }
                
            }


            if (header.File == TypeFile.OtherFiles && (ValidTypes != null && ValidTypes.Any(x => x == header.File)))
            {
                return CheckHeader(file, authorizationHelper);
            }

            if (header.File == TypeFile.Blank && (ValidTypes != null && ValidTypes.Any(x => x == header.File)))
            {
                if (authorizationHelper.IsReserve)
                {
                    return ReserveStation(file.Key);
                }
                else
                {
                    return CheckHeader(file, authorizationHelper);
                }
            }


            // Reached when the header type is not in ValidTypes, so a readable package of the
            // wrong kind reads as a format error.
            if (ValidTypes.Any(x => x == TypeFile.Kege))
            {
                return InvalidFormatKege(file.Key);
            }
            else
            {
                return InvalidFormat(file.Key);
            }
        }


        /// <summary>
        /// Runs three checks in order and stops at the first failure. First the metadata must match
        /// the exam, region and station. Then the integrity check must pass. Finally, a package
        /// already recorded as transferred gives a Warning item instead of Success. Metadata
        /// failures give the Kege-specific text when the header type is Kege.
        /// </summary>
        private Item CheckHeader(KeyValuePair<string, DataPackage> file, IAuthorizationHelper authorizationHelper)
        {

            // SelectedExam.Value is safe here only because btnAddFiles_Click builds items only when an
            // exam is selected.
            if (IsSuccessMetadata(_datasource, file.Value, _selectedExamHelper.SelectedExam.Value,
                                       authorizationHelper, _ignoreStation, out string invalidParamsMessage, out string recomendationMessage, out string informationMessage))
            {
                if (CheckHash(file.Key))
                {
                    if (!IsDuplicate(file.Key, _datasource))
                    {
                        return Success(file.Key);
                    }
                    else
                    {
                        return Duplicate(file.Key);
                    }
                    
                }
                else
                {
                    return InvalidHash(file.Key);
                }
                
            }
            else
            {
                if (file.Value.File == TypeFile.Kege)
                {
                    return InvalidMetadataKege(file.Key, invalidParamsMessage, recomendationMessage, informationMessage);
                }
                else
                {
                    return InvalidMetadata(file.Key, invalidParamsMessage, recomendationMessage, informationMessage);
                }
                
            }
        }

        /// <summary>
        /// Reopens the file and lets the package serialiser verify it. Any exception, such as a
        /// missing or locked file, counts as a failed check and gives an InvalidHash item.
        /// </summary>
        private bool CheckHash(string fileName)
        {
            try
            {
                using (var file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    return dataPackageSerialiser.CheckHash(file);

            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Returns true only when the header date parses as dd.MM.yyyy and equals the selected exam
        /// date, and either both codes match the station or ignoreStation is set. On failure, it
        /// builds three messages naming each field that differs.
        /// </summary>
        private static bool IsSuccessMetadata(IDatasourceService datasource, DataPackage header, DateTime examDate, IAuthorizationHelper authorizationHelper, bool ignoreStation,
                                              out string invalidParamsMessage, out string recomendationMessage, out string informationMessage)
        {
            invalidParamsMessage = string.Empty;
            recomendationMessage = string.Empty;
            informationMessage = string.Empty;

            bool result;
            // If parsing fails, headerExamDate is left at default(DateTime), and that value is
            // also compared again further down.
            if (DateTime.TryParseExact(header.ExamDate, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime headerExamDate) &&
                headerExamDate == examDate)
            {
                // && binds tighter than ||, so this reads as (region match and station match) or
                // ignoreStation. For example, with the right region, a wrong station code and
                // ignoreStation false, the result is false.
                result = header.RegionCode == authorizationHelper.RegionCode &&
                         header.StationCode == authorizationHelper.StationCode ||
                         ignoreStation;
            }
            else
            {
                result = false;
            }

            if (!result)
            {
                var arrayInvalidParams = new List<string>();
                var arrayRecomendation = new List<string>();
                var arrayInformation = new List<string>();

                // Each mismatch check runs on its own, so two or three fields can be listed
                // together. When ignoreStation hid a code mismatch but the date failed, the code
                // mismatch is still listed.
                if (header.RegionCode != authorizationHelper.RegionCode)
                {
                    // The region name is looked up only for display. An unknown code is shown with
                    // an empty name.
                    var region = datasource.GetAll<Region>().FirstOrDefault(x => x.RegionCode == header.RegionCode);
                    string regName = region == null ? string.Empty : region.RegionName;
                    // With a numeric code, the 00 format pads it to two digits, so region 7 shows
                    // as "07 - " followed by the name.
                    string regCodeName = string.Format("{0:00} - {1}", header.RegionCode, regName);
                    arrayInvalidParams.Add("Регион");
                    arrayRecomendation.Add("Регион пакета не соответствует коду региона на станции");
                    arrayInformation.Add("Регион пакета: " + regCodeName);
                }

                if (header.StationCode != authorizationHelper.StationCode)
                {
                    arrayInvalidParams.Add("ППЭ");
                    arrayRecomendation.Add("Код ППЭ пакета не соответствует коду ППЭ на станции");
                    arrayInformation.Add(string.Format("Код ППЭ пакета: {0:0000}", header.StationCode));
                }
                if (headerExamDate != examDate)
                {
                    arrayInvalidParams.Add("Дата");
                    arrayRecomendation.Add("Дата пакета не соответствует дате экзамена на станции");
                    arrayInformation.Add(string.Format("Дата экзамена пакета: {0:dd.MM.yyyy}", headerExamDate));
                }


                // Joins the collected entries. The field labels are separated by "/", so a region
                // and date mismatch gives two labels joined by one slash. The recommendations and
                // information are separated by line breaks. Aggregate with no seed needs at least
                // one entry in each list.
                invalidParamsMessage = arrayInvalidParams.Aggregate((f, s) => f + "/" + s);
                recomendationMessage = arrayRecomendation.Aggregate((f, s) => f + Environment.NewLine + s);
                informationMessage = arrayInformation.Aggregate((f, s) => f + Environment.NewLine + s);
            }

            return result;
        }

        /// <summary>
        /// Hashes the whole file with GetMd5Hash and looks for a stored FileTransferInfo with the
        /// same hash. A match means the same bytes were sent before, whatever the file's name or
        /// path now.
        /// </summary>
        private static bool IsDuplicate(string file, IDatasourceService datasourceService)
        {
            string hash;

            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                hash = fs.GetMd5Hash();
            }

            var transferInfo = datasourceService.Get<FileTransferInfo>(x => x.Hash == hash);
            return transferInfo != null;
        }

        /// <summary>
        /// Error item for a Kege package when the station is not authorized. The attached DataError
        /// holds the title, header, highlighted text and next steps shown for the item.
        /// </summary>
        private static Item NotAuthorized(string fileName)
        {
            return new Item(fileName)
            {
                CheckResult = CheckRuleResult.Error,
                Text = Path.GetFileName(fileName) + ". Передача запрещена: Настройки не подтверждены",
                DataError = new DataError { Title = "Передача запрещена: Настройки ППЭ не подтверждены",
                                            RedText = "Пакет " + Path.GetFileName(fileName) + " не может быть передан в РЦОИ",
                                            Header = "Настройки ППЭ не подтверждены. Передача запрещена",
                                            Text =  "Дальнейшие действия:\r\n" +
                                                    "1. Для передачи пакета с бланками участников необходимо подтвердить настройки ППЭ, выполнив авторизацию с помощью токена члена ГЭК"
                }
            };
        }

        /// <summary>
        /// Error item for a Blank package on a reserve station. It is raised before any metadata or
        /// integrity check.
        /// </summary>
        private static Item ReserveStation(string fileName)
        {
            return new Item(fileName)
            {
                CheckResult = CheckRuleResult.Error,
                Text = Path.GetFileName(fileName) + ". Передача запрещена: Резервная станция",
                DataError = new DataError
                            {
                                Title = "Передача запрещена: Резервная станция",
                                RedText = "Пакет " + Path.GetFileName(fileName) + " не может быть передан в РЦОИ",
                                Header = "Резервная станция авторизации. Передача запрещена",
                                Text= "Передача экзаменационных материалов с ответами участников в РЦОИ на резервной станции не предусмотрена, используйте основную станцию авторизации или снимите признак резерва на текущей станции."
                }
            };
        }

        /// <summary>
        /// Format error for Kege-accepting selectors. Its next-step text refers to the .kbnk
        /// extension.
        /// </summary>
        private static Item InvalidFormatKege(string fileName)
        {
            return new Item(fileName)
            {
                CheckResult = CheckRuleResult.Error,
                Text = Path.GetFileName(fileName) + ". Передача запрещена: Неправильный формат",
                DataError = new DataError
                            {
                                Title = "Передача запрещена: Неправильный формат",
                                RedText = "Файл " + Path.GetFileName(fileName) + " не может быть передан в РЦОИ",
                                Header = "Неправильный формат файла. Передача запрещена",
                                Text= "Дальнейшие действия:\r\n" +
                                      @"1. Убедитесь в том, что Вы добавляете файлы, сформированные на станции для передачи в РЦОИ (файл должны иметь расширение *.kbnk)" + "\r\n" +
                                      "2. В случае корректного имени файла, выполните экспорт пакета повторно или используйте другой флеш-накопитель."
                }
            };
        }

        /// <summary>
        /// Format error for other selectors. Its next-step text refers to the .bnk extension.
        /// </summary>
        private static Item InvalidFormat(string fileName)
        {
            return new Item(fileName)
            {
                CheckResult = CheckRuleResult.Error,
                Text = Path.GetFileName(fileName) + ". Передача запрещена: Неправильный формат",
                DataError = new DataError
                {
                    Title = "Передача запрещена: Неправильный формат",
                    RedText = "Файл " + Path.GetFileName(fileName) + " не может быть передан в РЦОИ",
                    Header = "Неправильный формат файла. Передача запрещена",
                    Text = "Дальнейшие действия:\r\n" +
                          @"1. Убедитесь в том, что Вы добавляете файлы, сформированные на станции сканирования для передачи в РЦОИ (файл должны иметь расширение *.bnk)" + "\r\n" +
                          @"2. В случае корректного имени файла, выполните экспорт пакета повторно или используйте другой флеш-накопитель." 
                }
            };
        }

        /// <summary>
        /// The only status that, with no further user action, puts a file into FileNames and
        /// enables Upload. It has no DataError.
        /// </summary>
        private static Item Success(string fileName)
        {
            return new Item(fileName)
            {
                CheckResult = CheckRuleResult.Success,
                Text = Path.GetFileName(fileName) + $". Подготовлен для передачи в РЦОИ"
            };
        }

        /// <summary>
        /// Metadata error for Kege packages. The item text and the "invalid data" block come from
        /// the strings built in IsSuccessMetadata, and the recommendations become the header.
        /// </summary>
        private static Item InvalidMetadataKege(string fileName,
            string invalidParamsMessage, string recomendationMessage, string informationMessage)
        {
            return new Item(fileName)
            {
                CheckResult = CheckRuleResult.Error,
                Text = Path.GetFileName(fileName) + $". Передача запрещена: {invalidParamsMessage} пакета не соответствуют экзамену",
                DataError = new DataError
                {
                    Title = $"Реквизиты пакета не соответствуют экзамену",
                    RedText = "Пакет " + Path.GetFileName(fileName) + " не может быть передан в РЦОИ",
                    Header = recomendationMessage,
                    Text = "Дальнейшие действия:\r\n" +
                            "1. Убедитесь в правильности даты, кода ППЭ и региона, указанных на станции авторизации и на станции, на которой были сформированы пакеты для передачи в РЦОИ.\r\n" +
                            "2. Для изменения Региона и кода ППЭ на станции авторизации перейдите на страницу Настройки или выберите верную дату экзамена на странице Передача бланков.\r\n" +
                            "Важно: для передачи пакета с ответами участников после изменения настроек необходимо подтвердить настройки, выполнив авторизацию с помощью токена члена ГЭК." + "\r\n" +
                            "\r\n" +
                            "Неверные данные: " + invalidParamsMessage + "\r\n" +
                            informationMessage
                }
            };
        }

        /// <summary>
        /// Same as the Kege variant, but its next-step text has an extra step about the station
        /// where the package was made.
        /// </summary>
        private static Item InvalidMetadata(string fileName,            
            string invalidParamsMessage, string recomendationMessage, string informationMessage)
        {
            return new Item(fileName)
            {
                CheckResult = CheckRuleResult.Error,
                Text = Path.GetFileName(fileName) + $". Передача запрещена: {invalidParamsMessage} пакета не соответствуют экзамену",
                DataError = new DataError
                {
                    Title = $"Реквизиты пакета не соответствуют экзамену",
                    RedText = "Пакет " + Path.GetFileName(fileName) + " не может быть передан в РЦОИ",
                    Header = recomendationMessage,
                    Text = "Дальнейшие действия:\r\n" +
                            "1. Убедитесь в правильности даты, кода ППЭ и региона, указанных на станции авторизации и на станции сканирования, на которой были сформированы пакеты для передачи в РЦОИ.\r\n" +
                            "2. Для изменения Региона и кода ППЭ на станции сканирования используйте ссылку Изменить в главном окне, затем выполните экспорт пакета повторно.\r\n" +
                            "3. Для изменения Региона и кода ППЭ на станции авторизации перейдите на страницу Настройки или выберите верную дату экзамена на странице Передача бланков.\r\n" +
                            "Важно: для передачи пакета с бланками участников после изменения настроек необходимо подтвердить настройки, выполнив авторизацию с помощью токена члена ГЭК." + "\r\n" +
                            "\r\n" +
                            "Неверные данные: " + invalidParamsMessage + "\r\n" +
                            informationMessage
                }
            };
        }

        /// <summary>
        /// Error item given when the integrity check fails or the file cannot be reopened for it.
        /// </summary>
        private static Item InvalidHash(string fileName)
        {
            return new Item(fileName)
            {
                CheckResult = CheckRuleResult.Error,
                Text = Path.GetFileName(fileName) + ". Передача запрещена: Пакет поврежден",
                DataError = new DataError
                {
                    Title = "Передача запрещена: Пакет поврежден",
                    RedText = "Пакет " + Path.GetFileName(fileName) + " не может быть передан в РЦОИ",
                    Header = "Пакет поврежден. Передача запрещена.",
                    Text = "Дальнейшие действия:\r\n" +
                          @"1. Выполните экспорт пакета повторно или используйте другой флеш-накопитель."
                }
            };
        }

        /// <summary>
        /// The only status that gives a Warning. It makes the repeat checkbox visible, and the file
        /// is sent only if that box is ticked.
        /// </summary>
        private static Item Duplicate(string fileName)
        {
            return new Item(fileName)
            {
                CheckResult = CheckRuleResult.Warning,
                Text = Path.GetFileName(fileName) + $". Подготовлен для повторной передачи в РЦОИ",
                DataError = new DataError
                {
                    Title = $"Подготовлен для повторной передачи в РЦОИ",
                    RedText = "Пакет " + Path.GetFileName(fileName) + " уже был передан в РЦОИ",
                    Header = $"Пакет ранее был передан в РЦОИ.",
                    Text =  "Дальнейшие действия:\r\n" +
                            "1. Для подтверждения повторной передачи пакета отметьте флажок «Разрешить передачу пакетов повторно». Все пакеты, подготовленные для повторной передачи, будут переданы в РЦОИ еще раз.\r\n" +
                            "2. Для отмены повторной передачи выделите пакет и используйте кнопку Удалить для удаления из списка пакетов для передачи в РЦОИ."
                }
            };
        }
        #endregion

        /// <summary>
        /// Removes whatever is selected (the list allows several selections) and refreshes, because
        /// removing the last Success or Warning item must disable Upload.
        /// </summary>
        private void _btnDeleteFiles_Click(object sender, EventArgs e)
        {
            _icFiles.RemoveSelectedItems();
            RefreshVisible();
        }
        /// <summary>
        /// Applies the three computed properties to the controls. Nothing is cached, so every list
        /// or checkbox change must go through here.
        /// </summary>
        private void RefreshVisible()
        {
            _btnUpload.Enabled = this.EnbleUploadButton;
            _chRepete.Visible = this.VisibleRepeate;
            _lblError.Visible = this.VisibleError;
        }

        /// <summary>
        /// Ticking or unticking the repeat box changes whether Warning items count, so Upload has
        /// to be re-evaluated.
        /// </summary>
        private void _chRepete_CheckedChanged(object sender, EventArgs e)
        {
            RefreshVisible();
        }

        private void _tbComment_KeyDown(object sender, KeyEventArgs e)
        {
            _pressedKeys.Add(e.KeyCode);
        }

        private void _tbComment_KeyUp(object sender, KeyEventArgs e)
        {
            _pressedKeys.Remove(e.KeyCode);
        }
    }
}
