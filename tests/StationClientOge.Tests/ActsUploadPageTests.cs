namespace StationClientOge.Tests;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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

[CollectionDefinition(nameof(ActsUploadPage), DisableParallelization = true)]
public class ActsUploadPage : ICollectionFixture<ActsUploadPageFixture>
{
}

/// <summary>
/// The acts upload page as the program builds it (its presenter, real view and services) on a UI
/// thread of its own, connected to the stand-in federal portal and РЦОИ on free loopback ports.
/// </summary>
public sealed class ActsUploadPageFixture : IDisposable
{
  public const int Region = 77, Station = 1234;
  private readonly Action<ContainerBuilder> _registrations;
  private readonly Thread _ui;
  private readonly App _app = new App();
  private readonly HashSet<DialogWindow> _seen = new HashSet<DialogWindow>();

  public ActsUploadPageFixture()
  {
    Folder = Path.Combine(Path.GetTempPath(), "acts-upload-" + Guid.NewGuid().ToString("N"));
    Directory.CreateDirectory(Folder);
    var ports = FreePorts(4);
    StandIn = new StandIn(new StandInOptions
    {
      FederalMainPort = ports[0],
      FederalReservePort = ports[1],
      FullPackagesPort = ports[2],
      RegionPort = ports[3],
      DataFolder = Path.Combine(Folder, "standin"),
      Log = TextWriter.Null
    });
    // Opened off xunit's synchronization context: a service host dispatches its calls through the
    // context it was opened in, and the page's calls from its UI thread would wait for the test thread.
    Task.Run(() => StandIn.Start()).Wait();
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
    var manager = AutofacBuilder.Get<IQualeRexManager>();
    manager.Start();
    for (var i = 0; i < 600 && manager.State != ServerConnectionState.Connected; i++)
      Thread.Sleep(100);
    Assert.Equal(ServerConnectionState.Connected, manager.State);

    var ready = new ManualResetEventSlim();
    _ui = new Thread(() =>
    {
      Host = new Form { Size = new System.Drawing.Size(1100, 700), Text = "Передача статусов, актов и журналов" };
      Presenter = AutofacBuilder.Get<ActsUploadPresenter>();
      Presenter.ViewControl.Dock = DockStyle.Fill;
      Host.Controls.Add(Presenter.ViewControl);
      // Result messages are noted and closed, as the operator reads and closes them.
      var watcher = new System.Windows.Forms.Timer { Interval = 50 };
      watcher.Tick += (s, e) => WatchMessages();
      watcher.Start();
      Host.Show();
      AutofacBuilder.Get<IApplicationMessage>().OnExamDatesChange(StandIn.Store.Read(s => s.ExamDates.ToArray()));
      Presenter.DisplayStep();
      ready.Set();
      Application.Run(Host);
    });
    _ui.SetApartmentState(ApartmentState.STA);
    _ui.IsBackground = true;
    _ui.Start();
    ready.Wait();
  }

  public string Folder { get; }

  public StandIn StandIn { get; }

  public StationDatasourceService Datasource { get; }

  private string DbFile { get; }

  public Form Host { get; private set; }

  public ActsUploadPresenter Presenter { get; private set; }

  public Control View => Presenter.ViewControl;

  /// <summary>Messages of the page's message windows, in the order they opened.</summary>
  public ConcurrentQueue<string> Messages { get; } = new ConcurrentQueue<string>();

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
    foreach (var window in Application.OpenForms.OfType<DialogWindow>().Where(d => d.Visible).ToList())
    {
      if (_seen.Add(window))
        Messages.Enqueue(window.Message);
      All(window).OfType<Button>().FirstOrDefault(b => b.Text == "Закрыть")?.PerformClick();

    }
  }

  /// <summary>
  /// Runs action on the UI thread and returns its result. Posted and awaited rather than run with
  /// Control.Invoke: under Mono a synchronous WCF call on the UI thread does not return while
  /// another thread waits in Control.Invoke.
  /// </summary>
  public T Ui<T>(Func<T> action)
  {
    var result = default(T);
    Exception error = null;
    using (var done = new ManualResetEventSlim())
    {
      Host.BeginInvoke(new Action(() =>
      {
        try
        {
          result = action();
        }
        catch (Exception e)
        {
          error = e;
        }
        finally
        {
          done.Set();
        }
      }));
      if (!done.Wait(TimeSpan.FromMinutes(2)))
        throw new TimeoutException("Окно страницы не отвечает");
    }
    if (error != null)
      throw new TargetInvocationException(error);
    return result;
  }

  public void Ui(Action action) => Ui(() =>
  {
    action();
    return 0;
  });

  /// <summary>Starts action on the UI thread without waiting, for a click that opens a modal window.</summary>
  public void UiLater(Action action) => Host.BeginInvoke(action);

  /// <summary>Waits until found gives something other than null (checked on the UI thread).</summary>
  public T WaitFor<T>(Func<T> found, int seconds = 60, string what = null) where T : class
  {
    var until = DateTime.Now.AddSeconds(seconds);
    while (DateTime.Now < until)
    {
      var result = Ui(found);
      if (result != null)
        return result;
      Thread.Sleep(50);
    }
    var open = Ui(() => string.Join("; ", Application.OpenForms.Cast<Form>().Where(f => f.Visible).Select(f => f.Text + (f is DialogWindow d ? ": " + d.Message : ""))));
    throw new TimeoutException("Не дождались: " + (what ?? typeof(T).Name) + ". Открыты окна: " + open + ". Сообщения: " + string.Join("; ", Messages));
  }

  public void WaitUntil(Func<bool> condition, int seconds = 60, string what = null)
  {
    WaitFor(() => condition() ? "" : null, seconds, what);
  }

  public static IEnumerable<Control> All(Control root)
  {
    foreach (Control control in root.Controls)
    {
      yield return control;
      foreach (var child in All(control))
        yield return child;
    }
  }

  public static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

  public T Find<T>(string name) where T : Control => Find<T>(View, name);

  /// <summary>Picks the exam date in the page's list, as the user does, and waits for its data.</summary>
  public void SelectDate(DateTime date)
  {
    UiLater(() =>
    {
      var dates = Find<ComboBox>("cb_Dates");
      dates.SelectedIndex = 0;
      dates.SelectedItem = date.ToString("dd.MM.yyyy");
    });
    WaitUntil(() => ((IActsUploadView)View).SelectedDate == date && Find<CheckedListBox>("_clbStatuses").Items.Count > 0
      && !Application.OpenForms.Cast<Form>().Any(f => f.Visible && f != Host), what: "данные даты " + date.ToShortDateString());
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

  /// <summary>Clicks the button with this caption in the message window when it opens.</summary>
  public string Answer(string caption)
  {
    var window = WaitFor(() => Application.OpenForms.OfType<DialogWindow>().FirstOrDefault(d => d.Visible && All(d).OfType<Button>().Any(b => b.Text == caption)), what: caption);
    return Ui(() =>
    {
      var message = window.Message;
      All(window).OfType<Button>().First(b => b.Text == caption).PerformClick();
      return message;
    });
  }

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
    WaitUntil(() => Find<Button>("_btnUpload").Enabled, what: "кнопка «Передать акты и журналы»");
    UiLater(() => Find<Button>("_btnUpload").PerformClick());
    var selector = WaitFor(() => Application.OpenForms.Cast<Form>().Where(f => f.Visible).SelectMany(All).OfType<ActUploadSelector>().FirstOrDefault(), what: "окно выбора актов");
    var form = Ui(() => selector.FindForm());
    var count = 0;
    if (stationAct)
    {
      Ui(() => Find<Button>(selector, "_btnAddAuthorization").PerformClick());
      WaitUntil(() => Find<UICommon.ItemsContainer>(selector, "_icFiles").DataSource.Count == 1, what: "акт станции авторизации");
      count = 1;
    }
    if (files.Length > 0)
    {
      UiLater(() => Find<Button>(selector, "_btnAddFiles").PerformClick());
      var dialog = WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm"), what: "диалог выбора файлов");
      Ui(() =>
      {
        var name = All(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
        name.Text = string.Join(" ", files.Select(f => "\"" + f + "\""));
        All(dialog).OfType<Button>().First(b => b.Text == "Open").PerformClick();
      });
      WaitUntil(() => Find<UICommon.ItemsContainer>(selector, "_icFiles").DataSource.Count == count + files.Length, what: "проверка файлов");
    }
    return (form, selector);
  }

  public static List<UICommon.Item> Items(ActUploadSelector selector) => Find<UICommon.ItemsContainer>(selector, "_icFiles").DataSource.ToList();

  /// <summary>Closes the selector with «Передать» or «Отмена» and waits for the page to settle.</summary>
  public void CloseSelector((Form Form, ActUploadSelector Selector) opened, bool upload)
  {
    Ui(() => Find<Button>(opened.Selector, upload ? "_btnUpload" : "bt_checkConnect").PerformClick());
    WaitUntil(() => !opened.Form.Visible && !Application.OpenForms.Cast<Form>().Any(f => f.Visible && f != Host), what: "закрытие окна выбора");
  }

  public void Dispose()
  {
    _app.Exit();
    Ui(() => Host.Close());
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

  private static int[] FreePorts(int count)
  {
    var listeners = Enumerable.Range(0, count).Select(_ => new TcpListener(IPAddress.Loopback, 0)).ToList();
    listeners.ForEach(l => l.Start());
    var ports = listeners.Select(l => ((IPEndPoint)l.LocalEndpoint).Port).ToArray();
    listeners.ForEach(l => l.Stop());
    return ports;
  }
}

[Collection(nameof(ActsUploadPage))]
public class ActsUploadPageTests
{
  private const string Readiness = "Техническая подготовка завершена";
  private const string Control = "Контроль технической готовности завершён";
  private const string Packages = "Все пакеты с ответами участников переданы в РЦОИ";
  private readonly ActsUploadPageFixture _page;

  public ActsUploadPageTests(ActsUploadPageFixture page)
  {
    _page = page;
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
    Assert.True(_page.Ui(() => _page.Find<Button>("_btnSendStatus").Enabled));
    _page.UiLater(() => _page.Find<Button>("_btnSendStatus").PerformClick());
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
    Assert.Contains("Данные успешно переданы", _page.Messages);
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
    _page.WaitUntil(() => _page.Find<Button>("_btnCancelStatus").Enabled && !_page.Offered().Contains(Readiness), what: "передача статуса");

    _page.UiLater(() => _page.Find<Button>("_btnCancelStatus").PerformClick());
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
    Assert.DoesNotContain(Packages, _page.Offered());
    Assert.True(_page.Ui(() => _page.Find<Label>("_lblNeedConfirmation").Visible));

    var stationId = _page.Datasource.Get<StationInfo>().StationId;
    _page.StandIn.Store.Change(s => s.StationCompletes.Add(new StationComplete { StationId = stationId, ExamDate = date, CompleteDate = DateTime.Now }));
    _page.SelectDate(date);

    Assert.Contains(Packages, _page.Offered());
    Assert.False(_page.Ui(() => _page.Find<Label>("_lblNeedConfirmation").Visible));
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
    Assert.Equal(new[] { ReportTypes.ActAuthorizeStation, ReportTypes.ActPrintStation }, sent.Select(x => x.ReportTypes).OrderBy(x => x));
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

    _page.UiLater(() =>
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
  /// An act naming an internet package the federal portal does not hold is refused; once the
  /// portal has that package (same name and hash) the act passes.
  /// </summary>
  [Fact]
  public void AnActWithAnInternetPackageMissingFromThePortalIsRefused()
  {
    var date = new DateTime(2025, 5, 20);
    _page.SelectDate(date);
    var act = _page.Act("print-package-0520.dat", date, ReportTypes.ActPrintStation, 5, "print-computer-5", subject: 2, subjectName: "Математика",
      fullPackageName: "77_1234_02_20250520.zip", fullPackageHash: "0cc175b9c0f1b6a831c399e269772661");

    var opened = _page.OpenSelector(false, act);
    var item = ActsUploadPageFixture.Items(opened.Selector).Single();
    Assert.Equal(CheckRuleResult.Error, item.CheckResult);
    Assert.Contains("Интернет-пакет, загруженный на станцию, отсутствует на федеральном портале", item.Text);
    _page.CloseSelector(opened, false);

    _page.StandIn.Store.Change(s => s.FullPackages.Add(new FullPackageDto
    {
      RegionCode = ActsUploadPageFixture.Region,
      StationCode = ActsUploadPageFixture.Station,
      ExamDate = date,
      SubjectCode = 2,
      SubjectName = "Математика",
      PackagePath = "packages/77_1234_02_20250520.zip",
      PackageHash = "0cc175b9c0f1b6a831c399e269772661",
      CreateDate = DateTime.Now
    }));
    opened = _page.OpenSelector(false, act);
    Assert.Equal(CheckRuleResult.Success, ActsUploadPageFixture.Items(opened.Selector).Single().CheckResult);
    _page.CloseSelector(opened, false);
  }
}
