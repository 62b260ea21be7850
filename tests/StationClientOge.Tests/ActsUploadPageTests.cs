namespace StationClientOge.Tests;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using ClientConnectors.Connectors;
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Entitis;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.MVP;
using Evvetia.Common.MVP.Interfaces;
using Evvetia.Common.MVP.Presenters;
using Evvetia.Common.MVP.Views;
using Evvetia.Common.Services;
using Evvetia.Common.WMI;
using Evvetia.DataTransfer;
using Evvetia.ProtocolEntities;
using Evvetia.ProtocolEntities.Acts;
using Evvetia.ProtocolEntities.Enums;
using Evvetia.Serializer.Serializer;
using Evvetia.Serializer.Serializer.SerializeFormatters;
using Evvetia.ValidationMessage.Enums;
using RegionService.Interfaces;
using StandInServers;
using StandInServers.Services;
using StationClient.Core.CheckConnectors;
using StationClient.Core.Core;
using StationClient.Core.Core.Cache;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Interfaces.DocumentUploads;
using StationClient.Core.MVP.Presenters.DocumentUploads;
using StationClient.Core.MVP.Views.ActsUpload;
using StationClient.Core.UIManagers;
using StationClient.Core.Utils;
using Xunit;

/// <summary>
/// The acts upload page as the program builds it (its presenter, real view and services) on a UI
/// thread of its own, connected to the stand-in federal portal and РЦОИ on free loopback ports.
/// </summary>
public sealed class ActsUploadPageFixture : PageFixture, IDisposable
{
  public const int Region = 77, Station = 1234;
  private readonly Action<ContainerBuilder> _registrations;
  private readonly App _app = new App();
  private readonly HashSet<DialogWindow> _seen = new HashSet<DialogWindow>();

  public ActsUploadPageFixture()
  {
    Folder = Path.Combine(Path.GetTempPath(), "acts-upload-" + Guid.NewGuid().ToString("N"));
    Directory.CreateDirectory(Folder);
    StandIn = MonitoringRun.StartStandIn(Path.Combine(Folder, "standin"));
    // The station's own act carries the version of the program that runs; the portal knows it.
    StandIn.Store.Change(s => s.SoftVersions.Add(new SoftVersionDto
    {
      StationType = StationType.StationAuthorize,
      Version = VersionHelper.ApplicationVersionFull(Assembly.GetEntryAssembly()),
      CreateDate = new DateTime(2025, 1, 1)
    }));

    Datasource = new StationDatasourceService("acts-upload-" + Guid.NewGuid().ToString("N"), new Enviroment(), new Logger.Logger.Logger());
    DbFile = StationDatasourceService.DbFile;
    Datasource.Save(new SettingsStation(false) { FederalAdress = StandIn.FederalMainUrl, RegionAdress = StandIn.RegionUrl });
    Datasource.Save(new StationInfo { RegionCode = Region, StationCode = Station, Position = 1, IsAuthorized = true });
    _registrations = Register;
    AutofacBuilder.OnInit += _registrations;
    AutofacBuilder.Init();
    // AuthorizationHelper keeps the first store it resolves for the process; the page has its own.
    typeof(AuthorizationHelper).GetField("_datasource", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    var manager = AutofacBuilder.Get<IQualeRexManager>();
    manager.Start();
    for (var i = 0; i < 600 && manager.State != ServerConnectionState.Connected; i++)
      Thread.Sleep(100);
    Assert.Equal(ServerConnectionState.Connected, manager.State);

    StartPage("Передача статусов, актов и журналов", new System.Drawing.Size(1100, 700), () => (Presenter = AutofacBuilder.Get<ActsUploadPresenter>()).ViewControl, () =>
    {
      // Result messages are noted and closed, as the operator reads and closes them.
      var watcher = new System.Windows.Forms.Timer { Interval = 50 };
      watcher.Tick += (s, e) => WatchMessages();
      watcher.Start();
      AutofacBuilder.Get<IApplicationMessage>().OnExamDatesChange(StandIn.Store.Read(s => s.ExamDates.ToArray()));
      Presenter.DisplayStep();
    });
    Settle();
  }

  public string Folder { get; }

  public StandIn StandIn { get; }

  public StationDatasourceService Datasource { get; }

  private string DbFile { get; }

  public ActsUploadPresenter Presenter { get; private set; }

  public Control View => Presenter.ViewControl;

  private void Register(ContainerBuilder builder)
  {
    builder.RegisterInstance(_app).As<IApp>();
    builder.RegisterInstance(Datasource).As<IStationDatasourceService>().As<IDatasourceService>();
    builder.RegisterType<Logger.Logger.Logger>().As<ILogger>();
    builder.RegisterType<ApplicationMessage>().As<IApplicationMessage>().SingleInstance();
    builder.RegisterType<AuthorizationHelper>().As<IAuthorizationHelper>().SingleInstance();
    builder.RegisterType<SelectedExamHelper>().As<ISelectedExamHelper>().SingleInstance();
    builder.RegisterType<AuditoriumExamsCache>().SingleInstance();
    builder.RegisterType<RegionConnector>().As<BaseConnector<IRegionService>>().SingleInstance();
    builder.RegisterType<FederalCheckConnnectionServiceConnector>();
    builder.RegisterType<KeyConnector>().SingleInstance();
    builder.RegisterType<CommonConnector>().SingleInstance();
    builder.RegisterType<LogUploadDataConnector>().SingleInstance();
    builder.RegisterType<InvoicePackagesConnector>().SingleInstance();
    builder.RegisterType<QualeRexManager>().As<IQualeRexManager>().SingleInstance();
    builder.RegisterModule(new Evvetia.Crypto.Rsa.Module.RsaModules(true));
    builder.RegisterType<SerializeFormatterOge>().As<ISerializeFormatter>().SingleInstance();
    builder.RegisterType<CryptoSerializer>().As<IBSerializer>().SingleInstance();
    builder.RegisterType<WmiService>().As<IWmiService>().SingleInstance().WithParameter("withUsb", false);
    builder.RegisterType<ErrorWindowView>().As<IErrorWindowView>();
    builder.RegisterType<ErrorWindowPresenter>();
    builder.RegisterType<OgeUIManager>().As<IUIManager>().SingleInstance();
    builder.RegisterType<ActsUploadQueue>().As<IActsUploadQueue>();
    builder.RegisterType<ActUploadSelector>().As<IActUploadSelector>().SingleInstance();
    builder.RegisterType<ActsUploadView>().As<IActsUploadView>().SingleInstance();
    builder.RegisterType<ActsUploadPresenter>().SingleInstance();
  }

  private void WatchMessages()
  {
    foreach (var window in Windows().OfType<DialogWindow>())
    {
      if (_seen.Add(window))
        Messages.Enqueue(window.Message);
      All(window).OfType<Button>().FirstOrDefault(b => b.Text == "Закрыть")?.PerformClick();

    }
  }

  /// <summary>Waits until no window but the page has been open for a second (the page's loads are done).</summary>
  public void Settle()
  {
    var quietSince = DateTime.Now;
    WaitUntil(() =>
    {
      if (Windows().Any(f => f != Host))
        quietSince = DateTime.Now;
      return DateTime.Now - quietSince > TimeSpan.FromSeconds(1);
    }, what: "окончание загрузки страницы");
  }

  /// <summary>
  /// Clicks the button once it is enabled and no other window covers its own (a click on a window
  /// under a modal one does nothing). The click is posted, for one that opens a modal window.
  /// </summary>
  public void Click(Control root, string name)
  {
    Button button = null;
    WaitUntil(() => (button = Find<Button>(root, name)).Enabled, what: "кнопка " + name);
    Act(button.PerformClick, Ui(() => button.FindForm()));
  }

  /// <summary>
  /// Posts action to the UI thread once no window but the page and form is open; the event returned
  /// is set when the action starts.
  /// </summary>
  public ManualResetEventSlim Act(Action action, Form form = null)
  {
    var started = new ManualResetEventSlim();
    WaitUntil(() =>
    {
      if (Windows().Any(f => f != Host && f != form))
        return false;
      Host.BeginInvoke(new Action(() =>
      {
        started.Set();
        action();
      }));
      return true;
    }, what: "окна поверх страницы закрыты");
    return started;
  }

  public void Click(string name) => Click(View, name);

  public T Find<T>(string name) where T : Control => Find<T>(View, name);

  /// <summary>
  /// Picks the exam date in the page's list, as the user does, and waits for its data. The page's
  /// last refresh is let finish first: it binds the data of the date it started with.
  /// </summary>
  public void SelectDate(DateTime date)
  {
    Settle();
    var started = Act(() =>
    {
      var dates = Find<ComboBox>("cb_Dates");
      dates.SelectedIndex = 0;
      dates.SelectedItem = date.ToString("dd.MM.yyyy");
    });
    WaitUntil(() => started.IsSet && ((IActsUploadView)View).SelectedDate == date && AutofacBuilder.Get<ISelectedExamHelper>().SelectedExam == date
      && Find<CheckedListBox>("_clbStatuses").Items.Count > 0 && !Windows().Any(f => f != Host),
      what: "данные даты " + date.ToShortDateString());
  }

  /// <summary>The statuses the page offers.</summary>
  public List<string> Offered() => Ui(() => Find<CheckedListBox>("_clbStatuses").Items.Cast<ExamStatusEntities>().Select(x => x.Status).ToList());

  /// <summary>The rows of the upload history grid.</summary>
  public List<UploadHistoryItem> Uploaded() => Ui(() => Find<DataGridView>("_dgvUploaded").Rows.Cast<DataGridViewRow>().Select(r => (UploadHistoryItem)r.DataBoundItem).ToList());

  /// <summary>The rows of the status history grid, as their texts.</summary>
  public List<string[]> StatusHistory() => Ui(() => Find<DataGridView>("_dgvStatuses").Rows.Cast<DataGridViewRow>()
    .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value?.ToString() ?? "").ToArray()).ToList());

  public List<SentStatus> SentStatuses(DateTime date) => StandIn.Store.Read(s => s.SentStatuses.Where(x => x.ExamDate == date).ToList());

  public List<SentReport> SentReports(DateTime date) => StandIn.Store.Read(s => s.SentReports.Where(x => x.ExamDate == date).ToList());

  /// <summary>
  /// Writes an act as another station of the exam point saves it (.dat): the report in the
  /// program's serializer, unsigned.
  /// </summary>
  public string Act(string name, DateTime examDate, ReportTypes type, int position, string computerHash, int station = Station,
    int subject = 0, string subjectName = "", string fullPackageName = null, string fullPackageHash = null)
  {
    var report = new ActReport
    {
      ReportTypes = type,
      RegionCode = Region,
      StationCode = station,
      ExamDate = examDate,
      SubjectCode = subject,
      SubjectName = subjectName,
      PositionNumber = position,
      ComputerUniqueHash = computerHash,
      SoftVersion = typeof(ActReport).Assembly.GetName().Version.ToString(),
      FullPackageFileName = fullPackageName,
      FullPackageFileHash = fullPackageHash
    };
    var file = Path.Combine(Folder, name);
    File.WriteAllBytes(file, new CryptoSerializer(new SerializeFormatterOge(), null).Serialize(report));
    return file;
  }

  /// <summary>
  /// Opens the selector with «Передать акты и журналы», adds the station's own act when asked and
  /// the files through the open file dialog, and returns the selector and its window once every
  /// item is checked.
  /// </summary>
  public (Form Form, ActUploadSelector Selector) OpenSelector(bool stationAct, params string[] files)
  {
    Click("_btnUpload");
    var selector = WaitFor(() => Windows().SelectMany(All).OfType<ActUploadSelector>().FirstOrDefault(), what: "окно выбора актов");
    var form = Ui(() => selector.FindForm());
    var count = 0;
    if (stationAct)
    {
      Click(selector, "_btnAddAuthorization");
      WaitUntil(() => Find<UICommon.ItemsContainer>(selector, "_icFiles").DataSource.Count == 1, what: "акт станции авторизации");
      count = 1;
    }
    if (files.Length > 0)
    {
      Click(selector, "_btnAddFiles");
      ChooseFiles(files);
      WaitUntil(() => Find<UICommon.ItemsContainer>(selector, "_icFiles").DataSource.Count == count + files.Length, what: "проверка файлов");
    }
    return (form, selector);
  }

  public static List<UICommon.Item> Items(ActUploadSelector selector) => Find<UICommon.ItemsContainer>(selector, "_icFiles").DataSource.ToList();

  /// <summary>Closes the selector with «Передать» or «Отмена» and waits for the page to settle.</summary>
  public void CloseSelector((Form Form, ActUploadSelector Selector) opened, bool upload)
  {
    Click(opened.Selector, upload ? "_btnUpload" : "bt_checkConnect");
    WaitUntil(() => !opened.Form.Visible && !Windows().Any(f => f != Host), what: "закрытие окна выбора");
  }

  public void Dispose()
  {
    _app.Exit();
    StopPage();
    AutofacBuilder.OnInit -= _registrations;
    StandIn.Dispose();
    Datasource.Dispose();
    try
    {
      File.Delete(DbFile);
      Directory.Delete(Folder, true);
    }
    catch (IOException)
    {
    }
  }

}

[Collection(nameof(AutofacBuilder))]
public class ActsUploadPageTests : IClassFixture<ActsUploadPageFixture>
{
  private const string Readiness = "Техническая подготовка завершена";
  private const string Control = "Контроль технической готовности завершён";
  private const string Packages = "Все пакеты с ответами участников переданы в РЦОИ";
  private readonly ActsUploadPageFixture _page;

  public ActsUploadPageTests(ActsUploadPageFixture page)
  {
    _page = page;
    // A test that failed with a window open would leave it to the next one.
    _page.Ui(() => ActsUploadPageFixture.Windows().Where(f => f != _page.Host).ToList().ForEach(f => f.Close()));
  }

  private void Check(params string[] statuses)
  {
    _page.Ui(() =>
    {
      var list = _page.Find<CheckedListBox>("_clbStatuses");
      for (var i = 0; i < list.Items.Count; i++)
        list.SetItemChecked(i, statuses.Contains(((ExamStatusEntities)list.Items[i]).Status));
    });
  }

  private void SendStatuses(string fio, params string[] statuses)
  {
    Check(statuses);
    _page.Ui(() => _page.Find<TextBox>("_tbFio").Text = fio);
    _page.Click("_btnSendStatus");
  }

  /// <summary>
  /// Two statuses ticked with the operator's name reach the portal; the page then shows the last
  /// one with the name, no longer offers them, and lists them in the status history.
  /// </summary>
  [Fact]
  public void StatusesAreSentWithTheOperatorsName()
  {
    var date = new DateTime(2025, 5, 20);
    _page.SelectDate(date);
    Assert.Contains(Readiness, _page.Offered());

    SendStatuses("Петрова А. С.", Readiness, Control);

    _page.WaitUntil(() => _page.SentStatuses(date).Count == 2, what: "статусы на портале");
    Assert.Equal(new[] { (1, "Петрова А. С."), (2, "Петрова А. С.") }, _page.SentStatuses(date).Select(x => (x.StatusId, x.Fio)));
    _page.WaitUntil(() => _page.Find<Label>("_lblLastStatus").Text == $"Последний статус: {Control} (Петрова А. С.)", what: "последний статус");
    _page.WaitUntil(() => _page.StatusHistory().Count == 2, what: "история статусов");
    Assert.Equal(new[] { Control, Readiness }.OrderBy(x => x), _page.StatusHistory().Select(r => r[0]).OrderBy(x => x));
    Assert.All(_page.StatusHistory(), r => Assert.Equal("Петрова А. С.", r[1]));
    Assert.DoesNotContain(Readiness, _page.Offered());
    Assert.DoesNotContain(Control, _page.Offered());
    Assert.DoesNotContain(_page.Messages, m => m.Contains("ошибка"));
  }

  /// <summary>
  /// «Отменить последний» after a confirmation: the portal marks the status cancelled, the history
  /// says so and the status is offered again.
  /// </summary>
  [Fact]
  public void TheLastStatusIsCancelled()
  {
    var date = new DateTime(2025, 5, 27);
    _page.SelectDate(date);
    SendStatuses("Сидоров В. В.", Readiness);
    _page.WaitUntil(() => !_page.Offered().Contains(Readiness), what: "передача статуса");

    _page.Click("_btnCancelStatus");
    Assert.Equal("Отменить последний переданный статус?", _page.Answer("ОК"));

    _page.WaitUntil(() => _page.SentStatuses(date).Single().IsCancel, what: "отмена на портале");
    _page.WaitUntil(() => _page.Offered().Contains(Readiness) && _page.StatusHistory().Any(r => r[5] == "Отменен"), what: "отмена на странице");
    Assert.Equal("Статусы не передавались", _page.Ui(() => _page.Find<Label>("_lblLastStatus").Text));
    Assert.False(_page.Ui(() => _page.Find<Button>("_btnCancelStatus").Enabled));
  }

  /// <summary>
  /// The status of the packages is offered only once РЦОИ has the station's «all packages sent»
  /// for the date; until then the page says why.
  /// </summary>
  [Fact]
  public void ThePackagesStatusWaitsForRcoisConfirmation()
  {
    var date = new DateTime(2025, 6, 3);
    _page.SelectDate(date);
    _page.WaitUntil(() => _page.Find<Label>("_lblNeedConfirmation").Visible, what: "надпись о подтверждении");
    Assert.DoesNotContain(Packages, _page.Offered());

    var stationId = _page.Datasource.Get<StationInfo>().StationId;
    _page.StandIn.Store.Change(s => s.StationCompletes.Add(new StationComplete { StationId = stationId, ExamDate = date, CompleteDate = DateTime.Now }));
    _page.SelectDate(date);

    _page.WaitUntil(() => _page.Offered().Contains(Packages) && !_page.Find<Label>("_lblNeedConfirmation").Visible, what: "статус о пакетах");
  }

  /// <summary>
  /// The station's own act («Акт ст. авторизации») and a print station's act are checked and sent;
  /// the act of another exam point is refused. The portal keeps both files and the upload history
  /// lists them.
  /// </summary>
  [Fact]
  public void TheStationsActAndASecondActAreUploadedAndAnotherStationsIsRefused()
  {
    var date = new DateTime(2025, 5, 23);
    _page.SelectDate(date);
    var print = _page.Act("print-0523.dat", date, ReportTypes.ActPrintStation, 2, "print-computer-2", subject: 9, subjectName: "Английский язык");
    var foreign = _page.Act("foreign-0523.dat", date, ReportTypes.ActPrintStation, 3, "foreign-computer-3", station: 4321);

    var opened = _page.OpenSelector(true, print, foreign);
    var items = ActsUploadPageFixture.Items(opened.Selector);
    Assert.Equal($"ActAuthorizeStation_77_1234_{date:yyyy-MM-dd}_001.dat", items[0].Id);
    Assert.All(items.Where(i => i.Id != foreign), i => Assert.Equal(CheckRuleResult.Success, i.CheckResult));
    var refused = items.Single(i => i.Id == foreign);
    Assert.Equal(CheckRuleResult.Error, refused.CheckResult);
    Assert.Contains("ППЭ файла не соответствуют текущим настройкам", refused.Text);
    _page.CloseSelector(opened, true);

    _page.WaitUntil(() => _page.SentReports(date).Count == 2, what: "акты на портале");
    var sent = _page.SentReports(date);
    Assert.Equal(new[] { "ActAuthorizeStation", "ActPrintStation" }, sent.Select(x => x.ReportTypes.ToString()).OrderBy(x => x));
    var printSent = sent.Single(x => x.ReportTypes == ReportTypes.ActPrintStation);
    Assert.Equal(File.ReadAllBytes(print), File.ReadAllBytes(Path.Combine(_page.Folder, "standin", "acts", printSent.Id + ".dat")));
    Assert.Equal(WmiUtility.GetNewUniqueHash(out _), sent.Single(x => x.ReportTypes == ReportTypes.ActAuthorizeStation).ComputerUniqueHash);
    _page.WaitUntil(() => _page.Datasource.Get<SettingsStation>().SendChannelTypeDate != null, what: "дата передачи акта станции");

    _page.SelectDate(date);
    _page.WaitUntil(() => _page.Uploaded().Count == 2, what: "история передачи");
    Assert.Equal(new[] { "Станция авторизации", "Станция печати ЭМ" }, _page.Uploaded().Select(x => x.StationTypeDescription));
    Assert.All(_page.Uploaded(), x => Assert.True(x.ActCanDelete));
    Assert.StartsWith("Акты: переданы", _page.Ui(() => _page.Find<Label>("_lblActs").Text));
  }

  /// <summary>
  /// The station's own act that the portal refuses (the portal no longer holds the date when it
  /// arrives) is reported as not saved, and the date of the last sent act is left as it was.
  /// </summary>
  [Fact]
  public void AStationsActThePortalRefusesIsNotTakenAsSent()
  {
    var date = new DateTime(2025, 5, 27);
    _page.SelectDate(date);
    var before = _page.Datasource.Get<SettingsStation>().SendChannelTypeDate;
    var queue = (IActsUploadQueue)typeof(ActsUploadPresenter).GetField("_uploadQueue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_page.Presenter);
    var refused = new ManualResetEventSlim();
    Action onError = refused.Set;
    queue.Error += onError;
    var opened = _page.OpenSelector(true);
    var index = _page.StandIn.Store.Read(s => s.ExamDates.IndexOf(date));
    _page.StandIn.Store.Change(s => s.ExamDates.RemoveAt(index));
    try
    {
      _page.CloseSelector(opened, true);
      Assert.True(refused.Wait(TimeSpan.FromSeconds(60)), "отказ портала");
    }
    finally
    {
      _page.StandIn.Store.Change(s => s.ExamDates.Insert(index, date));
      queue.Error -= onError;
    }

    _page.Settle();
    Assert.Empty(_page.SentReports(date));
    Assert.Equal(before, _page.Datasource.Get<SettingsStation>().SendChannelTypeDate);
  }

  /// <summary>
  /// An act not yet taken into monitoring is deleted from the history after a confirmation; the
  /// same file is then refused as sent before.
  /// </summary>
  [Fact]
  public void AnUploadedActIsDeletedAndCannotBeSentAgain()
  {
    var date = new DateTime(2025, 6, 3);
    _page.SelectDate(date);
    var print = _page.Act("print-0603.dat", date, ReportTypes.ActPrintStation, 4, "print-computer-4", subject: 3, subjectName: "Физика");
    _page.CloseSelector(_page.OpenSelector(false, print), true);
    _page.WaitUntil(() => _page.SentReports(date).Count == 1, what: "акт на портале");
    _page.SelectDate(date);
    _page.WaitUntil(() => _page.Uploaded().Count == 1, what: "история передачи");

    _page.Act(() =>
    {
      var grid = _page.Find<DataGridView>("_dgvUploaded");
      typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
        .Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.Columns["_clmnActState"].Index, 0) });
    });
    Assert.Equal("Удалить переданный файл?", _page.Answer("ОК"));

    _page.WaitUntil(() => _page.SentReports(date).Single().Deleted != null, what: "удаление на портале");
    Assert.Equal(WmiUtility.GetNewUniqueHash(out _), _page.SentReports(date).Single().DeletedBy);
    Assert.False(File.Exists(Path.Combine(_page.Folder, "standin", "acts", _page.SentReports(date).Single().Id + ".dat")));
    _page.WaitUntil(() => _page.Uploaded().Count == 0, 90, "история после удаления");

    var opened = _page.OpenSelector(false, print);
    var item = ActsUploadPageFixture.Items(opened.Selector).Single();
    Assert.Equal(CheckRuleResult.Error, item.CheckResult);
    Assert.Contains("Файл уже передавался ранее", item.Text);
    _page.CloseSelector(opened, false);
  }

  /// <summary>
  /// The upload validator gives every mismatch of a report with the station and the chosen date
  /// at once, and alone the missing date or station.
  /// </summary>
  [Fact]
  public void TheUploadValidatorCombinesTheMismatches()
  {
    var validator = new UploadValidator(_page.Datasource);
    var date = new DateTime(2025, 5, 20);
    var own = new BaseReport { RegionCode = ActsUploadPageFixture.Region, StationCode = ActsUploadPageFixture.Station, ExamDate = date };

    Assert.Equal(UploadValidatorResult.Ok, validator.Validate(own, date));
    Assert.Equal(UploadValidatorResult.WrongSelectedDate, validator.Validate(own, null));
    Assert.Equal(UploadValidatorResult.WrongExamDate | UploadValidatorResult.WrongRegion | UploadValidatorResult.WrongStation,
      validator.Validate(new BaseReport { RegionCode = 50, StationCode = 4321, ExamDate = date }, date.AddDays(3)));
    Assert.Equal(UploadValidatorResult.EmptyInfo, new UploadValidator(new StationDatasourceStub()).Validate(own, date));
  }

  /// <summary>
  /// An act naming an internet package the federal portal does not hold (the station's copy
  /// differs from the one placed) is refused; an act naming the placed one passes.
  /// </summary>
  [Fact]
  public void AnActWithAnInternetPackageMissingFromThePortalIsRefused()
  {
    var date = new DateTime(2025, 5, 20);
    _page.SelectDate(date);
    var placed = FullPackagesService.All(_page.StandIn.Store)
      .Single(x => x.ExamDate == date && x.SubjectCode == 2 && x.Type == FullPackageType.Ipem);
    var stale = _page.Act("print-stale-0520.dat", date, ReportTypes.ActPrintStation, 5, "print-computer-5", subject: 2, subjectName: "Математика",
      fullPackageName: placed.FileName, fullPackageHash: "0cc175b9c0f1b6a831c399e269772661");
    var current = _page.Act("print-current-0520.dat", date, ReportTypes.ActPrintStation, 5, "print-computer-5", subject: 2, subjectName: "Математика",
      fullPackageName: placed.FileName, fullPackageHash: placed.Hash);

    var opened = _page.OpenSelector(false, stale);
    var item = ActsUploadPageFixture.Items(opened.Selector).Single();
    Assert.Equal(CheckRuleResult.Error, item.CheckResult);
    Assert.Contains("Интернет-пакет, загруженный на станцию, отсутствует на федеральном портале", item.Text);
    Assert.Contains(placed.Hash, item.DataError.Text);
    _page.CloseSelector(opened, false);

    opened = _page.OpenSelector(false, current);
    Assert.Equal(CheckRuleResult.Success, ActsUploadPageFixture.Items(opened.Selector).Single().CheckResult);
    _page.CloseSelector(opened, false);
  }

  /// <summary>A store holding no station settings.</summary>
  private class StationDatasourceStub : IDatasourceService
  {
    public T Get<T>() where T : DatasourceEnity => null;
    public IList<T> GetAll<T>() where T : DatasourceEnity => new List<T>();
    public IList<T> GetAll<T>(Predicate<T> match) where T : DatasourceEnity => new List<T>();
    public T Get<T>(Predicate<T> match) where T : DatasourceEnity => null;
    public void Save<T>(T item) where T : DatasourceEnity => throw new NotSupportedException();
    public void SaveCollection<T>(IEnumerable<T> item) where T : DatasourceEnity => throw new NotSupportedException();
    public void SaveSingle<T>(T item) where T : DatasourceEnity => throw new NotSupportedException();
    public void Remove<T>(Predicate<T> match) where T : DatasourceEnity => throw new NotSupportedException();
    public void Delete<T>(T item) where T : DatasourceEnity => throw new NotSupportedException();
    public void SaveJournal(ILoggerLournal item) => throw new NotSupportedException();
    public void Backup(string path, Action<string> onComplete) => throw new NotSupportedException();
    public void Flush() => throw new NotSupportedException();
  }
}
