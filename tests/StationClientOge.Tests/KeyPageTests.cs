/*
 * Runs the key page end to end. Each test builds the program's Autofac container with the
 * monitoring run's registrations and the page's own, stores a station and a token issued for it,
 * and opens the page in a host form. It then clicks the page's buttons while a Robot answers each
 * window that opens. The Robot keeps a queue of expected windows and their actions, and a WinForms
 * timer runs them; the timer keeps ticking inside modal loops, so a click that opens a save dialog
 * or a message box is answered on the same thread. Results are checked on the page's labels, on
 * files saved to a per-test temp folder, and in the portal's store. The constructor must run
 * first, because Store and Certificate resolve from the container it builds.
 */
namespace StationClientOge.Tests;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Autofac;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.Entities;
using ClientConnectors.Connectors;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Configurations;
using Evvetia.Common.Entitis;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.MVP;
using Evvetia.Common.MVP.Interfaces;
using Evvetia.Common.MVP.Presenters;
using Evvetia.Common.MVP.Views;
using Evvetia.Common.Services;
using Evvetia.Common.WMI;
using Evvetia.Crypto.Infrastructure.Extensions;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.Rsa.Entities;
using Evvetia.Crypto.Rsa.Module;
using Evvetia.ProtocolEntities.Enums;
using Evvetia.Serializer.Serializer;
using Evvetia.Serializer.Serializer.SerializeFormatters;
using Newtonsoft.Json.Linq;
using Scheduler.Core;
using Scheduler.Oge;
using StationClient.Core.CheckConnectors;
using StationClient.Core.Core;
using StationClient.Core.DataInit;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Interfaces.UploadKey;
using StationClient.Core.MVP.Presenters.UploadKey;
using StationClient.Core.MVP.Presenters.UploadKey.KeyRequests;
using StationClient.Core.MVP.Views.UploadKey;
using StationClient.Core.Utils;
using TokenIssuer;
using Xunit;

/// <summary>
/// Tests of the program's container (AutofacBuilder) one at a time, and, since their pages' windows
/// run on their test's thread and Mono's WinForms can fail with windows on several threads at once,
/// not beside other tests.
/// </summary>
[CollectionDefinition(nameof(AutofacBuilder), DisableParallelization = true)]
public class AutofacBuilderCollection
{
}

/// <summary>
/// The key page's jobs through KeyLoaderPresenter and PasswordPresenter with their real views, in
/// the program's container, against the stand-in portal, with the windows they open answered as
/// an operator would. The station's token is issued by the stand-in token issuer from the CA the
/// stand-in portal checks certificates with (its data folder's ca).
/// </summary>
[Collection(nameof(AutofacBuilder))]
public sealed class KeyPageTests : IDisposable
{
  /// <summary>
  /// The station every issued token belongs to, unless a test passes other codes; report texts such
  /// as "ППЭ 1234" and the codes in saved key files are checked against these.
  /// </summary>
  private const int RegionCode = 77;
  private const int StationCode = 1234;
  /// <summary>
  /// Issued tokens are protected with this password; OpenPage types it by default, and tests pass
  /// other text to get the wrong-password errors.
  /// </summary>
  private const string TokenPassword = "Пароль-ППЭ";
  /// <summary>
  /// Robot.Window matches titles exactly, so the password window must be shown with this same
  /// string.
  /// </summary>
  private const string PasswordTitle = "Формирование ключа по паролю";

  /// <summary>The station's code for the hot line: region and station, encoded.</summary>
  private static readonly string Code = "771234".Encode("АБВГДЕ");

  /// <summary>An exam date of the stand-in's seed: Русский язык.</summary>
  private static readonly DateTime ExamDate = new DateTime(2025, 5, 27);

  /// <summary>
  /// Owns the portal the page talks to, the log and the settings; it is registered into the
  /// container and disposed last but one.
  /// </summary>
  private readonly MonitoringRun _run = new();
  /// <summary>
  /// A fresh GUID name keeps each test's saved files apart; Dispose deletes the whole folder
  /// recursively.
  /// </summary>
  private readonly string _folder = Path.Combine(Path.GetTempPath(), "keypage-test-" + Guid.NewGuid().ToString("N"));
  /// <summary>
  /// Opened on the portal store's own "ca" folder, so certificates in tokens it issues are ones the
  /// portal knows and accepts.
  /// </summary>
  private readonly FederalTokenIssuer _issuer;
  /// <summary>
  /// Holds the page control; OpenPage docks the view to fill it.
  /// </summary>
  private readonly Form _host = new Form { ClientSize = new System.Drawing.Size(943, 460) };

  /// <summary>
  /// Order matters: the configuration item is set before Init builds the container, and both OnInit
  /// handlers are subscribed before Init so their registrations are part of it. Store only resolves
  /// after Init, so settings, the station and then the token are written last.
  /// </summary>
  public KeyPageTests()
  {
    Directory.CreateDirectory(_folder);
    ConfigurationService.ConfigurationItem = new ConfigurationItem
    {
      EncryptionType = EncryptionType.ПоФайлу,
      UiType = UiTechnology.Ogepep,
      ExamType = Scheduler.Core.Enums.ExamType.Oge,
    };
    _issuer = FederalTokenIssuer.Open(Path.Combine(_run.StandIn.Store.Folder, "ca"));
    AutofacBuilder.OnInit += _run.Register;
    AutofacBuilder.OnInit += Register;
    // Builds the container, calling every OnInit subscriber with the builder.
    AutofacBuilder.Init();
    // AuthorizationHelper keeps the first store it resolves for the process; each test has its own.
    typeof(AuthorizationHelper).GetField("_datasource", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
    // UseToken reads SettingsStation back through Store.Get and changes it, so the settings must
    // already be saved here.
    _run.SaveSettings(Store);
    Store.SaveSingle(new StationInfo { RegionCode = RegionCode, StationCode = StationCode });
    UseToken(_issuer, RegionCode, StationCode);
  }

  /// <summary>
  /// Tears down in reverse: the app exits and the host closes first, then the store is disposed.
  /// The handlers are unsubscribed so the next test's Init does not also register this instance's
  /// ones. The folder is deleted only after that.
  /// </summary>
  public void Dispose()
  {
    AutofacBuilder.Get<IApp>().Exit();
    _host.Dispose();
    ((IDisposable)Store).Dispose();
    AutofacBuilder.OnInit -= _run.Register;
    AutofacBuilder.OnInit -= Register;
    _run.Dispose();
    Directory.Delete(_folder, true);
  }

  /// <summary>
  /// Resolved on every use, so it always refers to the container the current test's Init built.
  /// </summary>
  private static IDatasourceService Store => AutofacBuilder.Get<IDatasourceService>();

  /// <summary>The token Settings loaded: issued for the station by the CA given.</summary>
  private static OgeTokenContainer UseToken(FederalTokenIssuer issuer, int regionCode, int stationCode)
  {
    // The issuer's bytes are read with the OGE formatter into the container type that settings
    // hold. A test can call this again before OpenPage to swap in a token from another CA or
    // region.
    var token = new CryptoSerializer(new SerializeFormatterOge(), null).Deserialize<OgeTokenContainer>(
      new MemoryStream(issuer.IssueToken(regionCode, stationCode, TokenPassword)), new VersionDeserialiser<OgeTokenContainer>());
    var settings = Store.Get<SettingsStation>();
    settings.OgeToken = token;
    // The file name is stored beside the token itself.
    settings.OgeTokenFileName = "station.tkn";
    Store.Save(settings);
    return token;
  }

  /// <summary>What Registrations and Program register for the key page, beside the monitors' part.</summary>
  private static void Register(ContainerBuilder builder)
  {
    builder.RegisterType<WMIEvents>().As<IWMIEvents>().SingleInstance();
    builder.RegisterType<SelectedExamHelper>().As<ISelectedExamHelper>().SingleInstance();
    builder.RegisterType<AuthorizationHelper>().As<IAuthorizationHelper>().SingleInstance();
    builder.RegisterType<KeyLoaderRequest>().As<IKeyLoaderRequest>();
    builder.RegisterInstance(new ScheduleManager(new RegionSourceOge(), new SubjectSourceOge())).As<IScheduleManager>();
    builder.RegisterType<ScheduleLoaderService>().As<IScheduleLoaderService>().SingleInstance();
    // When the crypto instance is activated, it loads the token from the stored settings; with no
    // settings, null is passed through to LoadContainer.
    builder.RegisterModule(new RsaModules(true, x =>
    {
      var settings = x.Context.Resolve<IDatasourceService>().Get<SettingsStation>();
      x.Instance.LoadContainer(settings?.OgeToken);
    }));
    builder.RegisterType<KeyLoaderView>().As<IKeyLoaderView>().SingleInstance();
    builder.RegisterType<UploadReserveKeyView>().As<IUploadReserveKeyView>().SingleInstance();
    builder.RegisterType<ReportView>().As<IReportView>().SingleInstance();
    builder.RegisterType<KeyLoaderPresenter>().SingleInstance();
    builder.RegisterType<ReportPresenter>().SingleInstance();
    builder.RegisterType<ErrorWindowView>().As<IErrorWindowView>();
    builder.RegisterType<ErrorWindowPresenter>();
    builder.RegisterType<PasswordPresenter>().As<IPasswordPresenter>();
    // This prefix becomes the first line of the password key file, as the password test reads it
    // back.
    builder.RegisterType<PasswordView>().As<IPasswordView>().WithParameter("prefix", "KEY_PASS_OGE");
  }

  /// <summary>
  /// The page as MainForm shows it once the portal is connected and its exam dates came: in the
  /// window, then DisplayStep; the date chosen, and the token's password typed.
  /// </summary>
  private Control OpenPage(string password = TokenPassword)
  {
    // Both monitors start here, and the wait below runs until their exam dates include ExamDate.
    AutofacBuilder.Get<IFederalExamDate>().Start();
    AutofacBuilder.Get<IQualeRexManager>().Start();
    Robot.WaitFor(() => AutofacBuilder.Get<IApplicationMessage>().ExamDates.Contains(ExamDate));
    // Made here, on the window's thread, before the presenter's workers use them.
    AutofacBuilder.Get<ReportPresenter>();
    AutofacBuilder.Get<IUploadReserveKeyView>();
    // It must come after the two resolves above, which are made on this thread first.
    var presenter = AutofacBuilder.Get<KeyLoaderPresenter>();
    var view = presenter.ViewControl;
    view.Dock = DockStyle.Fill;
    _host.Controls.Add(view);
    _host.Show();
    // DisplayStep sets the forced-read flag that the wait below polls until the token list has
    // been bound again.
    presenter.DisplayStep();
    // DisplayStep has the token list bound again; a click before that pass could read no token.
    var forced = typeof(KeyLoaderPresenter).GetField("_forceReadContainers", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
    // Times out after 30 seconds. The state lambda puts the token and date counts, the connection
    // text and the logged errors into the failure message.
    Robot.WaitFor(() => !(bool)forced.GetValue(presenter) && Find<ComboBox>(view, "_cbContainers").Items.Count == 1 && Find<ComboBox>(view, "_cbDates").Items.Contains("27.05.2025")
      && Find<Label>(view, "_lblConnection").Text.EndsWith("соединение установлено"), 30,
      () => $"tokens {Find<ComboBox>(view, "_cbContainers").Items.Count}, dates {Find<ComboBox>(view, "_cbDates").Items.Count}, {Find<Label>(view, "_lblConnection").Text}; {string.Join("; ", _run.Log.Errors)}");
    // Choosing the date sets the shared selected exam, which the next line checks before any
    // request uses it.
    Find<ComboBox>(view, "_cbDates").SelectedItem = "27.05.2025";
    Assert.Equal(ExamDate, AutofacBuilder.Get<ISelectedExamHelper>().SelectedExam);
    Robot.Type(view, "_tbPassword", password);
    return view;
  }

  /// <summary>
  /// Searches the whole control tree; Single throws when the name is missing or used twice.
  /// </summary>
  private static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

  /// <summary>
  /// Returns "" while the label is hidden, so an assertion of "" means no error is on show.
  /// </summary>
  private static string ErrorText(Control view) => Find<Label>(view, "_lblError").Visible ? Find<Label>(view, "_lblError").Text : "";

  private static string Report(Form window, string label) => Find<Label>(window, label).Text;

  /// <summary>
  /// Matches any form that contains a ReportView anywhere in its tree, whatever its title.
  /// </summary>
  private static bool IsReport(Form window) => PageFixture.All(window).OfType<ReportView>().Any();

  [Fact]
  public void StationIsAuthorisedWithItsTokensPasswordOnly()
  {
    var view = OpenPage("не тот пароль");
    Robot.Click(view, "_btnAuthorize");
    Assert.Equal("Пароль к токену указан неверно", ErrorText(view));
    Assert.False(AutofacBuilder.Get<IAuthorizationHelper>().IsAuthorized);

    Robot.Type(view, "_tbPassword", TokenPassword);
    new Robot()
      .Step("report", IsReport, w =>
      {
        // Each report line names station 1234 and date 27.05.2025, which come from the stored
        // station and the chosen date.
        Assert.Equal("Член ГЭК: ППЭ 1234", Report(w, "_lblName"));
        Assert.StartsWith("Сертификат " + Certificate().SerialNumber + " выдан удостоверяющим центром портала", Report(w, "_lblSert"));
        Assert.Equal("ППЭ 1234 назначен на экзамены 27.05.2025: Русский язык", Report(w, "_lblAppointed"));
        Assert.Equal("ППЭ 1234: авторизация на экзамены 27.05.2025 выполнена", Report(w, "_lblExamDate"));
        // The upload-key hint stays hidden on success; in the other-region test it is shown.
        Assert.False(Find<Label>(w, "_lblUploadKey").Visible);
        Robot.Click(w, "_btnClose");
      })
      .Run(() => Robot.Click(view, "_btnAuthorize"));

    Assert.Equal("", ErrorText(view));
    Assert.True(AutofacBuilder.Get<IAuthorizationHelper>().IsAuthorized);
    // Exactly one error is logged, the one from the first attempt, so the successful run logs
    // none.
    Assert.Equal(new[] { "Пароль к токену указан неверно" }, _run.Log.Errors);
  }

  [Fact]
  public void MainKeyOfTheExamDateIsSavedAndIsTheSameOnTheNextRequest()
  {
    // The key file is JSON; the same date is asked for twice, and both files must be identical
    // byte for byte.
    var view = OpenPage();
    var file = Path.Combine(_folder, "main.dat");
    new Robot()
      .SaveAs(file)
      .Message("Ключ успешно сохранен.")
      .Run(() => Robot.Click(view, "_btnMainKey"));

    var key = JObject.Parse(File.ReadAllText(file));
    Assert.Equal("main", (string)key["Kind"]);
    Assert.Equal(new[] { RegionCode, StationCode }, new[] { (int)key["RegionCode"], (int)key["StationCode"] });
    Assert.Equal("2025-05-27", (string)key["ExamDate"]);
    // Only subject 1 is listed for 27.05.2025.
    Assert.Equal(new[] { 1 }, key["SubjectCodes"].Select(x => (int)x));

    var again = Path.Combine(_folder, "again.dat");
    new Robot().SaveAs(again).Message("Ключ успешно сохранен.").Run(() => Robot.Click(view, "_btnMainKey"));
    // Equal bytes show the second request gets the same key for the date, not a newly made one.
    Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(again));
  }

  [Fact]
  public void ReserveKeyIsSavedForAChosenReserveSeatAndTakesItsKitsFromTheReservePacks()
  {
    var view = OpenPage();
    var file = Path.Combine(_folder, "reserve.dat");
    new Robot()
      .Window("Получение резервного ключа", w =>
      {
        Assert.Equal("Резервная станция", Find<ComboBox>(w, "_cbRequestType").Text);
        Assert.Equal("01 - Русский язык", Find<ComboBox>(w, "_cbSubject").Text);
        Assert.Equal(new[] { "----", "0001", "0002" }, Texts(Find<ComboBox>(w, "_cbAuditorium")));
        // Get key stays disabled until an auditorium is chosen.
        Assert.False(Find<Button>(w, "_btnGetKey").Enabled);
        Find<ComboBox>(w, "_cbAuditorium").SelectedIndex = 2;
        Assert.Equal(new[] { "02" }, Texts(Find<ComboBox>(w, "_cbPosition")));
        Assert.Equal("Доступно резервных комплектов ЭМ: 3", Find<Label>(w, "_lblAvailable").Text);
        Find<NumericUpDown>(w, "_nudIkCount").Value = 2;
        Robot.Click(w, "_btnGetKey");
      })
      .SaveAs(file)
      .Message("Ключ успешно сохранен.")
      .Window("Получение резервного ключа", w => Robot.Click(w, "_btnClose"))
      .Run(() => Robot.Click(view, "_btnReserveKey"), log: () => string.Join("; ", _run.Log.Errors));

    var key = JObject.Parse(File.ReadAllText(file));
    Assert.Equal("reserve", (string)key["Kind"]);
    Assert.Equal(new[] { 1 }, key["SubjectCodes"].Select(x => (int)x));
    var state = _run.StandIn.Store;
    // 3 packs minus the 2 kits requested leaves 1.
    Assert.Equal(1, state.Read(s => s.ReservePacks.Single(p => p.ExamDate == ExamDate && p.SubjectCode == 1).Count));
    var given = state.Read(s => s.IssuedKeys.Single());
    // The portal recorded auditorium 2, position 2 and 2 kits as a reserve-station request.
    Assert.Equal((2, 2, 2, KeyRequestType.ReserveStation), (given.AuditoriumCode, given.PositionNumber, given.IkCount, given.RequestType));

    // The seat has its key now: the next request offers only the other auditorium's one.
    new Robot()
      .Window("Получение резервного ключа", w =>
      {
        Assert.Equal(new[] { "----", "0001", "0002" }, Texts(Find<ComboBox>(w, "_cbAuditorium")));
        Find<ComboBox>(w, "_cbAuditorium").SelectedIndex = 2;
        // Auditorium 0002 now lists no seat, and the available count shows the 1 pack left.
        Assert.Empty(Texts(Find<ComboBox>(w, "_cbPosition")));
        Assert.Equal("Доступно резервных комплектов ЭМ: 1", Find<Label>(w, "_lblAvailable").Text);
        Robot.Click(w, "_btnClose");
      })
      .Run(() => Robot.Click(view, "_btnReserveKey"));
  }

  [Fact]
  public void TokensCertificateIsSavedFromTheReport()
  {
    // The report's only link saves the token's certificate through the save dialog; the file must
    // equal the certificate's raw bytes.
    var view = OpenPage();
    var file = Path.Combine(_folder, "token.cer");
    new Robot()
      .Step("report", IsReport, w =>
      {
        // LinkLabel has no public click, so ClickLink raises its handler directly.
        Robot.ClickLink(PageFixture.All(w).OfType<LinkLabel>().Single());
        Robot.Click(w, "_btnClose");
      })
      .SaveAs(file)
      .Run(() => Robot.Click(view, "_btnAuthorize"));

    Assert.Equal(Certificate().RawData, File.ReadAllBytes(file));
  }

  [Fact]
  public void TokenFromAnotherCertificationAuthorityIsNotKnownToThePortal()
  {
    // A CA in the test's own folder, which the portal has no copy of.
    UseToken(FederalTokenIssuer.Open(Path.Combine(_folder, "other-ca")), RegionCode, StationCode);
    var view = OpenPage();

    Robot.Click(view, "_btnMainKey");
    // First refusal: the portal has no record of this serial at all.
    Assert.Equal($"На портале нет данных о сертификате токена ОГЭ {Certificate().SerialNumber}. Обратитесь в Ваш РЦОИ.", ErrorText(view));

    // Put among the certificates the portal's CA issued, its signature still gives it away.
    File.WriteAllBytes(Path.Combine(_run.StandIn.Store.Folder, "ca", "issued", Certificate().SerialNumber + ".cer"), Certificate().RawData);
    Robot.Click(view, "_btnMainKey");
    // Second refusal: the serial is now known, but the certificate fails the check against the
    // portal's CA.
    Assert.Equal($"Сертификат токена ОГЭ {Certificate().SerialNumber} не выдан удостоверяющим центром портала", ErrorText(view));
    // Neither refusal issued a key.
    Assert.Empty(_run.StandIn.Store.Read(s => s.IssuedKeys));
  }

  [Fact]
  public void TokenOfAnotherRegionLeavesTheRegionUnconfirmedAndGivesNoMainKey()
  {
    // The token says region 50 while the stored station is in 77.
    UseToken(_issuer, 50, StationCode);
    var view = OpenPage();

    // The region warning is answered with ОК first, then the report is checked; the order of the
    // steps matters.
    new Robot()
      .Step("region message", f => f is DialogWindow d && d.Message.Contains("данные поля «Регион» не подтверждены"),
        f => PageFixture.All(f).OfType<Button>().Single(b => b.Text == "ОК").PerformClick())
      .Step("report", IsReport, w =>
      {
        Assert.Equal("ППЭ 1234: авторизация на экзамены 27.05.2025 не выполнена", Report(w, "_lblExamDate"));
        Assert.True(Find<Label>(w, "_lblUploadKey").Visible);
        Robot.Click(w, "_btnClose");
      })
      .Run(() => Robot.Click(view, "_btnMainKey"));

    // Neither authorisation nor a key follows from the region mismatch.
    Assert.False(AutofacBuilder.Get<IAuthorizationHelper>().IsAuthorized);
    Assert.Empty(_run.StandIn.Store.Read(s => s.IssuedKeys));
  }

  [Fact]
  public void KeyFromPasswordsIsNotOpenedWithoutTheTokensPassword()
  {
    var view = OpenPage("не тот пароль");

    Robot.Click(view, "_btnPasswordKey");

    // This message ends in "!", unlike the authorise button's one for the same case.
    Assert.Equal("Пароль к токену указан неверно!", ErrorText(view));
  }

  [Fact]
  public void ReserveFormAsksOnlyForASeatOfTheChosenKindWhileItsSubjectHasPacks()
  {
    // The reserve form is used alone, without the container; ClearForm comes before the data is
    // set.
    var view = new UploadReserveKeyView();
    ReserveKeyArgs asked = null;
    view.OnGetKey += a => asked = a;
    view.ClearForm();
    view.MaxReserveIk = 4;
    // For subject 1: seat 1 is a print station with a key, seat 2 is a reserve seat without one,
    // and seat 3 is a reserve seat with a key. Seat 7 is a KEGE reserve seat for subject 22.
    view.PositionExams = new[]
    {
      Seat(1, 1, 1, false, ReportTypes.ActPrintStation, 1),
      Seat(1, 1, 2, true, ReportTypes.ReserveStation),
      Seat(1, 1, 3, true, ReportTypes.ReserveStation, 1),
      Seat(22, 5, 7, true, ReportTypes.KegeReserveStation),
    };
    // Packs left per subject code: 2 for subject 1 and none for subject 22.
    view.AvailablePacksCount = new Dictionary<int, int> { { 1, 2 }, { 22, 0 } };
    var kind = Find<ComboBox>(view, "_cbRequestType");

    // A reserve station: seat 3 holds a key already.
    Assert.Equal(new[] { "0001" }, Texts(Find<ComboBox>(view, "_cbAuditorium")));
    Assert.Equal(new[] { "02" }, Texts(Find<ComboBox>(view, "_cbPosition")));
    // The kit limit follows MaxReserveIk (4), not the 2 packs subject 1 has.
    Assert.Equal(4, Find<NumericUpDown>(view, "_nudIkCount").Maximum);
    Find<NumericUpDown>(view, "_nudIkCount").Value = 4;
    Robot.Click(view, "_btnGetKey");
    // The OnGetKey handler receives the request as the form built it: kind, subject 1, auditorium
    // 1, seat 2, 4 kits.
    Assert.Equal((KeyRequestType.ReserveStation, 1, 1, 2, 4), (asked.RequestType, asked.SubjectCode, asked.AuditoriumCode, asked.PositionCode, asked.IKCount));

    // A station that got its key: seats 1 and 3.
    kind.SelectedIndex = 2;
    Assert.Equal(new[] { "--", "01", "03" }, Texts(Find<ComboBox>(view, "_cbPosition")));
    Assert.False(Find<Button>(view, "_btnGetKey").Enabled);

    // A KEGE reserve station, but no packs are left for its subject.
    kind.SelectedIndex = 1;
    Assert.Equal("22 - Информатика", Find<ComboBox>(view, "_cbSubject").Text);
    Assert.Equal(new[] { "07" }, Texts(Find<ComboBox>(view, "_cbPosition")));
    Assert.False(Find<Button>(view, "_btnGetKey").Enabled);
  }

  /// <summary>
  /// Builds one seat. Hash joins the auditorium and the position, and KeyExistOnSubject lists the
  /// subjects whose key the seat holds; with no keys it is empty.
  /// </summary>
  private static PositionExamDto Seat(int subject, int auditorium, int position, bool reserve, ReportTypes type, params int[] keys) => new PositionExamDto
  {
    SubjectCode = subject,
    SubjectName = subject == 22 ? "Информатика" : "Русский язык",
    AuditoriumCode = auditorium,
    AuditoriumCodeUploaded = auditorium,
    PositionNumber = position,
    IsReserve = reserve,
    DataType = type,
    Hash = $"{auditorium}-{position}",
    KeyExistOnSubject = keys
  };

  /// <summary>
  /// Read from the crypto service, which the RsaModules callback loads from the token in settings,
  /// so it follows the last UseToken.
  /// </summary>
  private static X509Certificate2 Certificate() => AutofacBuilder.Get<ICryptoService>().GetCertificate();

  /// <summary>
  /// Items are Tuple&lt;int, string&gt;, and only their texts are compared; any other item type
  /// makes Cast throw.
  /// </summary>
  private static string[] Texts(ComboBox comboBox) => comboBox.Items.Cast<Tuple<int, string>>().Select(x => x.Item2).ToArray();

  [Fact]
  public void KeyFromPasswordsIsFormedFromThePasswordsAddedForTheExamDate()
  {
    var examDate = new DateTime(2025, 5, 27);
    // The presenter takes its date from the shared selected exam, set here directly because the
    // page is never opened.
    AutofacBuilder.Get<ISelectedExamHelper>().SelectedExam = examDate;
    var file = Path.Combine(_folder, "password.dat");
    // As KeyLoaderPresenter opens it once the token's password is right.
    var presenter = AutofacBuilder.Get<IPasswordPresenter>();

    new Robot()
      .Window(PasswordTitle, w =>
      {
        // The code label shows Code exactly as encoded.
        Assert.Equal("Код станции: " + Code, Find<Label>(w, "_lblCode").Text);
        Assert.Equal("Регион 77, ППЭ 1234, экзамен 27.05.2025", Find<Label>(w, "_lblStation").Text);
        // The lower-case entry is stored upper-cased. Adding the same password in capitals then
        // only shows the duplicate label, and the next add hides it.
        Add(w, "аб1п37");
        Add(w, "АБ1П37");
        Assert.True(Find<Label>(w, "_lblDuplicate").Visible);
        Add(w, "ВГ1О52");
        Assert.False(Find<Label>(w, "_lblDuplicate").Visible);
        Add(w, "ДЕ2П11");
        var list = Find<ListBox>(w, "_lbPasswords");
        // Three passwords remain after the duplicate was refused.
        Assert.Equal(new[] { "АБ1П37", "ВГ1О52", "ДЕ2П11" }, list.Items.Cast<KeyPassword>().Select(p => p.Pass));
        // Index 2 is "ДЕ2П11", so the saved file keeps the other two.
        list.SelectedIndex = 2;
        Robot.Click(w, "_btnDelete");
        Assert.Single(list.Items.Cast<KeyPassword>(), p => p.Pass == "ВГ1О52");
        Robot.Click(w, "_btnSaveKey");
      })
      .SaveAs(file)
      .Message("Ключ успешно сохранен.")
      .Window(PasswordTitle, w => Robot.Click(w, "_btnClose"))
      .Run(() => FormViewer.ShowModal(null, presenter.ViewControl, PasswordTitle));

    // The key file is line-based: the view's prefix, the station code, the date, then the
    // passwords in the order they were added.
    Assert.Equal(new[] { "KEY_PASS_OGE", Code, "27.05.2025", "АБ1П37", "ВГ1О52" }, File.ReadAllLines(file));
    // The passwords are also stored per exam date, after the deletion.
    Assert.Equal(new[] { "АБ1П37", "ВГ1О52" }, Store.GetAll<KeyPassword>(p => p.ExamDate == examDate).Select(p => p.Pass));
  }

  [Fact]
  public void KeyFromPasswordsIsNotSavedWhenTheOperatorStopsOnASubjectWithoutBothPasswords()
  {
    // On 20 May the subject is "02 - Математика"; with only one password added, saving asks
    // whether to go on, and No is answered.
    AutofacBuilder.Get<ISelectedExamHelper>().SelectedExam = new DateTime(2025, 5, 20);
    var presenter = AutofacBuilder.Get<IPasswordPresenter>();

    new Robot()
      .Window(PasswordTitle, w =>
      {
        Add(w, "АБ2П37");
        Robot.Click(w, "_btnSaveKey");
      })
      .Answer("02 - Математика", "No")
      .Window(PasswordTitle, w => Robot.Click(w, "_btnClose"))
      .Run(() => FormViewer.ShowModal(null, presenter.ViewControl, PasswordTitle));

    // No save dialog step is queued, and no .dat file appears in the folder.
    Assert.Empty(Directory.GetFiles(_folder, "*.dat"));
  }

  private static void Add(Control window, string password)
  {
    Robot.Type(window, "_tbPassword", password);
    Robot.Click(window, "_btnAdd");
  }

  /// <summary>
  /// Answers the windows the page opens, in order, from a timer on the test's thread, which the
  /// modal windows keep running.
  /// </summary>
  private sealed class Robot
  {
    /// <summary>
    /// Only the head of the queue is looked for on each tick, so steps must be queued in the order
    /// the windows open.
    /// </summary>
    private readonly Queue<(string What, Func<Form, bool> Match, Action<Form> Act)> _steps = new Queue<(string, Func<Form, bool>, Action<Form>)>();
    /// <summary>
    /// Keeps the first failure only, because later ones usually follow from it.
    /// </summary>
    private Exception _failure;

    public Robot Window(string title, Action<Form> act) => Step("window " + title, f => f.Text == title, act);

    public Robot Message(string text) => Answer(text, "OK");

    /// <summary>
    /// Mnemonic ampersands are stripped from button texts before they are compared.
    /// </summary>
    public Robot Answer(string text, string button) => Step("message " + text,
      f => MessageText(f)?.Contains(text) == true,
      f => PageFixture.All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick());

    /// <summary>Mono's message box draws its text itself; it keeps it in a field.</summary>
    private static string MessageText(Form form) =>
      form.GetType().Name != "MessageBoxForm" ? null :
      string.Join("\n", form.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
        .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(form)));

    /// <summary>Mono's save dialog: the file name box, then Save.</summary>
    public Robot SaveAs(string file) => Step("save as " + file, f => f.Text == "Save As", f =>
    {
      // The only editable combo box in the dialog is the file name box.
      PageFixture.All(f).OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
      PageFixture.All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
    });

    public Robot Step(string what, Func<Form, bool> match, Action<Form> act)
    {
      _steps.Enqueue((what, match, act));
      return this;
    }

    /// <summary>Starts the job and fails if a step is left or one failed.</summary>
    public void Run(Action start, int seconds = 60, Func<string> log = null)
    {
      // Every 100 ms the timer looks for the head step's window; it also ticks inside modal loops.
      var timer = new Timer { Interval = 100 };
      var deadline = DateTime.Now.AddSeconds(seconds);
      timer.Tick += (s, e) =>
      {
        if (_steps.Count == 0)
          return;
        var step = _steps.Peek();
        // The last visible match is taken, so a newer window with the same title wins.
        var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && step.Match(f));
        if (form == null)
        {
          if (DateTime.Now > deadline)
          {
            // Past the deadline, it records which forms are open with their texts, then closes
            // every modal form so that start can return.
            _failure ??= new TimeoutException(log?.Invoke() + " No " + step.What + "; open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " " + f.Text + " " + f.Visible + " " + (MessageText(f) ?? string.Join("|", PageFixture.All(f).OfType<Label>().Where(l => l.Visible).Select(l => l.Text))))));
            Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close());
          }
          return;
        }
        // Dequeued before the action runs, so the next tick already looks for the following
        // window.
        _steps.Dequeue();
        // Posted, so that a window the step opens runs its loop outside this tick.
        form.BeginInvoke((Action)(() =>
        {
          try
          {
            step.Act(form);
          }
          catch (Exception ex)
          {
            _failure ??= ex;
            // Closing the failing form ends its modal loop, and the failure is rethrown after
            // start returns.
            form.Close();
          }
        }));
      };
      timer.Start();
      try
      {
        start();
        // Blocks here only once start has returned; while start is in a modal loop, the timer
        // still drives the steps.
        WaitFor(() => _steps.Count == 0 || _failure != null, seconds);
      }
      finally
      {
        timer.Stop();
        timer.Dispose();
      }
      if (_failure != null)
        throw new Exception("Window step failed", _failure);
      // With no failure but steps left over, their names show which windows never came.
      Assert.Empty(_steps.Select(s => s.What));
    }

    /// <summary>
    /// Pumps messages every 20 ms until done, and fails with the state text after the deadline.
    /// </summary>
    public static void WaitFor(Func<bool> done, int seconds = 30, Func<string> state = null)
    {
      var deadline = DateTime.Now.AddSeconds(seconds);
      while (!done())
      {
        Assert.True(DateTime.Now < deadline, "timed out " + state?.Invoke());
        Application.DoEvents();
        System.Threading.Thread.Sleep(20);
      }
    }

    /// <summary>
    /// Calls the protected OnLinkClicked with the first link, raising LinkClicked as a mouse click
    /// would.
    /// </summary>
    public static void ClickLink(LinkLabel link) =>
      typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
        .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });

    public static void Type(Control root, string name, string text) => Find<TextBox>(root, name).Text = text;

    public static void Click(Control root, string name)
    {
      var button = Find<Button>(root, name);
      // A disabled button fails here by name, before any window is waited for.
      Assert.True(button.Enabled, name + " is disabled");
      button.PerformClick();
    }
  }
}
