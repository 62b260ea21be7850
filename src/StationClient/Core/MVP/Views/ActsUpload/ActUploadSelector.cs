/*
 * Collects report files and a generated station act, checks each one against the selected exam,
 * the authorization settings and lists supplied by the host, and shows each as a success, warning
 * or error item. The host reads FileNames and Data after the form closes with OK, and both return
 * only the accepted items. A file from disk or an act built in memory goes through CreateItem.
 * CreateItem rejects an unreadable report and otherwise runs CheckHeader, a fixed chain of
 * metadata, token, hash, package, version and seating checks. The first check that fails builds
 * the item through one of the static factory methods. The host must supply history, versions,
 * hashes and packages through the Update methods before items are added, and an exam must be
 * selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClientConnectors.Connectors;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.ServiceInterfaces;
using Files.Core;
using Evvetia.Common;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Configurations;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.MVP.Views;
using Evvetia.Common.Services;
using Evvetia.Common.WMI;
using Evvetia.Extension;
using Evvetia.ProtocolEntities;
using Evvetia.ProtocolEntities.Acts;
using Evvetia.ProtocolEntities.Enums;
using Evvetia.ProtocolEntities.Interfaces;
using Evvetia.ProtocolEntities.Protocols;
using Evvetia.Serializer.Serializer;
using Evvetia.ValidationMessage.Enums;
using Microsoft.Win32;
using StationClient.Core.CheckConnectors;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Interfaces.DocumentUploads;
using StationClient.Core.Properties;
using StationClient.Core.Utils;
using UICommon;

namespace StationClient.Core.MVP.Views.ActsUpload
{
    public partial class ActUploadSelector : BaseUserControl, IActUploadSelector
    {
        /// <summary>
        /// Local store that the checks and the generated act read: region names for the metadata
        /// error text, and station settings and station info for the act built for this station.
        /// </summary>
        private readonly IDatasourceService _datasource;
        /// <summary>
        /// Holds the exam date that every check compares against. CheckHeader reads its Value
        /// without testing it, so items may be created only while an exam is selected.
        /// </summary>
        private readonly ISelectedExamHelper _selectedExamHelper;
        /// <summary>
        /// Runs key service calls for the token assignment check. Each call passes this control as
        /// its first argument.
        /// </summary>
        private readonly IQualeRexManager _qualeRexManager;
        /// <summary>
        /// Injected authorization settings. CreateItem resolves its own instance from the container
        /// for the metadata check instead of using this field.
        /// </summary>
        private readonly IAuthorizationHelper _authorizationHelper;
        /// <summary>
        /// Turns file bytes into a BaseReport and serializes the generated act. The bytes kept
        /// beside each report are what TransferBefore hashes and what the host uploads.
        /// </summary>
        private readonly IBSerializer _serializer;
        /// <summary>
        /// Registered station software versions. CheckHeader filters them by the file's station
        /// type before CheckVersion sees them.
        /// </summary>
        private SoftVersionDto[] _softVersion;
        /// <summary>
        /// Records of earlier uploads, seating and key or readiness flags. CheckAuditoriumExams
        /// reads them for each file that passes the version check.
        /// </summary>
        private UploadHistory[] _uploadHistory;
        /// <summary>
        /// MD5 strings of files already uploaded. TransferBefore treats a null array as an empty
        /// one.
        /// </summary>
        private string[] _uploadedBaseReports;

        /// <summary>
        /// Packages on the federal portal. IsInvalidFullPackageName and InvalidFullPackageName both
        /// treat null as an empty list.
        /// </summary>
        private FullPackageDto[] _fullPackagesName;

        /// <summary>
        /// When true, a mismatch of region or centre alone does not fail IsSuccessMetadata. Only a
        /// differing exam date then refuses the file.
        /// </summary>
        private readonly bool _ignoreStation;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button _btnAddFiles;
        /// <summary>
        /// Holds one Item per checked file. Its DataSource is the single store of results that the
        /// properties, the refresh logic and the listed-file conflict checks read.
        /// </summary>
        private UICommon.ItemsContainer _icFiles;
        private System.Windows.Forms.Button _btnDeleteFiles;
        /// <summary>
        /// The cancel button, despite its name. Its handler closes the host form with Cancel.
        /// </summary>
        private System.Windows.Forms.Button bt_checkConnect;
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// The upload button. RefreshVisible enables it only while some item is a success or a
        /// warning.
        /// </summary>
        private System.Windows.Forms.Button _btnUpload;
        private System.Windows.Forms.Panel pn_Commands;
        /// <summary>
        /// Red notice. RefreshVisible shows it while any listed item is an error.
        /// </summary>
        private System.Windows.Forms.Label _lblError;
        /// <summary>
        /// Adds an act built in memory for this authorization station instead of a file read from
        /// disk.
        /// </summary>
        private System.Windows.Forms.Button _btnAddAuthorization;

        /// <summary>
        /// Recomputed on each call from the current items. An empty list gives false, so the upload
        /// button starts and stays disabled until an acceptable item exists.
        /// </summary>
        private bool EnbleUploadButton
        {
            get
            {
                // Upload is possible while at least one item is a success or a warning, even if
                // other items are errors. Only those items reach FileNames and Data.
                return _icFiles.DataSource.Any(x => x.CheckResult == CheckRuleResult.Success)
                    || _icFiles.DataSource.Any(x => x.CheckResult == CheckRuleResult.Warning);
            }
        }

        /// <summary>
        /// Recomputed on each call from the current items, like the upload flag above.
        /// </summary>
        private bool VisibleError
        {
            get
            {
                // The red notice appears whenever any listed item is refused.
                if (_icFiles.DataSource.Count > 0)
                {
                    return _icFiles.DataSource.Any(x => x.CheckResult == CheckRuleResult.Error);
                }
                // With no items listed, the notice stays hidden.
                return false;
            }
        }

        /// <summary>
        /// Recomputes the upload button and the error notice from the current items. The
        /// constructor, Clear, the delete handler and both add handlers call it after the list
        /// changes, so the controls stay in step with the list.
        /// </summary>
        private void RefreshVisible()
        {
            _btnUpload.Enabled = EnbleUploadButton;
            _lblError.Visible = VisibleError;
        }

        /// <summary>
        /// Dependencies come in through the constructor. The control starts with an empty list, a
        /// disabled upload button and a hidden notice.
        /// </summary>
        public ActUploadSelector(
            IDatasourceService datasource,
            ISelectedExamHelper selectedExamHelper,
            IQualeRexManager qualeRexManager,
            IAuthorizationHelper authorizationHelper,
            IBSerializer serializer)
        {
            // The designer controls must exist before _icFiles is cleared and RefreshVisible reads
            // it below.
            InitializeComponent();
            _datasource = datasource;
            _selectedExamHelper = selectedExamHelper;
            _qualeRexManager = qualeRexManager;
            _authorizationHelper = authorizationHelper;
            _serializer = serializer;
            // Starts from an empty list, so the first RefreshVisible disables upload and hides the
            // notice.
            _icFiles.Clear();
            RefreshVisible();
        }

        /// <summary>
        /// Private accessor for the injected data source. The metadata check and the generated act
        /// read settings through it.
        /// </summary>
        private IDatasourceService Datasource
        {
            get { return _datasource; }
        }

        /// <summary>
        /// Keys of the items that may be uploaded, in the same filtered order as Data. A key is a
        /// file path for a disk item and the report name for the generated act.
        /// </summary>
        public string[] FileNames
        {
            get
            {
                // Error items are filtered out, so the array is empty when every listed item was
                // refused. In that state the upload button is disabled too.
                return _icFiles
                    .DataSource
                    .Where(x => x.CheckResult == CheckRuleResult.Success || x.CheckResult == CheckRuleResult.Warning)
                    .Select(x => x.Id)
                    .ToArray();
            }
        }

        /// <summary>
        /// Warnings are uploaded along with successes. Each item's Data holds the path key, or the
        /// report name for a generated act, together with the raw bytes and the parsed report.
        /// </summary>
        public KeyValuePair<string, Tuple<byte[], BaseReport>>[] Data
        {
            get
            {
                // Each Item.Data holds the same key and value pair that CreateItem received, so
                // the cast restores it unchanged. The same filter as FileNames keeps the two
                // arrays aligned element by element.
                return _icFiles
                    .DataSource
                    .Where(x => x.CheckResult == CheckRuleResult.Success || x.CheckResult == CheckRuleResult.Warning)
                    .Select(x => (KeyValuePair<string, Tuple<byte[], BaseReport>>)x.Data)
                    .ToArray();
            }
        }

        /// <summary>
        /// The history, versions, hashes and packages must be supplied before files are added,
        /// because each check reads them at the moment an item is created. Replacing them later
        /// does not re-check listed items.
        /// </summary>
        public void UpdateUploadedHistory(UploadHistory[] uploadedHistory)
        {
            // Stored as given. A later call affects only items created afterwards.
            _uploadHistory = uploadedHistory;
        }

        public void UpdateSoftVersion(SoftVersionDto[] softVersions)
        {
            // Stored as given. CheckHeader filters it by station type for every file that passes
            // the hash and package checks.
            _softVersion = softVersions;
        }

        public void UpdateUploadedBaseReports(string[] hashes)
        {
            // Stored as given. TransferBefore compares these strings with the MD5 of each file's
            // bytes.
            _uploadedBaseReports = hashes;
        }

        public void UpdateFullPackages(FullPackageDto[] fullPackages)
        {
            // Stored as given. Both package methods treat null as an empty list.
            _fullPackagesName = fullPackages;
        }

        /// <summary>
        /// This only gates adding files from disk. The authorization act button is left as it is.
        /// </summary>
        public void RefreshVisibility(bool enableSendActs)
        {
            // Disabling the button leaves items already in the list as they are.
            _btnAddFiles.Enabled = enableSendActs;
        }

        public void Clear()
        {
            // Removes every item, including a generated act, so files added next are compared with
            // no listed reports.
            _icFiles.Clear();
            RefreshVisible();
        }

        /// <summary>
        /// Lets the user pick several .dat files and adds one checked item per file, whether it
        /// could be read or not.
        /// </summary>
        private void btnAddFiles_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog when it ends, whatever the outcome.
            using (var openFileDialog = new OpenFileDialog
            {
                DefaultExt = ".dat",
                Filter = "Файл с данными (.dat)|*.dat",
                Multiselect = true
            })
            {
                // Cancelling the dialog adds nothing and leaves the button state unchanged.
                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Without a selected exam, the chosen files are silently ignored, because
                    // every check needs the exam date.
                    if (_selectedExamHelper.SelectedExam.HasValue)
                    {
                        // Every chosen file is read before any is checked. A file that fails to
                        // read still gets an entry, and therefore an error item.
                        var files = ReadReports(openFileDialog.FileNames);
                        // Items are added one at a time so that each later file is checked against
                        // the ones already listed.
                        foreach (var file in files)
                        {
                            var item = CreateItem(file);
                            _icFiles.AddItems(new[] { item });
                        }

                        // Refreshed once after the whole batch, so the buttons reflect all new
                        // items together.
                        RefreshVisible();
                    }
                }
            }
        }

        private void bt_checkConnect_Click(object sender, EventArgs e)
        {
            // Closing with Cancel tells the host form that nothing should be uploaded. The OK
            // handler below lets the host read FileNames and Data.
            this.FindForm()!.DialogResult = DialogResult.Cancel;
            // DialogResult is set before Close, so the code that showed the form sees Cancel and
            // reads nothing.
            this.FindForm()!.Close();
        }

        /// <summary>
        /// Wired to the upload button in InitializeComponent, despite its generic name.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // OK tells the caller that FileNames and Data hold the items to upload.
            this.FindForm()!.DialogResult = DialogResult.OK;
            this.FindForm()!.Close();
        }

        /// <summary>
        /// Each path maps to its raw bytes and the deserialized report. A file that cannot be
        /// opened or deserialized maps to null, which CreateItem later reports as a wrong format.
        /// Because the dictionary is keyed by path, a repeated path keeps one entry.
        /// </summary>
        private Dictionary<string, Tuple<byte[], BaseReport>> ReadReports(string[] fileNames)
        {
            // Keys are the paths as returned by the dialog. The result goes to CreateItem entry by
            // entry.
            var result = new Dictionary<string, Tuple<byte[], BaseReport>>();
            foreach (var fileName in fileNames)
            {
                try
                {
                    // A missing or locked file makes the FileStream constructor throw, and the
                    // catch below records a null entry for it.
                    using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        // The whole file is held in memory. These bytes are kept for hashing in
                        // TransferBefore and for upload through Data.
                        var data = fs.ReadFully(true);
                        // An exception during deserialization also reaches the catch. If the
                        // serializer returns null, the null report is stored and CreateItem treats
                        // it as a wrong format.
                        var report = _serializer.Deserialize<BaseReport>(data);
                        result[fileName] = new Tuple<byte[], BaseReport>(data, report);
                    }
                }
                catch
                {
                    // Any exception is caught here, so one bad file never stops the remaining
                    // files from being read.
                    result[fileName] = null;
                }
            }

            return result;
        }

        /// <summary>
        /// Decides which rules a report faces. Only acts take part in the token, computer conflict,
        /// seating, readiness and replacement checks, and acts are judged by the act control mode.
        /// </summary>
        private static bool IsAct(BaseReport report)
        {
            // The runtime type decides this, not the ReportTypes value.
            return report is ActReport;
        }

        /// <summary>
        /// A file counts as sent before only if the MD5 of its raw bytes equals a hash from the
        /// uploaded list. Re-saving the same report produces different bytes, so it is not caught
        /// here. A null list means nothing was sent before.
        /// </summary>
        private bool TransferBefore(KeyValuePair<string, Tuple<byte[], BaseReport>> file)
        {
            // The MD5 of the file bytes is computed again for each list entry until one matches.
            // The string comparison is ordinal and case-sensitive.
            return _uploadedBaseReports != null && _uploadedBaseReports.Any(x => x == file.Value.Item1.GetMd5Hash());
        }


        /// <summary>
        /// Валидифицирует дополнительный атрибут акта: ActReport.CertificateInfo
        /// </summary>
        /// <param name="report">Акт, для которого комплектуется проверочное сообщение</param>
        /// <param name="appointedCertificates">Сертификаты, назначенные на экзамен по указанному предмету.</param>
        private bool IsSuccessCertificateInfo(ActReport report, out string[] appointedCertificates)
        {
            // An act without CertificateInfo passes and returns no assigned list. Otherwise the
            // token's serial number and thumbprint must both match one of the certificates the key
            // service assigns to this region, subject, date and centre. The registration numbers
            // are returned for the error text.
            if (report.CertificateInfo != null)
            {
                // The assigned certificates are requested for the act's own region, subject, date
                // and centre, not for the authorization settings.
                CertificateInfo[] appointedCerts = _qualeRexManager
                    .Execute(this, (IKeyService c) =>
                    c.GetAppointedCertificates(report.RegionCode, report.SubjectCode, report.ExamDate, report.StationCode));

                // Registration numbers are collected before matching, so the error text can list
                // them when none match. An empty answer from the service gives an empty list and a
                // failed check.
                appointedCertificates = appointedCerts.Select(x => x.RegNumber).ToArray();
                // The serial number and the thumbprint must both match on one and the same
                // assigned certificate.
                return appointedCerts
                    .Any(x => x.SerialNumber == report.CertificateInfo.SerialNumber
                    && x.Thumbprint == report.CertificateInfo.Thumbprint);
            }
            appointedCertificates = null;
            return true;
        }

        /// <summary>
        /// An act without a package hash passes. Otherwise the MD5 of the current regional package
        /// for the authorized region and centre must equal the hash stored in the act. serverDate
        /// stays DateTime.MinValue unless the service is called.
        /// </summary>
        private bool IsSuccessCertificatePackage(ActReport report, out DateTime serverDate)
        {
            serverDate = DateTime.MinValue;

            RegionCertificateData actualPackage = null;
            if (!string.IsNullOrEmpty(report.CertificatePackageHash))
            {
                actualPackage = _qualeRexManager
                    .Execute(this, (IKeyService c) => c.GetRegionCertificates(_authorizationHelper.RegionCode, _authorizationHelper.StationCode));
                serverDate = actualPackage.CreateTime;
                return actualPackage.Md5 == report.CertificatePackageHash;
            }
            return true;
        }

        /// <summary>
        /// Returns true with three empty texts when the header fits. Otherwise it returns false
        /// with a slash-joined list of bad fields, one recommendation per line and one detail line
        /// per bad field, which InvalidMetadata places in the error item.
        /// </summary>
        private bool IsSuccessMetadata(IDatasourceService datasource,
                                       BaseReport report,
                                       DateTime examDate,
                                       IAuthorizationHelper authorizationHelper,
                                       bool ignoreStation,
                                       out string invalidParamsMessage,
                                       out string recomendationMessage,
                                       out string informationMessage)
        {
            // Outputs start empty, so the success path returns empty strings rather than null.
            invalidParamsMessage = string.Empty;
            recomendationMessage = string.Empty;
            informationMessage = string.Empty;

            // The file passes when the exam date matches and either both region and centre match
            // or the centre check is ignored. At least one of the three mismatches below is always
            // recorded when this branch is entered. That keeps the Aggregate calls, which throw on
            // an empty sequence, safe. With ignoreStation set, entering here means the date
            // differs.
            if (!(report.ExamDate == examDate
                && ((report.RegionCode == authorizationHelper.RegionCode && report.StationCode == authorizationHelper.StationCode) || ignoreStation)))
            {

                // The three lists grow in step, one entry per mismatched field, in the order
                // region, centre, date. Example: with authorization region 77 and centre 1, a
                // report for region 5, centre 1 on the selected date fills only the region
                // entries.
                var invalidParams = new List<string>();
                var recomendationMessages = new List<string>();
                var informations = new List<string>();

                // Region and centre mismatches are listed even when ignoreStation is set, but only
                // if the date also differs.
                if (report.RegionCode != authorizationHelper.RegionCode)
                {
                    var regionName =
                        datasource.GetAll<Region>()
                            .FirstOrDefault(x => x.RegionCode == report.RegionCode)?.RegionName ??
                        string.Empty;

                    // Example: region 5 named "X" gives "05 - X". An unknown region code gives "05
                    // - ".
                    var regionWithName = $"{report.RegionCode:00} - {regionName}";
                    invalidParams.Add("Регион");
                    recomendationMessages.Add(
                        "Регион файла не соответствует региону на станции авторизации.");
                    informations.Add($"Регион: {regionWithName}");
                }

                // Example: a report for centre 42 adds the detail line "Код ППЭ: 0042", because
                // the format pads to four digits.
                if (report.StationCode != authorizationHelper.StationCode)
                {
                    invalidParams.Add("ППЭ");
                    recomendationMessages.Add(
                        "Код ППЭ файла не соответствует коду ППЭ на станции авторизации.");
                    informations.Add($"Код ППЭ: {report.StationCode:0000}");
                }

                // The whole DateTime value is compared, so two values on the same day with
                // different times count as a mismatch even though only the day is shown.
                if (report.ExamDate != examDate)
                {
                    invalidParams.Add("Дата");
                    recomendationMessages.Add("Дата экзамена файла не соответствует дате экзамена на станции авторизации.");
                    informations.Add($"Дата экзамена: {report.ExamDate:dd.MM.yyyy}");
                }

                // The joined text looks like "Регион/Дата" for the title. Recommendations and
                // details go one per line.
                invalidParamsMessage = invalidParams.Aggregate((f, s) => f + "/" + s);
                recomendationMessage = recomendationMessages.Aggregate((f, s) => f + Environment.NewLine + s);
                informationMessage = informations.Aggregate((f, s) => f + Environment.NewLine + s);

                return false;
            }

            // Reached when the date matches and either region and centre both match or
            // ignoreStation is set.
            return true;
        }

        /// <summary>
        /// Every item is created here, from disk or generated. It turns one key with its bytes and
        /// report into a checked Item whose Data is that same pair.
        /// </summary>
        private UICommon.Item CreateItem(KeyValuePair<string, Tuple<byte[], BaseReport>> file)
        {
            // A null entry from ReadReports, or a report that deserialized to null, ends here.
            if (!(file.Value is { Item2: not null }))
            {
                return InvalidFormat(file);
            }
            else
            {
                // The authorization helper is resolved from the container on each call, so the
                // settings current at that moment are used.
                IAuthorizationHelper authorizationHelper = AutofacBuilder.Get<IAuthorizationHelper>();
                return CheckHeader(file, authorizationHelper);
            }
        }

        /// <summary>
        /// Runs the checks in order and returns the item decided by the first one that applies. It
        /// never returns null, because the version result is the fallback.
        /// </summary>
        private UICommon.Item CheckHeader(KeyValuePair<string, Tuple<byte[], BaseReport>> file, IAuthorizationHelper authorizationHelper)
        {
            // The configuration is read on each check, so a change there affects only items
            // created afterwards.
            bool encryptionEnabled = ConfigurationService.ConfigurationItem.EncryptionType == EncryptionType.Enabled;

            // SelectedExam.Value throws when no exam is selected. Both handlers that add items
            // test HasValue before reaching here.
            bool result = IsSuccessMetadata(
                 Datasource,
                 file.Value.Item2,
                 _selectedExamHelper.SelectedExam.Value,
                 authorizationHelper,
                 this._ignoreStation,
                 out string invalidParamsMessage,
                 out string recomendationMessage,
                 out string informationMessage);

            // The token assignment is checked only when encryption is not enabled in the
            // configuration, and only for acts that carry CertificateInfo. It runs after the
            // metadata check, so only files matching the region, centre and date reach the key
            // service.
            if (result && !encryptionEnabled)
            {
                // Journals, protocols and acts whose token matches go on to the checks below.
                if (file.Value.Item2 is ActReport actReport && !this.IsSuccessCertificateInfo(actReport, out string[] appointedCertificates))
                {
                    // When IsSuccessCertificateInfo returns false, appointedCertificates is never
                    // null: only the CertificateInfo branch can return false, and that branch
                    // always fills the array.
                    return InvalidCertificateInfo(file, appointedCertificates.Distinct());
                }
            }

            // Checks run in a fixed order and the first failure decides the item. The order is
            // metadata, then token, then earlier upload by hash, then the package name, then the
            // version, then the seating and auditorium checks. Reordering them changes which
            // message the user sees for a file that breaks several rules.
            if (result)
            {
                // Duplicates by hash are caught before packages and versions, so a file sent
                // before is reported as a duplicate even if its version is now refused.
                if (TransferBefore(file))
                {
                    return Duplicate(file);
                }
                else if (IsInvalidFullPackageName(file.Value.Item2))
                {
                    // A package refusal is reported before any version or seating result.
                    return InvalidFullPackageName(file);
                }
                else
                {
                    // This picks the registered versions of the file's station type. The type
                    // comes from the custom value attached to its ReportTypes member, the same
                    // mapping that GetStationType uses.
                    UICommon.Item versionResult = CheckVersion(file, _softVersion.Where(x => x.StationType == (StationType)file.Value.Item2.ReportTypes.GetCustom()).ToArray());

                    // A version error wins over every seating and auditorium result. A version
                    // warning or success is returned only if CheckAuditoriumExams finds no
                    // conflict. An auditorium result, even the replacement warning, replaces the
                    // version warning.
                    if (versionResult.CheckResult == CheckRuleResult.Error)
                    {
                        return versionResult;
                    }

                    // Reached only when the file's version is registered and not refused by a
                    // later entry.
                    UICommon.Item resultAudiroriumExams = CheckAuditoriumExams(file, _uploadHistory);

                    if (resultAudiroriumExams != null)
                    {
                        return resultAudiroriumExams;
                    }

                    return versionResult;
                }
            }
            else
            {
                // The three texts from IsSuccessMetadata fill the short text, the header and the
                // detail lines of the error.
                return InvalidMetadata(file, invalidParamsMessage, recomendationMessage, informationMessage);
            }
        }


        /// <summary>
        /// Reports implementing IFullPackageActReport give their package file name and hash as
        /// Item1 and Item2. Any other report gives two empty strings.
        /// </summary>
        private Tuple<string, string> GetFullPackagesInfo(BaseReport report)
        {
            if (report is IFullPackageActReport fullPackageActReport)
            {
                return new Tuple<string, string>(fullPackageActReport.FullPackageFileName,
                    fullPackageActReport.FullPackageFileHash);
            }

            // An empty name makes IsInvalidFullPackageName pass the report and prints empty values
            // in the package error text.
            return new Tuple<string, string>("", "");
        }

        /// <summary>
        /// An act that names the internet package loaded on its station is refused when the
        /// portal has no package with that file name and hash. Reports that name no package pass.
        /// A null portal list counts as empty.
        /// </summary>
        private bool IsInvalidFullPackageName(BaseReport report)
        {
            // The tuple deconstructs into name, then hash.
            var (fileName, fileHash) = GetFullPackagesInfo(report);
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            // Portal paths are cut to their file names and compared ignoring case. An empty hash
            // in the report skips the hash test. Example: a portal entry with path dir/pack.zip
            // and hash AB accepts a report naming PACK.zip with hash ab or with no hash.
            return !(_fullPackagesName ?? new FullPackageDto[0])
                .Any(x => string.Equals(Path.GetFileName(x.PackagePath), fileName, StringComparison.OrdinalIgnoreCase)
                    && (string.IsNullOrEmpty(fileHash) || string.Equals(x.PackageHash, fileHash, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Builds the refusal for a package missing from the portal. It shows the package the
        /// report names beside the portal package for the same subject, so the user can compare
        /// them.
        /// </summary>
        private UICommon.Item InvalidFullPackageName(KeyValuePair<string, Tuple<byte[], BaseReport>> file)
        {
            var fileName = file.Key;
            var report = file.Value.Item2;

            Tuple<string, string, DateTime?> fullPackageInfo;
       
            // The portal package for the report's subject is shown when one is known. Otherwise
            // every field shows "-" and the date is left empty.
            if (_fullPackagesName is not null && _fullPackagesName.Any(x => x.SubjectCode == report.SubjectCode))
            {
                // The first portal entry with the report's subject supplies the name, hash and
                // date. The lookup is repeated for each field but yields the same entry each time.
                fullPackageInfo = new Tuple<string, string, DateTime?>(Path.GetFileName(_fullPackagesName.FirstOrDefault(x => x.SubjectCode == report.SubjectCode)?.PackagePath),
                    _fullPackagesName.FirstOrDefault(x => x.SubjectCode == report.SubjectCode)?.PackageHash,
                    _fullPackagesName.FirstOrDefault(x => x.SubjectCode == report.SubjectCode)?.CreateDate);
            }
            else
            {
                var fullPackageName = "-";
                var fullPackageHash = "-";
                DateTime? fullPackageCreated = null;
                fullPackageInfo = new Tuple<string, string, DateTime?>(fullPackageName, fullPackageHash,
                    fullPackageCreated);
            }

            // As an error, the item stays listed with its details but is left out of FileNames and
            // Data.
            return new UICommon.Item(fileName)
            {
                CheckResult = CheckRuleResult.Error,
                Text = $"{Path.GetFileName(fileName)}.\nПередача запрещена: Интернет-пакет, загруженный на станцию," +
                       $" отсутствует на федеральном портале",
                DataError =
                    new DataError()
                    {
                        Title =
                            "Интернет-пакет отсутствует на федеральном портале",
                        RedText =
                            $"{report.ReportTypes.GetDescription()} не может быть передан в мониторинг.\n{Path.GetFileName(fileName)}",
                        Header =
                            "Интернет-пакет, загруженный на станцию," +
                            $" отсутствует на федеральном портале.",
                        Text =
                            "Дальнейшие действия: \r\n" +
                            $"1. Если для ППЭ был размещен новый интернет-пакет, то необходимо" +
                            $" загрузить его на станцию с заменой старого файла. \r\n" +
                            $"2. Завершите техническую подготовку на станции и сохраните новый электронный акт " +
                            $"технической готовности. \r\n" +
                            $"3. Передайте новый электронный акт в мониторинг готовности ППЭ.\r\n\r\nВыбранный файл: \r\n" +
                            $"    {report.ReportTypes.GetDescription(", ")} ({(report.IsReserve ? "резервная" : "основная")}) \r\n" +
                            $"    Предмет: {(string.IsNullOrEmpty(report.SubjectName) ? "-" : report.SubjectName)}\r\n" +
                            $"    Аудитория: {report.AuditoryCode:0000} \r\n" +
                            $"    Номер компьютера: {report.PositionNumber:000} \r\n" +
                            $"    Имя загруженного на станцию интернет-пакета: {GetFullPackagesInfo(report).Item1}\r\n" +
                            $"    Хеш-сумма файла: {GetFullPackagesInfo(report).Item2}\r\n\r\n" +
                            $"    Имя размещенного на портале интернет-пакета: {fullPackageInfo.Item1}\r\n" +
                            $"    Хеш-сумма файла: {fullPackageInfo.Item2}\r\n" +
                            $"    Дата размещения интернет-пакета на портале: " +
                            $"{(!fullPackageInfo.Item3.HasValue ? "-" : $"{fullPackageInfo.Item3:dd.MM.yyyy HH:mm}")}"
                    },
                Data = file
            };
        }

        /// <summary>
        /// Only ActReport carries Place here. Any other report yields null.
        /// </summary>
        static string GetPalce(BaseReport b)
        {
            if (b is ActReport actReport)
            {
                return actReport.Place;
            }
            return null;
        }

        /// <summary>
        /// Places count as equal only when both reports are acts with a non-empty Place, so two
        /// empty Places never collide.
        /// </summary>
        static bool EqualPalace(BaseReport b1, BaseReport b2)
        {
            string left = GetPalce(b1);
            string right = GetPalce(b2);
            // Example: "A1" and "A1" match. "" and "", or null and "A1", do not.
            return left != null && right != null && !string.IsNullOrEmpty(left) && !string.IsNullOrEmpty(right) && left == right;
        }

        /// <summary>
        /// Проверяет совпадения переданных ранее обработанных станциями отчетов, с отчетами, подготовленными к передаче
        /// </summary>
        /// <param name="file">Проверяемый по указанным выше критериям файл.</param>
        /// <param name="uploadHistory">Сведения о ранее переданных в мониторинг файлах.</param>
        private UICommon.Item CheckAuditoriumExams(KeyValuePair<string, Tuple<byte[], BaseReport>> file,
                                                   UploadHistory[] uploadHistory)
        {
            // The station type of the file under check, derived from the ReportTypes custom value
            // and reused by the rules below.
            StationType checkStationType = GetStationType(file.Value.Item2.ReportTypes);

            // Only items already in the list are compared, and that includes items that were
            // themselves rejected. The file under check is not yet in the list, because CreateItem
            // runs before AddItems, so it never matches itself. When several files are added at
            // once, each one is compared only with the files added before it. The order of
            // selection therefore decides which file of a conflicting pair gets the error.
            IEnumerable<BaseReport> allReports = this._icFiles.DataSource
                                                .Where(x => ((KeyValuePair<string, Tuple<byte[], BaseReport>>)x.Data).Value != null)
                                                .Select(x => ((KeyValuePair<string, Tuple<byte[], BaseReport>>)x.Data).Value.Item2);

            // Проверка 6с.3: ПОВТОРНОЕ применение одного компьютера на актах и журналах
            IEnumerable<BaseReport> currentActs = allReports.Where(x => IsAct(x) && IsAct(file.Value.Item2));

            // Among acts, the same computer hash under a different computer number is a
            // DuplicateComputerUniqueHash conflict. A different hash under the same number is a
            // DuplicatePositionNumber conflict. A pair equal on both keys is left to the later
            // auditorium checks. The IsAct(file) term makes this list empty whenever the checked
            // file is a journal or protocol.
            List<ConflictedAct> listedConflicts = currentActs.Where(x => (x.ComputerUniqueHash == file.Value.Item2.ComputerUniqueHash) && (x.PositionNumber != file.Value.Item2.PositionNumber))
                .Select(x => new ConflictedAct(x, ConflictReasonType.DuplicateComputerUniqueHash)).ToList();

            // Number conflicts are appended after hash conflicts, so the error text lists hash
            // conflicts first. Example: a listed act with hash H on computer 3 against the file
            // with hash H on computer 5 is a hash conflict. A listed act with hash G on computer 5
            // against it is a number conflict.
            listedConflicts.AddRange(currentActs.Where(x => (x.ComputerUniqueHash != file.Value.Item2.ComputerUniqueHash) && (x.PositionNumber == file.Value.Item2.PositionNumber))
                .Select(x => new ConflictedAct(x, ConflictReasonType.DuplicatePositionNumber)));

            // Any conflict among the listed acts refuses the file before the station mixing and
            // auditorium rules are tried.
            if(listedConflicts.Any())
            {
                return UplodingDuplicateComputerUniqueHash(file, listedConflicts);
            }

            // Two main acts, one from the authorization station and one from the scanning station,
            // may not share a computer hash. Reserve acts and pairs of the same station type are
            // exempt.
            BaseReport multiStationReport = allReports.Where(x => IsAct(x) && IsAct(file.Value.Item2))
              .Where(x => !x.IsReserve && !file.Value.Item2.IsReserve)// только основные
              .Where(x => !(GetStationType(x.ReportTypes) == checkStationType))
              .Where(x => (GetStationType(x.ReportTypes) == StationType.StationAuthorize || GetStationType(x.ReportTypes) == StationType.StationScan) &&
                 (GetStationType(file.Value.Item2.ReportTypes) == StationType.StationAuthorize || GetStationType(file.Value.Item2.ReportTypes) == StationType.StationScan))
              .Where(x => x.ComputerUniqueHash == file.Value.Item2.ComputerUniqueHash)
              .FirstOrDefault();

            // A listed main act of the other of these two station types, from the same computer,
            // refuses the file.
            if (multiStationReport is not null)
            {
                return UplodMultiStation(file);
            }

            // Шаг 1: проверка файлов на наличие повторов в выборке
            BaseReport listedDuplicate = allReports.Where(x => x.ReportTypes == file.Value.Item2.ReportTypes && IsAct(file.Value.Item2) && x.SubjectCode == file.Value.Item2.SubjectCode)
                .FirstOrDefault(x => (x.ComputerUniqueHash == file.Value.Item2.ComputerUniqueHash && x.PositionNumber == file.Value.Item2.PositionNumber)
                    || (x.ComputerUniqueHash == file.Value.Item2.ComputerUniqueHash && !x.IsReserve && !file.Value.Item2.IsReserve)
                    || (x.ComputerUniqueHash != file.Value.Item2.ComputerUniqueHash && x.AuditoryCode == file.Value.Item2.AuditoryCode && !x.IsReserve && !file.Value.Item2.IsReserve
                        && checkStationType != StationType.StationScan && checkStationType != StationType.StationCompletionProcedure && checkStationType != StationType.StationScanProcedure)
                    || (x.ComputerUniqueHash != file.Value.Item2.ComputerUniqueHash && x.AuditoryCode == file.Value.Item2.AuditoryCode && !x.IsReserve && !file.Value.Item2.IsReserve
                        && (checkStationType == StationType.StationCompletionProcedure || checkStationType == StationType.StationScanProcedure) && EqualPalace(x, file.Value.Item2)));

            // The match above needs a listed report of the same type and subject. It is blocked by
            // the same computer and number, by the same computer with both main, or by another
            // computer in the same auditorium with both main. That last case is skipped for scan
            // and procedure stations, but procedure stations still collide when Place is equal and
            // non-empty. Example: two main print acts for auditorium 0101 from different computers
            // collide, while two main scan acts do not.
            if (listedDuplicate is not null)
            {
                return UplodingDuplicateAuditorium(file);
            }

            // Seating is enforced only for main acts of a subject that has seating records. Print
            // and procedure station acts must then name an auditorium that appears in that
            // subject's seating.
            if (IsAct(file.Value.Item2) && !file.Value.Item2.IsReserve && uploadHistory.Any(x => x.SubjectCode == file.Value.Item2.SubjectCode && x.IsSeating))
            {
                // Example: a main print act for auditorium 0101 is refused when the subject has
                // seating records but none for 0101. A main authorization act for the same
                // auditorium passes this rule.
                if ((checkStationType == StationType.StationCompletionProcedure || checkStationType == StationType.StationScanProcedure || checkStationType == StationType.StationPrint) &&
                        !uploadHistory.Any(x => x.SubjectCode == file.Value.Item2.SubjectCode && x.IsSeating && x.AuditoriumCode == file.Value.Item2.AuditoryCode))
                {
                    return UplodWithoutSeating(file);
                }
            }

            // Шаг 2: проверка файлов на повторы с уже переданными в мониторинг актами и журналами
            IEnumerable<UploadHistory> subjectReports = uploadHistory.Where(x => IsAct(file.Value.Item2) && x.ActUploded != null);

            // Uploaded records face the same two rules as listed acts, on computer hash and
            // number. They are not filtered by subject, and only records with an uploaded act
            // count, and only when the file is an act.
            List<ConflictedAct> uploadedConflicts = subjectReports.Where(x => x.ComputerUniqueHash == file.Value.Item2.ComputerUniqueHash && x.PositionNumber != file.Value.Item2.PositionNumber)
                    .Select(x => new ConflictedAct(x, ConflictReasonType.DuplicateComputerUniqueHash)).ToList();

            // As in the list check, number conflicts follow hash conflicts in the message.
            uploadedConflicts.AddRange(subjectReports.Where(x => x.ComputerUniqueHash != file.Value.Item2.ComputerUniqueHash && x.PositionNumber == file.Value.Item2.PositionNumber)
                     .Select(x => new ConflictedAct(x, ConflictReasonType.DuplicatePositionNumber)));

            // Any conflict with an earlier upload refuses the file before the readiness and key
            // rules.
            if (uploadedConflicts.Any())
            {
                return UplodedDuplicateComputerUniqueHash(file, uploadedConflicts);
            }

            // Any earlier record marked as having completed technical readiness control blocks
            // every main act, whatever its subject or auditorium. Reserve acts still pass.
            if (uploadHistory.Any(x => IsAct(file.Value.Item2) && !file.Value.Item2.IsReserve && x.IsControlTechPrepareComplete))
            {
                return CtpCompleteUploadIsBlocked(file);
            }

            // Once any record shows a key created, main print and KEGE acts are blocked.
            // Reserve ones are not.
            if (uploadHistory.Any(x =>
                new[] { ReportTypes.ActPrintStation, ReportTypes.ActKege }.Any(y => y == file.Value.Item2.ReportTypes) && !file.Value.Item2.IsReserve && x.KeyCreated))
            {
                return KeyExistUploadIsBlocked(file);
            }

            // This is the same authorization-and-scanning rule as in the list check, applied to
            // acts already uploaded.
            UploadHistory multiStationHistory = uploadHistory.Where(x => IsAct(file.Value.Item2) && x.ActUploded != null && !x.IsReserve && !file.Value.Item2.IsReserve)
                .Where(x => !(x.StationType == GetStationType(file.Value.Item2.ReportTypes)))
                .Where(x => (x.StationType == StationType.StationAuthorize || x.StationType == StationType.StationScan) &&
                    (GetStationType(file.Value.Item2.ReportTypes) == StationType.StationAuthorize || GetStationType(file.Value.Item2.ReportTypes) == StationType.StationScan))
                .Where(x => x.ComputerUniqueHash == file.Value.Item2.ComputerUniqueHash)
                .FirstOrDefault();

            // Unlike the list check, an earlier upload counts here only when its own record is
            // main and has an uploaded act.
            if (multiStationHistory is not null)
            {
                return UplodMultiStation(file);
            }

            // This is the only conflict with earlier uploads that yields a warning rather than an
            // error: the new act replaces the earlier one. It covers the same station type and
            // subject with either the same computer in another auditorium, or another computer in
            // the same auditorium when both are main. For procedure stations the second case also
            // requires the same non-empty Place.
            UploadHistory replacedUpload = uploadHistory.Where(x => x.StationType == checkStationType && x.SubjectCode == file.Value.Item2.SubjectCode && IsAct(file.Value.Item2) && x.ActUploded != null)
                 .FirstOrDefault(x => (x.ComputerUniqueHash == file.Value.Item2.ComputerUniqueHash && x.AuditoriumCode != file.Value.Item2.AuditoryCode && !x.IsReserve && !file.Value.Item2.IsReserve)
                     || (x.ComputerUniqueHash == file.Value.Item2.ComputerUniqueHash && x.AuditoriumCode != file.Value.Item2.AuditoryCode)
                     || (x.ComputerUniqueHash != file.Value.Item2.ComputerUniqueHash && x.AuditoriumCode == file.Value.Item2.AuditoryCode && !x.IsReserve && !file.Value.Item2.IsReserve
                         && checkStationType != StationType.StationCompletionProcedure && checkStationType != StationType.StationScanProcedure && checkStationType != StationType.StationScan)
                     || (x.ComputerUniqueHash != file.Value.Item2.ComputerUniqueHash && x.AuditoriumCode == file.Value.Item2.AuditoryCode && !x.IsReserve && !file.Value.Item2.IsReserve
                         && (checkStationType == StationType.StationCompletionProcedure || checkStationType == StationType.StationScanProcedure)
                         && GetPalce(file.Value.Item2) == x.Place && !string.IsNullOrEmpty(GetPalce(file.Value.Item2))));

            // The first matching record is shown as the act that will be replaced.
            if (replacedUpload is not null)
            {
                return UplodedDuplicateAuditorium(file, replacedUpload);
            }

            // Null means no seating or auditorium rule applies, and the caller keeps the version
            // result.
            return null;
        }

        /// <summary>
        /// Versions match only when they have the same number of dot-separated parts. A "*" on
        /// either side matches any part. For example, "1.2.*" matches "1.2.7", but "1.2" does not
        /// match "1.2.0". Parts are compared as text, so "01" differs from "1".
        /// </summary>
        private static bool IsEqualVersion(string left, string right)
        {
            // Split keeps empty parts, so "1..2" has three parts, and an empty part matches only
            // an empty part or "*".
            string[] leftParts = left.Split('.');
            string[] rightParts = right.Split('.');

            if (leftParts.Length != rightParts.Length)
            {
                return false;
            }

            for (int i = 0; i < leftParts.Length; i++)
            {
                if (leftParts[i] != rightParts[i] && leftParts[i] != "*" && rightParts[i] != "*")
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Decides success, warning or error by comparing the file's version with the versions
        /// registered for its station type. It always returns an item.
        /// </summary>
        private static UICommon.Item CheckVersion(KeyValuePair<string, Tuple<byte[], BaseReport>> file, SoftVersionDto[] softVersion)
        {
            if (softVersion == null)
            {
                return VersionNotExist(file);
            }

            // The first registered entry that matches the file's version becomes the reference
            // whose CreateDate is compared. If no entry matches, the version is unregistered and
            // the file is refused.
            SoftVersionDto defaultVersion = softVersion.FirstOrDefault(x => IsEqualVersion(x.Version, file.Value.Item2.SoftVersion));
            // An empty list for the station type also ends here, as an unregistered version.
            if (defaultVersion == null)
            {
                return VersionNotExist(file);
            }

            if (IsAct(file.Value.Item2))
            {
                return GetVersionItem(file, defaultVersion, softVersion, (SoftVersionDto dto) => dto.ActControlMode);
            }
            else
            {
                return GetVersionItem(file, defaultVersion, softVersion, (SoftVersionDto dto) => dto.ProtocolControlMode);
            }
        }

        private static UICommon.Item GetVersionItem(KeyValuePair<string, Tuple<byte[], BaseReport>> file, SoftVersionDto version, SoftVersionDto[] softVersion, Func<SoftVersionDto, int> controlMode)
        {
            // Only entries registered later than the matched one count. Control mode 1 refuses the
            // file and mode 2 warns, and a refusal takes precedence over a warning. The newest
            // such entry is the one named as the new version. Acts are judged by ActControlMode
            // and all other reports by ProtocolControlMode.
            SoftVersionDto denyVersion = softVersion.OrderByDescending(x => x.CreateDate).FirstOrDefault(x => x.CreateDate > version.CreateDate && controlMode(x) == 1);
            if (denyVersion != null)
            {
                return DenyVersion(file, denyVersion);
            }

            // Example: the matched version was created on day 1, and entries on days 2 and 3 both
            // have mode 2. The result is a warning that names the day 3 entry. Any later entry
            // with mode 1 would give an error instead.
            SoftVersionDto warnVersion = softVersion.OrderByDescending(x => x.CreateDate).FirstOrDefault(x => x.CreateDate > version.CreateDate && controlMode(x) == 2);
            if (warnVersion != null)
            {
                return WarnVersion(file, warnVersion);
            }

            // Success when no later entry has mode 1 or 2. Entries with any other mode value are
            // ignored.
            return Success(file);
        }

        /// <summary>
        /// Error for a version with no registered match. It shows the current version without its
        /// last part.
        /// </summary>
        private static UICommon.Item VersionNotExist(KeyValuePair<string, Tuple<byte[], BaseReport>> file)
        {
            return new UICommon.Item(file.Key)
            {
                CheckResult = CheckRuleResult.Error,
                Text = $"{Path.GetFileName(file.Key)}.\nПередача запрещена. Незарегистрированная версия станции",
                DataError =
                    new DataError()
                    {
                        Title = $"{file.Value.Item2.ReportTypes.GetDescription(", ")} сформирован на незарегистрированной версии ПО",
                        RedText = $"{file.Value.Item2.ReportTypes.GetDescription(", ")} не может быть передан в мониторинг.\n{Path.GetFileName(file.Key)}",
                        Header = $"ПО, средствами которого сформирован передаваемый файл, имеет незарегистрированную версию.",
                        Text = $"Дальнейшие действия:\r\n" +
                        $"1. Убедитесь в том, что Вы используйте актуальную версию ПО. При необходимости установите новую версию ПО, повторно сформируйте и передайте новый файл.\r\n" +
                        $"2. В случае использования актуальной версии ПО обратитесь на горячую линию.\r\n\r\n" +
                        $"ПО: {GetStationTypeDescription(file.Value.Item2.ReportTypes)}\r\n" +
                        $"{GetStationStr(file.Value.Item2)}\r\n\r\n" +
                        $"Неверные данные: \r\n" +
                        $"Текущая версия: {TrimVersion(file.Value.Item2.SoftVersion)}"
                    },
                Data = file
            };
        }

        /// <summary>
        /// Error naming the newest later entry whose control mode refuses the file. That version
        /// appears without its last part in the steps.
        /// </summary>
        private static UICommon.Item DenyVersion(KeyValuePair<string, Tuple<byte[], BaseReport>> file, SoftVersionDto softVersion)
        {
            return new UICommon.Item(file.Key)
            {
                CheckResult = CheckRuleResult.Error,
                Text = $"{Path.GetFileName(file.Key)}.\nПередача запрещена. Требуется обновление ПО",
                DataError =
                    new DataError()
                    {
                        Title = $"{file.Value.Item2.ReportTypes.GetDescription(", ")} сформирован на недопустимой версии ПО",
                        RedText = $"{file.Value.Item2.ReportTypes.GetDescription(", ")} не может быть передан в мониторинг.",
                        Header = $"ПО, средствами которого сформирован передаваемый файл, требуется обновить.",
                        Text = $"Дальнейшие действия:\r\n" +
                        $"1. Для получения новой версии ПО обратитесь в РЦОИ или на горячую линию.\r\n" +
                        $"ПО: {GetStationTypeDescription(file.Value.Item2.ReportTypes)}\r\n" +
                        $"Новая версия: {TrimVersion(softVersion.Version)}\r\n" +
                        $"2. Установите новую версию ПО, сформируйте и передайте новый файл.\r\n\r\n" +
                        $"ПО: {GetStationTypeDescription(file.Value.Item2.ReportTypes)}\r\n" +
                        $"{GetStationStr(file.Value.Item2)}\r\n\r\n" +
                        $"Неверные данные:\r\n" +
                        $"Текущая версия: {TrimVersion(file.Value.Item2.SoftVersion)}"
                    },
                Data = file
            };
        }

        /// <summary>
        /// A warning, so the file stays uploadable while the user learns of the newest later entry
        /// with warning mode.
        /// </summary>
        private static UICommon.Item WarnVersion(KeyValuePair<string, Tuple<byte[], BaseReport>> file, SoftVersionDto softVersion)
        {
            return new UICommon.Item(file.Key)
            {
                CheckResult = CheckRuleResult.Warning,
                Text = $"{Path.GetFileName(file.Key)}.\nПодготовлен для передачи. Рекомендовано обновление ПО",
                DataError =
                        new DataError()
                        {
                            Title = $"{file.Value.Item2.ReportTypes.GetDescription(", ")} сформирован на устаревшей версии ПО",
                            RedText = $"{file.Value.Item2.ReportTypes.GetDescription(", ")} подготовлен к передаче в мониторинг.\n{Path.GetFileName(file.Key)}",
                            Header = $"ПО, средствами которого сформирован передаваемый файл, рекомендуется обновить.",
                            Text = $"Дальнейшие действия:\r\n" +
                            $"1. Вы можете продолжить использовать текущую версию ПО.\r\n" +
                            $"2. Для получения новой версии ПО обратитесь в РЦОИ или на горячую линию.\r\n" +
                            $"ПО: {GetStationTypeDescription(file.Value.Item2.ReportTypes)}\r\n" +
                            $"Новая версия: {TrimVersion(softVersion.Version)} \r\n" +
                            $"3. Установите новую версию ПО, сформируйте и передайте новый файл.\r\n\r\n" +
                            $"ПО: {GetStationTypeDescription(file.Value.Item2.ReportTypes)}\r\n" +
                            $"{GetStationStr(file.Value.Item2)}\r\n\r\n" +
                            $"Неверные данные:\r\n" +
                            $"Текущая версия: {TrimVersion(file.Value.Item2.SoftVersion)}"
                        },
                Data = file
            };

        }

        /// <summary>
        /// Uses only the key, because the value or its report is null when this runs. Reading
        /// file.Value.Item2 here would fail.
        /// </summary>
        private static UICommon.Item InvalidFormat(KeyValuePair<string, Tuple<byte[], BaseReport>> file)
        {
            return new UICommon.Item(file.Key)
            {
                CheckResult = CheckRuleResult.Error,
                Text = $"{Path.GetFileName(file.Key)}.\nПередача запрещена. Неправильный формат",
                DataError =
                    new DataError()
                    {
                        Title = "Передача запрещена. Неправильный формат",
                        RedText = $"Файл не может быть передан в мониторинг\n{Path.GetFileName(file.Key)}",
                        Header = "Неправильный формат файла. Передача запрещена",
                        Text = "Дальнейшие действия:\r\n" +
                               "1. Убедитесь в том, что Вы добавляете сохраненный на станции ППЭ файл акта или журнала (файл должен иметь расширение *.dat).\r\n" +
                               "2. При необходимости повторно сформируйте и передайте новый файл акта или журнала."
                    },
                Data = file
            };
        }

        /// <summary>
        /// A plain success has no DataError, so the item has no detail text.
        /// </summary>
        private static UICommon.Item Success(KeyValuePair<string, Tuple<byte[], BaseReport>> file)
        {
            return new UICommon.Item(file.Key)
            {
                CheckResult = CheckRuleResult.Success,
                Text = $"{Path.GetFileName(file.Key)}\nПодготовлен для передачи",
                Data = file
            };
        }

        private static string TrimVersion(string version)
        {
            // Null and empty strings are returned as they are.
            if (string.IsNullOrEmpty(version))
            {
                return version;
            }

            int lastIndex = version.LastIndexOf('.');

            if (lastIndex > 0)
            {
                return version.Substring(0, lastIndex);
            }

            return version;
        }

        /// <summary>
        /// Error for a file whose exact bytes were uploaded before. It names the station through
        /// GetStationStr.
        /// </summary>
        private static UICommon.Item Duplicate(KeyValuePair<string, Tuple<byte[], BaseReport>> file)
        {
            return new UICommon.Item(file.Key)
            {
                CheckResult = CheckRuleResult.Error,
                Text = $"{Path.GetFileName(file.Key)}.\nПередача запрещена: Файл уже передавался ранее",
                DataError =
                    new DataError()
                    {
                        Title = $"{file.Value.Item2.ReportTypes.GetDescription(", ")} был передан ранее",
                        RedText = $"{file.Value.Item2.ReportTypes.GetDescription(", ")} не может быть передан в мониторинг.\n{Path.GetFileName(file.Key)}",
                        Header = $"Файл уже был передан ранее или был удален.",
                        Text = $"Дальнейшие действия: \r\n" +
                        $"Если необходимо повторно передать акт/журнал, сформируйте его на соответствующей станции повторно и передайте новый файл.\r\n" +
                        $"ПО: {GetStationTypeDescription(file.Value.Item2.ReportTypes)}\r\n" +
                        $"{GetStationStr(file.Value.Item2)}"
                    },
                Data = file
            };
        }

        /// <summary>
        /// Error text for a main act after readiness control has completed. The text is fixed and
        /// does not name the file's station or auditorium.
        /// </summary>
        private static UICommon.Item CtpCompleteUploadIsBlocked(KeyValuePair<string, Tuple<byte[], BaseReport>> file)
        {
            return new UICommon.Item(file.Key)
            {
                CheckResult = CheckRuleResult.Error,
                Text = Path.GetFileName(file.Key) + ".\nПередача запрещена: Регистрация основных станций после завершения контроля технической готовности невозможна. ",
                DataError =
                    new DataError()
                    {
                        Title = "Регистрация основных станций после завершения КТГ запрещена",
                        RedText = $"Акт основной станции не может быть передан в мониторинг.\n{Path.GetFileName(file.Key)}",
                        Header = "Регистрация основных станций после завершения контроля технической готовности невозможна",
                        Text =
                        $"Дальнейшие действия:\r\n" +
                        $"1. Если статус контроля технической готовности был передан ошибочно, то отмените данный статус и выполните передачу акта основной станции повторно.\r\n" +
                        $"2. Если статус был передан корректно, и требуется зарегистрировать резервную станцию, то выполните следующее:\r\n" +
                        $"  2.1. Отмените передачу текущего акта. \r\n" +
                        $"  2.2. Запустите станцию, акт которой требуется передать, установите признак резервной в настройках экзамена.\r\n" +
                        $"  2.3. Сформируйте новый акт технической готовности резервной станции и зарегистрируйте ее."
                    },
                Data = file
            };
        }

        /// <summary>
        /// Error for a main print or KEGE act once any record shows a created key.
        /// </summary>
        private static UICommon.Item KeyExistUploadIsBlocked(KeyValuePair<string, Tuple<byte[], BaseReport>> file)
        {
            // Only ActKege is named KEGE. The other type blocked here, ActPrintStation, is
            // described as a print station.
            var type = file.Value.Item2.ReportTypes == ReportTypes.ActKege ? "КЕГЭ" : "печати ЭМ";

            return new UICommon.Item(file.Key)
            {
                CheckResult = CheckRuleResult.Error,
                Text = Path.GetFileName(file.Key) + $".\nПередача запрещена: Регистрация основных станций {type} в день экзамена запрещена.",
                DataError =
                    new DataError()
                    {
                        Title = $"Регистрация основных станций {type} в день экзамена запрещена",
                        RedText = $"{file.Value.Item2.ReportTypes.GetDescription(", ")} не может быть передан в мониторинг.\n{Path.GetFileName(file.Key)}",
                        Header = $"Регистрация основных станций печати в день экзамена запрещена.",
                        Text = $"Дальнейшие действия:\n" +
                               $"При необходимости подготовьте и зарегистрируйте дополнительные резервные станции {type}."
                    },
                Data = file
            };
        }

        /// <summary>
        /// This is a warning, so the file is still uploaded and the earlier act is replaced. The
        /// text shows both acts so the user can see which auditorium may need a new act.
        /// </summary>
        private static UICommon.Item UplodedDuplicateAuditorium(KeyValuePair<string, Tuple<byte[], BaseReport>> file,
                                                                UploadHistory serverFile)
        {
            // The replaced record matched on the same station type, so the new file's report
            // description is reused for its line. Its number and auditorium come from the record.
            return new UICommon.Item(file.Key)
            {
                CheckResult = CheckRuleResult.Warning,
                Text = $"{Path.GetFileName(file.Key)}.\nРанее переданный акт будет заменен",
                DataError =
                    new DataError()
                    {
                        Title = "Ранее переданный акт будет заменен",
                        RedText = $"{file.Value.Item2.ReportTypes.GetDescription(", ")} подготовлен к передаче в мониторинг.\n{Path.GetFileName(file.Key)}",
                        Header = $"Внимание! Выбранный акт заменит файл, переданный ранее. Может потребоваться повторная передача корректного акта для другой аудитории.",
                        Text =
                        $"Выбранный файл:\r\n" +
                        $"    Предмет: {(string.IsNullOrEmpty(file.Value.Item2.SubjectName) ? "-" : file.Value.Item2.SubjectName)}\r\n" +
                        $"    {file.Value.Item2.ReportTypes.GetDescription(", ")} ({(file.Value.Item2.IsReserve ? "резервная" : "основная")}) \r\n" +
                        $"    Номер компьютера: {file.Value.Item2.PositionNumber:000}\r\n" +
                        $"    Аудитория: {file.Value.Item2.AuditoryCode:0000} \r\n" +
                        "\r\nФайл, который будет заменен:\r\n" +
                        $"    Предмет: {(string.IsNullOrEmpty(serverFile.SubjectName) ? "-" : serverFile.SubjectName)} \r\n" +
                        $"    {file.Value.Item2.ReportTypes.GetDescription(", ")} ({(serverFile.IsReserve ? "резервная" : "основная")}) \r\n" +
                        $"    Номер компьютера: {serverFile.PositionNumber:000} \r\n" +
                        $"    Аудитория: {serverFile.AuditoriumCode:0000}"
                    },
                Data = file
            };
        }

        /// <summary>
        /// Error for a conflict among the listed files found in the first step, covering both
        /// same-computer and same-auditorium cases.
        /// </summary>
        private static UICommon.Item UplodingDuplicateAuditorium(KeyValuePair<string, Tuple<byte[], BaseReport>> file)
        {
            return new UICommon.Item(file.Key)
            {
                CheckResult = CheckRuleResult.Error,
                Text = $"{Path.GetFileName(file.Key)}.\nПередача запрещена: Недопустимое применение станций в ППЭ",
                DataError =
                        new DataError()
                        {
                            Title = "Недопустимое применение станций в ППЭ",
                            RedText = $"{file.Value.Item2.ReportTypes.GetDescription(", ")} не может быть передан в мониторинг.\n{Path.GetFileName(file.Key)}",
                            Header = $"Уже выбран акт с этого компьютера для другой аудитории; либо выбраны несколько актов для одной аудитории.\nНе допускается использовать компьютер как основную станцию одного типа одновременно в двух и более различных аудиториях.",
                            Text =
                            $"Дальнейшие действия:\r\n" +
                            $"1. Удалите выбранные для передачи акты, содержащие данную ошибку.\r\n" +
                            $"2. Если для передачи были выбраны более одного акта с одного компьютера, сформированные в разное время, то выберите и передайте наиболее актуальный файл.\r\n" +
                            $"3. Если на одном компьютере были сформированы акты для разных аудиторий, то передайте только акт для той аудитории, в которой фактически будет использоваться этот компьютер.\r\n" +
                            $"Для других аудиторий должны быть выделены свои станции.\r\n" +
                            $"4. Если для передачи были выбраны более одного акта с разных компьютеров, у которых в настройках станции были указаны одинаковые номера аудитории, то передайте акт только с компьютера, который фактически будет задействован в указанной аудитории.\r\n" +
                            $"Дополнительно: Рекомендуется выбирать для передачи за один раз акты только одного типа станций."
                        },
                Data = file
            };
        }

        /// <summary>
        /// Both the listed and the uploaded checks use this when main authorization and scanning
        /// acts share a computer.
        /// </summary>
        private static UICommon.Item UplodMultiStation(KeyValuePair<string, Tuple<byte[], BaseReport>> file)
        {
            return new UICommon.Item(file.Key)
            {
                CheckResult = CheckRuleResult.Error,
                Text = $"{Path.GetFileName(file.Key)}.\nПередача запрещена: Станции авторизации и сканирования на одном компьютере",
                DataError =
                        new DataError()
                        {
                            Title = "Недопустимое применение станций в ППЭ",
                            RedText = $"{file.Value.Item2.ReportTypes.GetDescription(", ")} не может быть передан в мониторинг.\n{Path.GetFileName(file.Key)}",
                            Header = $"Не допускается совмещать на одном компьютере основные станции авторизации и сканирования.",
                            Text =
                            $"Дальнейшие действия:\r\n" +
                            $"1. Удалите выбранные для передачи акты станций авторизации и сканирования.\r\n" +
                            $"2. Выделите дополнительный компьютер и установите одну из станций на него, чтобы основные станции авторизации и сканирования были на разных компьютерах (станция сканирования без доступа в сеть Интернет).\r\n" +
                            $"3. На выделенном дополнительном компьютере пройдите контроль технической готовности и сформируйте акт технической готовности.\r\n" +
                            $"4. Передайте акты станций авторизации и сканирования повторно."
                        },
                Data = file
            };
        }

        /// <summary>
        /// Error for a main act whose auditorium is missing from the subject's seating. The
        /// auditorium is padded to four digits, so 101 appears as 0101.
        /// </summary>
        private static UICommon.Item UplodWithoutSeating(KeyValuePair<string, Tuple<byte[], BaseReport>> file)
        {
            return new UICommon.Item(file.Key)
            {
                CheckResult = CheckRuleResult.Error,
                Text = $"{Path.GetFileName(file.Key)}.\nПередача запрещена: Аудитория отсутствует в сведениях о рассадке участников",
                DataError =
                    new DataError()
                    {
                        Title = "Аудитория отсутствует в сведениях о рассадке участников",
                        RedText = $"{file.Value.Item2.ReportTypes.GetDescription(", ")} не может быть передан в мониторинг.\n{Path.GetFileName(file.Key)}",
                        Header = $"Акт сформирован для аудитории, которая отсутствует в сведениях о рассадке участников по предмету.",
                        Text =
                        $"Дальнейшие действия: \r\n" +
                       $"1. Если рассадка участников для аудитории {file.Value.Item2.AuditoryCode:0000} была выполнена, дождитесь обновления сведений о рассадке на федеральном портале и выполните передачу акта повторно. \r\n" +
                       $"2. Если рассадка участников для аудитории {file.Value.Item2.AuditoryCode:0000} не осуществлялась, и код аудитории был задан ошибочно, то скорректируйте его в настройках станции, сформируйте новый акт и выполните передачу повторно.\r\n" +
                        "\r\n    Выбранный файл: \r\n" +
                        $"    Предмет: {(string.IsNullOrEmpty(file.Value.Item2.SubjectName) ? "-" : file.Value.Item2.SubjectName)}\r\n" +
                        $"    {file.Value.Item2.ReportTypes.GetDescription(", ")} ({(file.Value.Item2.IsReserve ? "резервная" : "основная")}) \r\n" +
                        $"    Номер компьютера: {file.Value.Item2.PositionNumber:000} \r\n" +
                        $"    Аудитория: {file.Value.Item2.AuditoryCode:0000} \r\n" +
                       $"    Неверные данные: Аудитория {file.Value.Item2.AuditoryCode:0000} отсутствует в сведениях о рассадке участников на экзамен {file.Value.Item2.ExamDate:dd.MM.yyyy}."
                    },
                Data = file
            };
        }

        /// <summary>
        /// Each conflict is shown through ConflictedAct's string form, one per line after a line
        /// feed and indent, with hash conflicts first.
        /// </summary>
        private static UICommon.Item UplodingDuplicateComputerUniqueHash(KeyValuePair<string, Tuple<byte[], BaseReport>> file, List<ConflictedAct> conflictedFiles)
        {
            return new UICommon.Item(file.Key)
            {
                CheckResult = CheckRuleResult.Error,
                Text = $"{Path.GetFileName(file.Key)}.\nПередача запрещена: Выбраны акты с некорректно присвоенными номерами компьютеров",
                DataError =
                    new DataError()
                    {
                        Title = $"Выбраны акты с некорректно присвоенными номерами компьютеров",
                        RedText = $"{file.Value.Item2.ReportTypes.GetDescription(", ")} не может быть передан в мониторинг.\n{Path.GetFileName(file.Key)}",
                        Header = $"В ППЭ каждый компьютер должен иметь уникальный номер.",
                        Text =
                        $"Дальнейшие действия:\r\n" +
                       $"1. Удалите выбранный для передачи акт.\r\n" +
                       $"2. В настройках станций, на которой был сформирован этот акт, задайте номер станции, отличающийся от номеров, " +
                       $"которые уже присвоены другим компьютерам в ППЭ, использующимся на экзамене.\r\n" +
                       $"3. Проверьте уникальность номеров станций, установленных на других компьютерах, которые планируете использовать на экзамене. При необходимости скорректируйте их, обеспечив уникальность номера каждой станции.\r\n" +
                       $"4. Сформируйте акт (акты) повторно и передайте в мониторинг.\r\n" +
                       $"5. Если ранее уже был передан акт с этой же станции, но с другим номером компьютера, то удалите переданный ранее акт, а после этого передайте данный акт повторно. \r\n" +
                       $"\r\nВыбранный для передачи акт: \r\n    {GetStationTypeDescription(file.Value.Item2.ReportTypes)} {(file.Value.Item2.IsReserve ? "(резервная)" : "(основная)")}, компьютер №{file.Value.Item2.PositionNumber}\r\n" +
                       $"\r\nПеречень других передаваемых актов, с которыми возникает конфликт: \r\n    {String.Join<ConflictedAct>("\n    ", conflictedFiles)}"
                    },
                Data = file
            };
        }

        /// <summary>
        /// Same layout as the listed-conflict error, but the conflicts are upload history records.
        /// </summary>
        private static UICommon.Item UplodedDuplicateComputerUniqueHash(KeyValuePair<string, Tuple<byte[], BaseReport>> file, List<ConflictedAct> conflictedFiles)
        {
            return new UICommon.Item(file.Key)
            {
                CheckResult = CheckRuleResult.Error,
                Text = $"{Path.GetFileName(file.Key)}.\nПередача запрещена: Некорректное присвоение номеров компьютеров",
                DataError =
                    new DataError()
                    {
                        Title = $"Некорректное присвоение номеров компьютеров в ППЭ",
                        RedText = $"{file.Value.Item2.ReportTypes.GetDescription(", ")} не может быть передан в мониторинг.\n{Path.GetFileName(file.Key)}",
                        Header = $"В ППЭ каждый компьютер должен иметь уникальный номер.",
                        Text =
                        $"Дальнейшие действия:\r\n" +
                        $"1. Удалите выбранный для передачи акт.\r\n" +
                        $"2. В настройках станций, на которой был сформирован этот акт, задайте номер компьютера, отличающийся от номеров, " +
                        $"которые уже присвоены другим компьютерам в ППЭ, использующимся на экзамене.\r\n" +
                        $"3. Проверьте уникальность номеров станций, установленных на других компьютерах, которые планируете использовать на экзамене. При необходимости скорректируйте их, обеспечив уникальность номера каждого компьютера.\r\n" +
                        $"4. Сформируйте акт (акты) повторно и передайте в мониторинг.\r\n" +
                        $"5. Если ранее уже был передан акт с этой же станции, но с другим номером компьютера, то удалите переданный ранее акт, а после этого передайте данный акт повторно. \r\n" +
                       $"\r\nВыбранный для передачи акт: \r\n    {GetStationTypeDescription(file.Value.Item2.ReportTypes)} {(file.Value.Item2.IsReserve ? "(резервная)" : "(основная)")}, компьютер №{file.Value.Item2.PositionNumber}\r\n" +
                       $"\r\nПеречень ранее зарегистрированных компьютеров, с которыми конфликтует передаваемый акт: \r\n    {String.Join<ConflictedAct>("\n    ", conflictedFiles)}"
                    },
                Data = file
            };
        }

        /// <summary>
        /// The bad-field list goes into the short text and the detail block, and the
        /// recommendations become the header.
        /// </summary>
        private static UICommon.Item InvalidMetadata(KeyValuePair<string, Tuple<byte[], BaseReport>> file, string invalidParamsMessage, string recomendationMessage, string information)
        {
            var item = file.Value.Item2;
            return new UICommon.Item(file.Key)
            {
                CheckResult = CheckRuleResult.Error,
                Text = $"{Path.GetFileName(file.Key)}.\nПередача запрещена. {invalidParamsMessage} файла не соответствуют текущим настройкам станции авторизации",
                DataError =
                    new DataError()
                    {
                        Title = $"{item.ReportTypes.GetDescription(", ")} не соответствует настройкам станции авторизации",
                        RedText = $"{item.ReportTypes.GetDescription(", ")} не может быть передан в мониторинг.\n{Path.GetFileName(file.Key)}",
                        Header = recomendationMessage,
                        Text = $"Дальнейшие действия:\r\n" +
                        $"1. Убедитесь в правильности даты, кода ППЭ и региона, указанных на станции авторизации.\r\n" +
                        $"2. Убедитесь в правильности даты, кода ППЭ и региона, указанных в ПО, средствами которого был сформирован передаваемый файл. При необходимости внесите изменения, сформируйте и передайте файл повторно.\r\n" +
                        $"3. Для изменения даты на станции авторизации выберите другую дату экзамена в выпадающем списке.\r\n" +
                        $"4. Для изменения региона и кода ППЭ на станции авторизации перейдите на страницу «Настройки».\r\n\r\n" +
                        $"ПО: {GetStationTypeDescription(item.ReportTypes)}\r\n" +
                        $"{GetStationStr(item)}\r\n\r\n" +
                        $"Неверные данные: {invalidParamsMessage}\r\n{information}"
                    },
                Data = file
            };
        }

        private static UICommon.Item InvalidCertificatePackage(KeyValuePair<string, Tuple<byte[], BaseReport>> file, DateTime serverPackageData)
        {
            return new UICommon.Item(file.Key)
            {
                CheckResult = CheckRuleResult.Error,
                Text = $"{Path.GetFileName(file.Key)}.\nПередача запрещена. Требуется обновление загруженного пакета сертификатов РЦОИ",
                DataError =
                    new DataError()
                    {
                        Title = $"Требуется обновление загруженного пакета сертификатов РЦОИ",
                        RedText = $"{file.Value.Item2.ReportTypes.GetDescription(", ")} не может быть передан в мониторинг.\n{Path.GetFileName(file.Key)}",
                        Header = $"Требуется обновить загруженный пакет сертификатов РЦОИ.",
                        Text = string.Format("Дальнейшие действия:\r\n" +
                                             $"1. Удалите выбранный для передачи акт.\r\n" +
                                             $"2. Загрузите и сохраните на флеш-накопитель актуальный пакет сертификатов РЦОИ в разделе Настройки.\r\n" +
                                             $"3. Загрузите актуальный пакет сертификатов РЦОИ на станцию ППЭ.\r\n" +
                                             $"4. Сформируйте и передайте новый файл акта технической готовности станции ППЭ.\r\n\r\n" +
                                             $"Дата формирования загруженного пакета сертификатов РЦОИ:\r\n" +
                                             $"{((ActReport)file.Value.Item2).CertificatePackageCreateTime:dd.MM.yyyy HH:mm:ss}\r\n\r\n" +
                                             $"Дата формирования актуального пакета сертификатов РЦОИ:\r\n" +
                                             $"{serverPackageData:dd.MM.yyyy HH:mm:ss}")
                    },
                Data = file
            };
        }

        // Эту ошибку выдаем в том случае, если соот-ие седтификата выбранному экзамену не найдено.
        private UICommon.Item InvalidCertificateInfo(KeyValuePair<string, Tuple<byte[], BaseReport>> file, IEnumerable<string> appointedCertificates)
        {
            // The cast holds because CheckHeader calls this only after matching an ActReport.
            ActReport actReport = (ActReport)file.Value.Item2;

            // The token in use is named by its registration number, and the assigned ones follow
            // one per line, already de-duplicated by the caller.
            return new UICommon.Item(file.Key)
            {
                CheckResult = CheckRuleResult.Error,
                Text = Path.GetFileName(file.Key) + $".\nПередача запрещена. Назначение используемого токена на экзамен не найдено",
                DataError =
                    new DataError()
                    {
                        Title = $"Назначение используемого токена на экзамен не найдено",
                        RedText = $"{actReport.ReportTypes.GetDescription(", ")} не может быть передан в мониторинг.\n{Path.GetFileName(file.Key)}",
                        Header = $"Требуется заменить загруженный на станцию ППЭ токен.",
                        Text = string.Format("Дальнейшие действия:\r\n" +
                                             $"1. Удалите выбранный для передачи акт.\r\n" +
                                             $"2. Загрузите на станцию назначенный на экзамен токен по ссылке Изменить, доступной при запуске станции ППЭ.\r\n" +
                                             $"3. Перейдите в экзамен и выполните проверку токена.\r\n" +
                                             $"4. Сформируйте и передайте новый файл акта технической готовности станции ППЭ.\r\n\r\n" +
                                             $"Используемый при проверке токен:\r\n" +
                                             $"{actReport.CertificateInfo.RegNumber}\r\n\r\n" +
                                             $"Назначенный на экзамен токен:\r\n" +
                                             $"{String.Join(Environment.NewLine, appointedCertificates)}")
                    },
                Data = file
            };
        }

        /// <summary>
        /// The description of the station type behind a report type, used as the software name in
        /// the messages.
        /// </summary>
        private static string GetStationTypeDescription(ReportTypes reportType)
        {
            return GetStationType(reportType).GetDescription(", ");
        }

        /// <summary>
        /// Each ReportTypes member carries a custom value that is cast directly to StationType. A
        /// member without a matching StationType value would produce an undefined enum value.
        /// </summary>
        private static Evvetia.Common.Infrastructure.Enums.StationType GetStationType(Evvetia.ProtocolEntities.Enums.ReportTypes reportType)
        {
            return (Evvetia.Common.Infrastructure.Enums.StationType)reportType.GetCustom();
        }

        private void _btnDeleteFiles_Click(object sender, EventArgs e)
        {
            // After removal the button and notice are recomputed. Items added later are not
            // re-checked against the remaining ones, but items already listed keep their old
            // results.
            _icFiles.RemoveSelectedItems();
            RefreshVisible();
        }

        /// <summary>
        /// Builds the two-line auditorium and station block shown in most error details, choosing
        /// fields by report type.
        /// </summary>
        private static string GetStationStr(BaseReport report)
        {
            string audNumber = string.Empty;
            string stationnum = string.Empty;

            // Only the fields that make sense for each station type are filled. An unlisted type
            // shows empty auditorium and station values. Head and print stations show "Штаб"
            // instead of an auditorium.
            if (report.ReportTypes == ReportTypes.ActAuthorizeStation || report.ReportTypes == ReportTypes.JournalAuthorizeStation)
            {
                // Example: reserve auditorium 7 gives "0007 Резерв". A main one gives "0007 " with
                // a trailing space.
                audNumber = $"{report.AuditoryCode:0000} {(report.IsReserve ? "Резерв" : "")}";
                stationnum = report.PositionNumber.ToString();
            }
            else if (report.ReportTypes == ReportTypes.ActHeadStation || report.ReportTypes == ReportTypes.JournalHeadStation)
            {
                audNumber = "Штаб";
                stationnum = $"{report.PositionNumber} {(report.IsReserve ? "Резерв" : "")}";
            }
            else if (report.ReportTypes == ReportTypes.ProtocolVoiceStation)
            {
                // A report of this type that is not a ProtocolVoiceReport keeps an empty station
                // value.
                var voiceReport = report as ProtocolVoiceReport;

                audNumber = report.AuditoryCode.ToString("0000");

                if (voiceReport != null)
                {
                    stationnum = voiceReport.Place;
                }
            }
            else if (report.ReportTypes == ReportTypes.ProtocolKegeStation)
            {
                var kegeReport = report as ProtocolKegeReport;

                audNumber = report.AuditoryCode.ToString("0000");

                if (kegeReport != null)
                {
                    stationnum = kegeReport.Place;
                }
            }
            else if (report.ReportTypes == ReportTypes.ActScanStation || report.ReportTypes == ReportTypes.ActKege)
            {
                var actReport = report as ActReport;
                audNumber = report.AuditoryCode.ToString("0000");

                if (actReport != null)
                {
                    stationnum = actReport.Place;
                }
            }
            else if (report.ReportTypes == ReportTypes.ActPrintStation)
            {
                audNumber = "Штаб";
                stationnum = report.PositionNumber.ToString();
            }

            // The two lines are joined with a bare line feed, unlike the carriage return and line
            // feed pairs in the surrounding message text.
            return $"№ аудитории: {audNumber}\nСтанция: {stationnum}";
        }

        /// <summary>
        /// Builds an act describing this authorization station from stored settings and adds it as
        /// one checked item, without reading a file.
        /// </summary>
        private async void _btnAddAuthorization_Click(object sender, EventArgs e)
        {
            // Station settings may be absent, and then both channel types in the act are null.
            var connect = Datasource.Get<SettingsStation>();
            // Station info is required, and without it the click does nothing.
            var info =  Datasource.Get<StationInfo>();

            // Without a selected exam the click is ignored, as the chosen files are, because the
            // act needs the exam date.
            if (info != null && _selectedExamHelper.SelectedExam.HasValue)
            {

                // The WMI service is resolved from the container at click time.
                var broker = AutofacBuilder.Get<IWmiService>();

                // The computer data gathered here becomes part of the act's contents.
                var computerInfo = await broker.GetComputerInfo();

                // A new unique hash is generated here, and its source value is stored with the
                // act.
                var computerUniqueHash = WmiUtility.GetNewUniqueHash(out var computerUniqueValue);

                // This act describes this authorization station itself. Subject and auditorium are
                // zero and the subject name is empty. Its key is the report name, not a file path.
                // It goes through the same CreateItem checks as files read from disk, so an
                // existing upload or a computer hash conflict can still reject it.
                var act = new ActStationClientReport
                {
                    RegionCode = info.RegionCode,
                    StationCode = info.StationCode,
                    ExamDate = _selectedExamHelper.SelectedExam.Value,
                    SoftVersion = VersionHelper.ApplicationVersionFull(Assembly.GetEntryAssembly()),
                    ComputerInfo = computerInfo,
                    ComputerUniqueHash = computerUniqueHash,
                    ComputerUniqueValue = computerUniqueValue,
                    PositionNumber = info.Position,
                    IsReserve = info.IsReserve,
                    MainChanellType = connect?.MainChanellType,
                    ReserveChanellType = connect?.ReserveChanellType,
                    ExamType = ConfigurationService.ConfigurationItem.ExamType,
                    SubjectName = "",
                    SubjectCode = 0,
                    AuditoryCode = 0
                };

                // The act is serialized, so the item carries bytes like a disk file. Those bytes
                // are what TransferBefore hashes and what the host uploads.
                var data = await _serializer.SerializeAsync(act);
                // SelectedExam.Value requires an exam to be selected when this handler runs.
                var file = CreateItem(new KeyValuePair<string, Tuple<byte[], BaseReport>>(act.GetReportName(), new Tuple<byte[], BaseReport>(data, act)));
                // Added after CreateItem, so files added later see this act in the listed-file
                // conflict checks.
                _icFiles.AddItems(new[] { file });
                RefreshVisible();
            }
        }

        /// <summary>
        /// Disposes the designer components when disposing, then lets the base class release the
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout that creates and places the controls and wires each button's Click
        /// handler. The constructor calls it before using _icFiles.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this._icFiles = new UICommon.ItemsContainer();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pn_Commands = new System.Windows.Forms.Panel();
            this._btnUpload = new System.Windows.Forms.Button();
            this.bt_checkConnect = new System.Windows.Forms.Button();
            this._lblError = new System.Windows.Forms.Label();
            this._btnAddAuthorization = new System.Windows.Forms.Button();
            this._btnDeleteFiles = new System.Windows.Forms.Button();
            this._btnAddFiles = new System.Windows.Forms.Button();
            this.pn_Commands.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.label1.Location = new System.Drawing.Point(3, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(237, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Акты готовности и журналы для передачи:";
            // 
            // _icFiles
            // 
            this._icFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._icFiles.Location = new System.Drawing.Point(5, 61);
            this._icFiles.MultiSelect = true;
            this._icFiles.Name = "_icFiles";
            this._icFiles.Size = new System.Drawing.Size(562, 263);
            this._icFiles.TabIndex = 9;
            this._icFiles.VisibleStationCode = false;
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(402, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(33, 34);
            this.panel3.TabIndex = 8;
            // 
            // pn_Commands
            // 
            this.pn_Commands.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pn_Commands.Controls.Add(this._btnUpload);
            this.pn_Commands.Controls.Add(this.panel3);
            this.pn_Commands.Controls.Add(this.bt_checkConnect);
            this.pn_Commands.Location = new System.Drawing.Point(7, 359);
            this.pn_Commands.Name = "pn_Commands";
            this.pn_Commands.Size = new System.Drawing.Size(562, 34);
            this.pn_Commands.TabIndex = 8;
            // 
            // _btnUpload
            // 
            this._btnUpload.BackColor = System.Drawing.Color.White;
            this._btnUpload.Dock = System.Windows.Forms.DockStyle.Left;
            this._btnUpload.Enabled = false;
            this._btnUpload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnUpload.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnUpload.Image = global::StationClient.Core.Properties.Resources.Ok_24;
            this._btnUpload.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnUpload.Location = new System.Drawing.Point(0, 0);
            this._btnUpload.Margin = new System.Windows.Forms.Padding(6);
            this._btnUpload.Name = "_btnUpload";
            this._btnUpload.Size = new System.Drawing.Size(130, 34);
            this._btnUpload.TabIndex = 6;
            this._btnUpload.Text = "Передать";
            this._btnUpload.UseVisualStyleBackColor = false;
            this._btnUpload.Click += new System.EventHandler(this.button1_Click);
            // 
            // bt_checkConnect
            // 
            this.bt_checkConnect.BackColor = System.Drawing.Color.White;
            this.bt_checkConnect.Dock = System.Windows.Forms.DockStyle.Right;
            this.bt_checkConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_checkConnect.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.bt_checkConnect.Image = global::StationClient.Core.Properties.Resources.redCross_24;
            this.bt_checkConnect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bt_checkConnect.Location = new System.Drawing.Point(435, 0);
            this.bt_checkConnect.Margin = new System.Windows.Forms.Padding(6);
            this.bt_checkConnect.Name = "bt_checkConnect";
            this.bt_checkConnect.Size = new System.Drawing.Size(127, 34);
            this.bt_checkConnect.TabIndex = 7;
            this.bt_checkConnect.Text = "Отмена";
            this.bt_checkConnect.UseVisualStyleBackColor = false;
            this.bt_checkConnect.Click += new System.EventHandler(this.bt_checkConnect_Click);
            // 
            // _lblError
            // 
            this._lblError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lblError.AutoSize = true;
            this._lblError.ForeColor = System.Drawing.Color.Red;
            this._lblError.Location = new System.Drawing.Point(4, 327);
            this._lblError.Name = "_lblError";
            this._lblError.Size = new System.Drawing.Size(425, 30);
            this._lblError.TabIndex = 13;
            this._lblError.Text = "Внимание! Обнаружены файлы, передача которых запрещена. \r\nОписание причины см. по" +
    " ссылке Подробнее соответствующего файла.";
            this._lblError.Visible = false;
            // 
            // _btnAddAuthorization
            // 
            this._btnAddAuthorization.BackColor = System.Drawing.Color.White;
            this._btnAddAuthorization.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnAddAuthorization.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnAddAuthorization.Image = global::StationClient.Core.Properties.Resources.addfiles16;
            this._btnAddAuthorization.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnAddAuthorization.Location = new System.Drawing.Point(6, 4);
            this._btnAddAuthorization.Margin = new System.Windows.Forms.Padding(6);
            this._btnAddAuthorization.Name = "_btnAddAuthorization";
            this._btnAddAuthorization.Size = new System.Drawing.Size(146, 33);
            this._btnAddAuthorization.TabIndex = 14;
            this._btnAddAuthorization.Text = "Акт ст. авторизации";
            this._btnAddAuthorization.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnAddAuthorization.UseVisualStyleBackColor = false;
            this._btnAddAuthorization.Click += new System.EventHandler(this._btnAddAuthorization_Click);
            // 
            // _btnDeleteFiles
            // 
            this._btnDeleteFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnDeleteFiles.BackColor = System.Drawing.Color.White;
            this._btnDeleteFiles.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnDeleteFiles.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnDeleteFiles.Image = global::StationClient.Core.Properties.Resources.deletefiles16;
            this._btnDeleteFiles.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnDeleteFiles.Location = new System.Drawing.Point(459, 4);
            this._btnDeleteFiles.Margin = new System.Windows.Forms.Padding(6);
            this._btnDeleteFiles.Name = "_btnDeleteFiles";
            this._btnDeleteFiles.Size = new System.Drawing.Size(110, 33);
            this._btnDeleteFiles.TabIndex = 10;
            this._btnDeleteFiles.Text = "Удалить";
            this._btnDeleteFiles.UseVisualStyleBackColor = false;
            this._btnDeleteFiles.Click += new System.EventHandler(this._btnDeleteFiles_Click);
            // 
            // _btnAddFiles
            // 
            this._btnAddFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnAddFiles.BackColor = System.Drawing.Color.White;
            this._btnAddFiles.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnAddFiles.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnAddFiles.Image = global::StationClient.Core.Properties.Resources.addfiles16;
            this._btnAddFiles.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnAddFiles.Location = new System.Drawing.Point(337, 4);
            this._btnAddFiles.Margin = new System.Windows.Forms.Padding(6);
            this._btnAddFiles.Name = "_btnAddFiles";
            this._btnAddFiles.Size = new System.Drawing.Size(110, 33);
            this._btnAddFiles.TabIndex = 7;
            this._btnAddFiles.Text = "Добавить";
            this._btnAddFiles.UseVisualStyleBackColor = false;
            this._btnAddFiles.Click += new System.EventHandler(this.btnAddFiles_Click);
            // 
            // ActUploadSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._btnAddAuthorization);
            this.Controls.Add(this._lblError);
            this.Controls.Add(this._btnDeleteFiles);
            this.Controls.Add(this._icFiles);
            this.Controls.Add(this.pn_Commands);
            this.Controls.Add(this._btnAddFiles);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.Name = "ActUploadSelector";
            this.Size = new System.Drawing.Size(575, 400);
            this.pn_Commands.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
