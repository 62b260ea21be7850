/*
 * Drives the download EM page end to end. A DownloadEmPresenter works with its real DownloadEmView
 * in a shown Form, a FileDownloadPackageQueue and a PackageRequestMonitor. They talk to StandIn
 * servers through a QualeRexManager built by hand over a new local store. The constructor waits
 * until the manager connects and the monitor's first refresh arrives. Tests click the page's
 * buttons, and WhenShown timers answer the dialogs the page opens, since those timers fire inside
 * modal loops. The server is changed through StandIn's Store and the files under its data folder.
 * WaitFor and Pump keep pumping messages so that timers and control updates run on the test
 * thread.
 */
namespace StationClientOge.Tests;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClientConnectors.Connectors;
using Evvetia.Common.CommonConstants;
using Evvetia.Common.Dialog;
using Evvetia.Common.Entitis;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;
using Evvetia.DataTransfer;
using Evvetia.Entities.Packages;
using Evvetia.Extension;
using Scheduler.Core;
using Scheduler.Oge;
using StandInServers;
using StationClient.Core.CheckConnectors;
using StationClient.Core.Core;
using StationClient.Core.Core.Download;
using StationClient.Core.Core.Upload;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.DataInit;
using StationClient.Core.MVP.Presenters.DownloadEM;
using StationClient.Core.MVP.Views.DownloadEm;
using StationClient.Core.Utils;
using Xunit;
using Timer = System.Windows.Forms.Timer;

/// <summary>
/// The download EM page: DownloadEmPresenter with its real view, queue and monitor, against the
/// stand-in servers. Controls live on the test thread, which pumps messages while it waits.
/// </summary>
public sealed class DownloadEmPresenterTests : IDisposable
{
  /// <summary>
  /// These codes are saved in StationInfo and returned by Authorization, so the page and the store
  /// agree until a test changes them.
  /// </summary>
  private const int RegionCode = 77;
  private const int StationCode = 1234;

  private readonly string _root = Path.Combine(Path.GetTempPath(), "downloadem-test-" + Guid.NewGuid().ToString("N"));
  private readonly StandIn _standIn;
  private readonly App _app = new App();
  private readonly StationDatasourceService _datasource;
  private readonly QualeRexManager _manager;
  private readonly Authorization _authorization = new Authorization();
  private readonly ApplicationMessage _applicationMessage = new ApplicationMessage();
  private readonly Form _form;
  private readonly DownloadEmView _view;
  private readonly DownloadEmPresenter _presenter;
  private readonly FileDownloadPackageQueue _queue;
  private readonly string _dbFile;
  /// <summary>
  /// Every WhenShown timer is kept here, so that one which never found its form is still disposed.
  /// </summary>
  private readonly List<Timer> _timers = new List<Timer>();

  public DownloadEmPresenterTests()
  {
    // The StandIn's data lives under _root, so the recursive delete in Dispose removes it.
    _standIn = MonitoringRun.StartStandIn(Path.Combine(_root, "standin"));

    var logger = new Logger.Logger.Logger();
    var enviroment = new TestEnviroment(Path.Combine(_root, "packages"));
    var version = "test-" + Guid.NewGuid().ToString("N");
    _datasource = new StationDatasourceService(version, new Enviroment(), logger);
    // InitializeDbFile returns the store file's path, which Dispose deletes once the store is
    // disposed.
    _dbFile = _datasource.InitializeDbFile(version);
    _datasource.SaveSingle(new StationInfo { RegionCode = RegionCode, StationCode = StationCode, IsAuthorized = true });
    _datasource.SaveSingle(new SettingsStation(false) { FederalAdress = _standIn.FederalMainUrl, UseProxy = false });
    _manager = new QualeRexManager(_datasource, logger, _app,
      new FederalCheckConnnectionServiceConnector(logger, _datasource), new KeyConnector(logger, _datasource),
      new CommonConnector(logger, _datasource), new LogUploadDataConnector(logger, _datasource),
      new InvoicePackagesConnector(logger, _datasource));
    _manager.Start();
    // The page asks the portal for everything, so the manager must be connected first.
    WaitFor(() => _manager.State == ServerConnectionState.Connected);

    // The page picks its date from these dates, so it matches a date the StandIn has exams for.
    _applicationMessage.ExamDates = _standIn.Store.Read(s => s.ExamDates.ToArray());
    _view = new DownloadEmView { Dock = DockStyle.Fill };
    _queue = new FileDownloadPackageQueue(logger, _manager, enviroment);
    var monitor = new PackageRequestMonitor(logger, _datasource, _app, _manager);
    var refreshed = 0;
    // Incremented by the monitor's event and read by WaitFor, so Interlocked is used for the
    // increment.
    monitor.PackageRequestRefresh += _ => Interlocked.Increment(ref refreshed);
    _presenter = new DownloadEmPresenter(
      new ScheduleLoaderService(_datasource, new ScheduleManager(new RegionSourceOge(), new SubjectSourceOge())),
      _view, _datasource, _manager, _queue, logger, _manager, new SelectedExamHelper(), _applicationMessage, monitor,
      _authorization, enviroment, new DriveFolders(Path.Combine(_root, "drive")));
    PackagesFolder = enviroment.PackagesFolder;
    _form = new Form { ClientSize = new System.Drawing.Size(1000, 500) };
    _form.Controls.Add(_view);
    _form.Show();
    _presenter.DisplayStep();
    // Choosing the date started the monitor; its first answer (no requests yet) is let in, and
    // the next one is a minute away.
    WaitFor(() => refreshed > 0);
    Pump(TimeSpan.FromMilliseconds(200));
  }

  public void Dispose()
  {
    // Timers are disposed first, so that no Tick runs against forms being disposed.
    _timers.ForEach(t => t.Dispose());
    _app.Exit();
    _form.Dispose();
    _datasource.Dispose();
    _standIn.Dispose();
    File.Delete(_dbFile);
    Directory.Delete(_root, true);
  }

  private string PackagesFolder { get; }

  /// <summary>The date the page chose: today or the next exam date, or the last one when all are past.</summary>
  private DateTime ExamDate => _view.SelectedDate.Value;

  /// <summary>
  /// Single throws if the server has no request with this number.
  /// </summary>
  private Invoice ServerInvoice(int number) => _standIn.Store.Read(s => s.Invoices.Single(x => x.Number == number));

  private List<EmFileItem> Rows => ((BindingSource)Grid.DataSource).List.Cast<EmFileItem>().ToList();

  /// <summary>
  /// Find with searchAll set to true also searches nested controls; Single fails on a missing or
  /// duplicated name.
  /// </summary>
  private DataGridView Grid => (DataGridView)_view.Controls.Find("_dgvInvoices", true).Single();

  private Button Button(string name) => (Button)_view.Controls.Find(name, true).Single();

  [Fact]
  public void ARequestIsCreatedForAnExamOfTheSelectedDate()
  {
    Assert.Empty(Rows);
    string[] offered = null;
    // Set up before the click, because the click blocks in the dialog's modal loop, where the
    // timer's Tick still runs.
    WhenShown<InvoiceCreator>(creator =>
    {
      var exams = (ComboBox)creator.Controls.Find("_cbExam", true).Single();
      offered = exams.Items.Cast<object>().Select(x => exams.GetItemText(x)).ToArray();
      exams.SelectedIndex = 0;
      ((NumericUpDown)creator.Controls.Find("_nud5", true).Single()).Value = 2;
      ((NumericUpDown)creator.Controls.Find("_nud15", true).Single()).Value = 1;
      ((Button)creator.Controls.Find("_btnOk", true).Single()).PerformClick();
    });

    Button("_btnCreate").PerformClick();

    // Only the exams of the date are offered, with the schedule's subject names.
    var exams = _standIn.Store.Read(s => s.Exams.Where(x => x.Date == ExamDate).OrderBy(x => x.SubjectCode).ToArray());
    // The 00 format pads the code to two digits, so subject 2 is shown as 02 followed by its name.
    Assert.Equal(exams.Select(x => $"{x.SubjectCode:00} - {x.SubjectName}"), offered);
    var invoice = ServerInvoice(Rows.Single().Number);
    Assert.Equal(exams[0].GlobalId, invoice.ExamGlobalId);
    Assert.Equal(PackageType.Package5, invoice.PackageType);
    // Two packages of 5 and one of 15 give the counts 5, 5, 15.
    Assert.Equal(new int?[] { 5, 5, 15 }, invoice.Packages.Select(x => x.NumberCount));
    Assert.Equal("Новая", Rows.Single().Status);
  }

  [Fact]
  public void APackagesRequestIsDownloadedCheckedAndApproved()
  {
    var number = Create(PackageType.Package5, 1, 1);

    Download(number);

    Assert.Equal(InvoiceInfoStatuses.Approve, ServerInvoice(number).Status);
    Assert.Equal("Загружена", Rows.Single().Status);
    Assert.Equal(100, Rows.Single().UploadedProcent);
    // Every package file, at PackagesFolder/number/id, must have the server's MD5.
    foreach (var package in ServerInvoice(number).Packages)
    {
      using var file = File.OpenRead(Path.Combine(PackagesFolder, number.ToString(), package.Id.ToString()));
      Assert.Equal(package.Hash, file.GetMd5Hash());
    }
    // Only a reserve pack of the commission member goes to a drive.
    Assert.False(Button("_btnSave").Enabled);
  }

  [Fact]
  public void APackageThatFailsItsCheckIsDeletedAndTheRequestNotApproved()
  {
    var number = Create(PackageType.Package5, 1, 0);
    var package = ServerInvoice(number).Packages.Single();
    var served = Path.Combine(_root, "standin", "invoices", number.ToString(), package.Id.ToString());
    var bytes = File.ReadAllBytes(served);
    // Flips every bit of the last byte of the served file, so the downloaded copy fails its hash.
    bytes[bytes.Length - 1] ^= 0xFF;
    File.WriteAllBytes(served, bytes);
    var local = Path.Combine(PackagesFolder, number.ToString(), package.Id.ToString());
    var progress = new List<long>();
    // Collects the running byte sums the queue reports.
    _queue.OnFileInfoChange += (dto, sum) => { lock (progress) progress.Add(sum); };

    Select(number);
    Button("_btnDownload").PerformClick();

    // Downloaded in full, then checked: the progress falls back to nothing.
    WaitFor(() => { lock (progress) return progress.SkipWhile(x => x < package.Length).Contains(0); });
    // Gives the deletion and the grid refresh time to land before the checks.
    Pump(TimeSpan.FromMilliseconds(500));
    Assert.False(File.Exists(local));
    Assert.Equal(0, Rows.Single().UploadedProcent);
    Assert.Equal("Загружена частично", Rows.Single().Status);
    Assert.Equal(InvoiceInfoStatuses.Part, ServerInvoice(number).Status);
  }

  [Fact]
  public void AReservePackIsSavedToTheDriveAndHandedToTheCommission()
  {
    var number = Create(PackageType.StateCommissionePrint, 0, 0);
    Download(number);
    var package = ServerInvoice(number).Packages.Single();
    var captions = new List<string>();
    WhenShown<SelectDriveDialog>(ChooseDrive);
    // The message box is closed to end its modal loop, and its caption is kept.
    WhenShown<Form>(IsMessageBox, box =>
    {
      captions.Add(box.Text);
      box.Close();
    });

    Assert.True(Button("_btnSave").Enabled);
    Button("_btnSave").PerformClick();

    // Exactly one message box was shown, and it reported success.
    Assert.Equal(new[] { "Операция выполнена успешно" }, captions);
    using (var file = File.OpenRead(Path.Combine(_root, "drive", "OGE_ReservePackPrint", package.Id.ToString())))
    {
      Assert.Equal(package.Hash, file.GetMd5Hash());
    }
    Assert.Equal(InvoiceInfoStatuses.StationCommissionCreated, ServerInvoice(number).Status);
    Assert.Equal("Передана члену ГЭК", Rows.Single().Status);
  }

  [Fact]
  public void APackageTheServerDoesNotGiveLeavesTheOthersDownloadedAndTheRequestPart()
  {
    var number = Create(PackageType.Package5, 1, 1);
    var packages = ServerInvoice(number).Packages;
    // Deleted on the server side, so the first package cannot be served.
    File.Delete(Path.Combine(_root, "standin", "invoices", number.ToString(), packages[0].Id.ToString()));

    Select(number);
    Button("_btnDownload").PerformClick();

    // No chunk for the first package; the second is downloaded and checked all the same.
    WaitFor(() => Rows.Single().Status == "Загружена частично" && Rows.Single().UploadedProcent == 50);
    Assert.False(File.Exists(Path.Combine(PackagesFolder, number.ToString(), packages[0].Id.ToString())));
    using (var file = File.OpenRead(Path.Combine(PackagesFolder, number.ToString(), packages[1].Id.ToString())))
    {
      Assert.Equal(packages[1].Hash, file.GetMd5Hash());
    }
    Assert.Equal(InvoiceInfoStatuses.Part, ServerInvoice(number).Status);
  }

  [Fact]
  public void AReservePackTheDriveDoesNotTakeIsNotHandedToTheCommission()
  {
    var number = Create(PackageType.StateCommissionePrint, 0, 0);
    Download(number);
    // A file on the drive stands where the packages' folder goes.
    Directory.CreateDirectory(Path.Combine(_root, "drive"));
    // A file at the folder's path keeps the folder from being created there.
    File.WriteAllText(Path.Combine(_root, "drive", "OGE_ReservePackPrint"), "");
    var captions = new List<string>();
    // Answer registers itself again, so every message box in a row is closed, and the captions
    // keep their order.
    void Answer(Form box)
    {
      captions.Add(box.Text);
      box.Close();
      WhenShown<Form>(IsMessageBox, Answer);
    }
    WhenShown<SelectDriveDialog>(ChooseDrive);
    WhenShown<Form>(IsMessageBox, Answer);

    Button("_btnSave").PerformClick();

    Assert.Equal("Операция выполнена с ошибками", captions.Last());
    Assert.Equal(InvoiceInfoStatuses.Approve, ServerInvoice(number).Status);
    Assert.Equal("Загружена", Rows.Single().Status);
  }

  [Fact]
  public void ACanceledRequestsLocalFilesAreDeletedOnRefresh()
  {
    var number = Create(PackageType.StateCommissioneKege, 0, 0);
    Download(number);
    var local = Path.Combine(PackagesFolder, number.ToString(), ServerInvoice(number).Packages.Single().Id.ToString());
    Assert.True(File.Exists(local));

    // A cancel file for the request in the StandIn's data folder.
    File.WriteAllText(Path.Combine(_root, "standin", $"invoice-{number}.cancel"), "");
    Button("_btnRefresh").PerformClick();

    Assert.False(File.Exists(local));
    Assert.Equal("Отменена", Rows.Single().Status);
    Assert.False(Button("_btnDownload").Enabled);
  }

  [Fact]
  public void AStationThePortalDoesNotKnowGetsAnEmptyListAndAnError()
  {
    Create(PackageType.Package5, 1, 0);
    Assert.Single(Rows);
    var captions = new List<string>();
    WhenShown<Form>(IsMessageBox, box =>
    {
      captions.Add(box.Text);
      box.Close();
    });
    // Refresh reads the station code from Authorization, so the portal is now asked about a
    // station it does not know.
    _authorization.StationCode = StationCode + 1;

    Assert.True(Button("_btnRefresh").Enabled);
    Button("_btnRefresh").PerformClick();

    Assert.Equal(new[] { "Ошибка" }, captions);
    Assert.Empty(Rows);
  }

  [Fact]
  public void WithoutTheExamsFromThePortalNoRequestIsOffered()
  {
    // The portal goes away before the page has heard of it: the button is still on.
    File.WriteAllText(_standIn.MainDownPath, "");
    // Waits until the StandIn itself reports the main server down, before the page has noticed.
    while (!_standIn.MainIsDown)
      Thread.Sleep(20);

    Button("_btnCreate").PerformClick();

    // No InvoiceCreator is found among the open forms' direct controls.
    Assert.Empty(Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.Cast<Control>()).OfType<InvoiceCreator>());
    Assert.Empty(Rows);
  }

  [Fact]
  public void AReserveStationDoesNotCreateRequestsAndOfflineNothingIsAsked()
  {
    Assert.True(Button("_btnCreate").Enabled);
    _authorization.IsReserve = true;
    // The events are raised by hand here, and the asserts follow at once, so the button states
    // change synchronously.
    _applicationMessage.OnIsReserveChange(true);
    Assert.False(Button("_btnCreate").Enabled);
    Assert.True(Button("_btnRefresh").Enabled);

    _authorization.IsReserve = false;
    _authorization.IsAuthorized = false;
    _applicationMessage.OnAuthorizationChange(false);
    Assert.False(Button("_btnCreate").Enabled);
    Assert.False(Button("_btnRefresh").Enabled);
  }

  /// <summary>Creates a request through the page's dialog and returns its number.</summary>
  private int Create(PackageType type, int package5, int package15)
  {
    // The new request is the only number not in the old list; Single fails if there is none or
    // more than one.
    var before = Rows.Select(x => x.Number).ToArray();
    WhenShown<InvoiceCreator>(creator =>
    {
      var types = (ComboBox)creator.Controls.Find("_cbType", true).Single();
      // The index is the value's place in Enum.GetValues order, which is the order the combo is
      // taken to list the types in.
      types.SelectedIndex = Array.IndexOf(Enum.GetValues(typeof(PackageType)), type);
      ((NumericUpDown)creator.Controls.Find("_nud5", true).Single()).Value = package5;
      ((NumericUpDown)creator.Controls.Find("_nud15", true).Single()).Value = package15;
      ((Button)creator.Controls.Find("_btnOk", true).Single()).PerformClick();
    });
    Button("_btnCreate").PerformClick();
    return Rows.Select(x => x.Number).Except(before).Single();
  }

  /// <summary>
  /// Downloads the request with the page's button until the queue's last report, which leaves
  /// nothing more to download.
  /// </summary>
  private void Download(int number)
  {
    Select(number);
    Button("_btnDownload").PerformClick();
    // Done once the server has the request approved and the page has disabled its download button.
    WaitFor(() => ServerInvoice(number).Status == InvoiceInfoStatuses.Approve && !Button("_btnDownload").Enabled);
  }

  private void Select(int number)
  {
    var grid = Grid;
    // Setting the current cell selects the row, and with it the request the buttons act on.
    grid.CurrentCell = grid.Rows[Rows.FindIndex(x => x.Number == number)].Cells[0];
  }

  /// <summary>
  /// No drive can be plugged in here, so the dialog is given the root file system's drive as if
  /// it were a stick; DriveFolders keeps the saved files under the test's "drive" folder.
  /// </summary>
  private static void ChooseDrive(SelectDriveDialog dialog)
  {
    var list = (ListBox)dialog.Controls.Find("_lbDrives", true).Single();
    // DriveItem is a non-public nested type, so it is created through reflection around the
    // DriveInfo.
    var item = typeof(SelectDriveDialog).GetNestedType("DriveItem", BindingFlags.NonPublic);
    list.Items.Add(Activator.CreateInstance(item, new DriveInfo(Path.GetPathRoot(Path.GetTempPath()))));
    list.SelectedIndex = 0;
    ((Button)dialog.Controls.Find("_btnOk", true).Single()).PerformClick();
  }

  /// <summary>
  /// Matched only by the name of the form's type.
  /// </summary>
  private static bool IsMessageBox(Form form) => form.GetType().Name == "MessageBoxForm";

  /// <summary>Acts once on the first open form of T that shows up (inside a modal loop too).</summary>
  private void WhenShown<T>(Action<T> act) where T : Control
  {
    WhenShown<T>(_ => true, act);
  }

  private void WhenShown<T>(Func<T, bool> match, Action<T> act) where T : Control
  {
    // The timer ticks on the UI thread whenever messages are pumped, a modal dialog's loop
    // included.
    var timer = new Timer { Interval = 50 };
    _timers.Add(timer);
    timer.Tick += (s, e) =>
    {
      // Looks at each open form and its direct child controls, so T can be the form itself or a
      // control placed on it.
      var found = Application.OpenForms.Cast<Form>()
        .SelectMany(f => new Control[] { f }.Concat(f.Controls.Cast<Control>()))
        .OfType<T>()
        .FirstOrDefault(x => x.Visible && match(x));
      if (found == null)
        return;
      // Stopped before act runs, because a modal loop opened by act would otherwise let this Tick
      // fire again.
      timer.Stop();
      timer.Dispose();
      act(found);
    };
    timer.Start();
  }

  private static void Pump(TimeSpan time)
  {
    // Pumps for a fixed time, whatever happens, where WaitFor stops on a condition.
    var end = DateTime.UtcNow + time;
    while (DateTime.UtcNow < end)
    {
      Application.DoEvents();
      Thread.Sleep(20);
    }
  }

  private static void WaitFor(Func<bool> condition)
  {
    // 60 seconds, checked before each pump; a condition that is already true returns at once.
    var end = DateTime.UtcNow.AddSeconds(60);
    while (!condition())
    {
      Assert.True(DateTime.UtcNow < end, "timed out");
      Application.DoEvents();
      Thread.Sleep(20);
    }
  }

  private class TestEnviroment : Enviroment
  {
    private readonly string _packages;

    public TestEnviroment(string packages)
    {
      _packages = packages;
      Directory.CreateDirectory(packages);
    }

    /// <summary>
    /// Packages are written under the test's own folder, which the constructor creates.
    /// </summary>
    public override string PackagesFolder => _packages;
  }

  /// <summary>
  /// The program's folder names, under drive: DriveInfo names "/" for any folder here, and an
  /// absolute folder keeps Path.Combine from putting the files at the root.
  /// </summary>
  private class DriveFolders : ICommonConstants
  {
    private readonly string _drive;

    public DriveFolders(string drive)
    {
      _drive = drive;
    }

    public string ReservePackPrintFolderName => Path.Combine(_drive, "OGE_ReservePackPrint");
    public string ReservePackListeningFolderName => Path.Combine(_drive, "OGE_ReservePackListening");
    public string ReservePackKegeFolderName => Path.Combine(_drive, "OGE_ReservePackKege");
    public string ReservePackVoiceFolderName => Path.Combine(_drive, "OGE_ReservePackVoice");
    public string FullPackagesFolderName => "OGE_FullPackages";
  }

  /// <summary>The station's authorisation as AuthorizationHelper reports it from the store.</summary>
  private class Authorization : IAuthorizationHelper
  {
    /// <summary>
    /// The defaults match the StationInfo saved in the store; tests change them to act as another
    /// station or a reserve.
    /// </summary>
    public bool IsAuthorized { get; set; } = true;
    public int RegionCode { get; set; } = DownloadEmPresenterTests.RegionCode;
    public int StationCode { get; set; } = DownloadEmPresenterTests.StationCode;
    public bool IsReserve { get; set; }
  }
}

