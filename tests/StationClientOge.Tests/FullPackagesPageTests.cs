namespace StationClientOge.Tests;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using Autofac;
using AutoMapper;
using ClientConnectors.Connectors;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Dialog;
using Evvetia.Common.Entitis;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;
using Evvetia.Common.Services;
using Evvetia.DataTransfer;
using Evvetia.DataTransfer.HttpBindings;
using StandInServers;
using StandInServers.Services;
using StationClient.Core.CheckConnectors;
using StationClient.Core.Connectors;
using StationClient.Core.Core;
using StationClient.Core.Core.Download;
using StationClient.Core.Core.Upload;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Presenters.DownloadFullPackages;
using StationClient.Core.MVP.Views.DownloadFullPackages;
using StationClient.Core.UIManagers;
using StationClient.Core.Utils;
using StationClientOge.Services;
using Xunit;
using Timer = System.Windows.Forms.Timer;

/// <summary>The page uses the process-wide container and mapper, so its tests run alone.</summary>
[CollectionDefinition(nameof(FullPackagesPage), DisableParallelization = true)]
public class FullPackagesPage
{
}

/// <summary>
/// The full packages page (job 7): DownloadFullPackagesPresenter with its real view, download client,
/// request monitor and download queue, IFullPackages resolved from the station's settings as
/// Registrations does (WcfBinding, EndpointAddressMiddle, LocalCredentials, NullProxy), against the
/// stand-in portal's FullPackages.svc and the packages it seeds in its data folder.
/// </summary>
[Collection(nameof(FullPackagesPage))]
public sealed class FullPackagesPageTests : IDisposable
{
  /// <summary>
  /// Seeded into StationInfo and reported by TestAuthorization; the unknown-station test moves
  /// StationCode up by one so the portal no longer knows it.
  /// </summary>
  private const int RegionCode = 77;
  private const int StationCode = 1234;

  private readonly string _root = Path.Combine(Path.GetTempPath(), "full-packages-page-" + Guid.NewGuid().ToString("N"));
  private readonly StandIn _standIn;
  private readonly App _app = new App();
  private readonly Logger.Logger.Logger _logger = new Logger.Logger.Logger();
  private readonly TestDatasource _datasource;
  private readonly TestEnviroment _enviroment;
  private readonly Action<ContainerBuilder> _registrations;
  private readonly TestAuthorization _authorization = new TestAuthorization();
  private readonly ApplicationMessage _applicationMessage = new ApplicationMessage();
  private readonly FederalPortal _portal = new FederalPortal();
  private readonly FullPackagesDownloadClient _client;
  private readonly FileDownloadQueue _queue;
  private readonly Form _form = new Form { Width = 1000, Height = 520 };
  private readonly DownloadFullPackagesView _view = new DownloadFullPackagesView(new OgeUIManager()) { Dock = DockStyle.Fill };
  private readonly DownloadFullPackagesPresenter _presenter;
  private DateTime[] _dates;

  public FullPackagesPageTests()
  {
    _standIn = MonitoringRun.StartStandIn(Path.Combine(_root, "standin"));

    _datasource = new TestDatasource(Path.Combine(_root, "station.db"), _logger);
    _datasource.SaveSingle(new StationInfo { RegionCode = RegionCode, StationCode = StationCode, IsAuthorized = true });
    // The mapper registered below reads these settings on each resolution, so a later Save of
    // SettingsStation changes the address the next channel gets.
    _datasource.SaveSingle(new SettingsStation(false) { FederalAdress = _standIn.FederalMainUrl, FullPackageUrl = _standIn.FullPackagesUrl });
    _enviroment = new TestEnviroment(_root);

    // As Program.cs maps the settings to the full packages' address and Registrations registers it.
    MonitoringRun.InitMapper();
    // Kept in a field so Dispose can remove this same delegate from OnInit; a new lambda there
    // would not match, and registrations would pile up across tests.
    _registrations = builder =>
    {
      builder.RegisterInstance(_datasource).As<IDatasourceService>();
      builder.RegisterInstance(_logger).As<ILogger>();
      builder.RegisterType<EndpointAddressMiddle>();
      builder.RegisterType<LocalCredentials>().SingleInstance();
      // NullProxy is what a resolution gives when the channel cannot take the address, as
      // AnAddressTheChannelCannotTakeGivesTheStub checks.
      WcfBinding.BuildWcf<IFullPackages>(builder, "FullPackages.svc", new NullProxy());
      // Without SingleInstance Autofac builds a new argument per resolution, so each IFullPackages
      // reads the settings current at that moment; the name ties it to the service name passed to
      // BuildWcf.
      builder.Register(c => Mapper.Map<EndpointAddressArgument>(c.Resolve<IDatasourceService>().Get<SettingsStation>()))
        .AsSelf()
        .Named<EndpointAddressArgument>("FullPackages.svc");
    };
    // The handler must be attached before Init, or Init builds the container without these
    // registrations.
    AutofacBuilder.OnInit += _registrations;
    AutofacBuilder.Init();

    // One client instance is shared by the monitor, the queue and the presenter, so the connection
    // state the tests read on _client is the one the page acts on.
    _client = new FullPackagesDownloadClient(_logger, _app);
    var monitor = new FullPackageRequestMonitor(_logger, _client, _datasource, _app, _authorization);
    _queue = new FileDownloadQueue(_logger, _authorization, _enviroment, _client);
    _dates = _standIn.Store.Read(state => state.ExamDates.ToArray());
    _applicationMessage.OnExamDatesChange(_dates);

    _form.Controls.Add(_view);
    // The form is shown before the presenter is built; Answers later tells the page's own form
    // apart from the modal windows by this instance.
    _form.Show();
    _presenter = new DownloadFullPackagesPresenter(_view, _datasource, _portal, _queue, _logger, _client, _applicationMessage,
      monitor, _authorization, _enviroment, new OgeConstants());
  }

  public void Dispose()
  {
    // The queue is stopped before the folder goes, since its downloads write under _root; the
    // handler is removed last so the next test's Init does not run this test's registrations.
    _queue.StopTasks();
    _app.Exit();
    _form.Dispose();
    _standIn.Dispose();
    _datasource.Dispose();
    AutofacBuilder.OnInit -= _registrations;
    Directory.Delete(_root, true);
  }

  [Fact]
  public void ThePackagesOfTheCheckedDatesAreListed()
  {
    // Open pumps the loop until the page sees the address answering, so the listing below can
    // arrive.
    Open();
    // Every seeded date is past, so the latest one is checked.
    Assert.Equal(new[] { _dates.Max() }, _view.SelectedDate);
    // The latest date alone lists four packages in the seeded data.
    WaitFor(() => Rows().Count == 4);
    Assert.All(Rows(), x => Assert.Equal(_dates.Max(), x.ExamDate));

    Check(_dates.Min(), true);
    // Checking the earliest date adds its two packages, one of each type, for six rows in all.
    WaitFor(() => Rows().Count == 6);
    Assert.Equal(new[] { "02 - Математика", "02 - Математика" }, Rows().Where(x => x.ExamDate == _dates.Min()).Select(x => x.Subject));
    Assert.Equal(new[] { FullPackageType.Ipem, FullPackageType.Pdf }, Rows().Where(x => x.ExamDate == _dates.Min()).Select(x => x.FullPackageType).OrderBy(x => x).ToArray());

    Check(_dates.Max(), false);
    // Unchecking the latest date leaves only the earliest date's two rows, and SelectedDate
    // narrows to match.
    WaitFor(() => Rows().Count == 2);
    Assert.Equal(new[] { _dates.Min() }, _view.SelectedDate);
  }

  [Fact]
  public void EveryPackageIsDownloadedWholeInChunks()
  {
    Open();
    DownloadAll();

    foreach (var package in Server())
    {
      // Each package is either larger than one chunk, so it took several requests, or a Pdf
      // archive.
      Assert.True(package.Length > FullPackagesService.ChunkSize || package.Type == FullPackageType.Pdf);
      // The local copy must hash to the portal's recorded value, compared as lowercase hex.
      Assert.Equal(package.Hash, Md5(File.ReadAllBytes(LocalCopy(package))));
    }
    Assert.All(Rows(), x => Assert.Equal(100m, x.UploadedProcent));
    Assert.All(Rows(), x => Assert.Equal("Загружен", x.Status));
  }

  [Fact]
  public void ACancelledPackageIsAskedForAgainAndComesByTheNextListing()
  {
    var cancelled = Server().First(x => x.ExamDate == _dates.Max() && x.Type == FullPackageType.Ipem).Number;
    _standIn.Store.Change(state => state.FullPackages.Single(x => x.Number == cancelled).Status = FullPackageStatuses.LoadCancel);
    Open();
    // The queue, filled by the monitor's listing, has asked for it: the portal makes it ready.
    WaitFor(() => ServerStatus(cancelled) == FullPackageStatuses.WaitingLoad);
    Assert.Equal("Загрузка отменена", Row(cancelled).Status);

    Select(cancelled);
    Click("_btnDownload");
    // Clicking download sets the row's own package to WaitingLoad at once, before any new listing.
    Assert.Equal(FullPackageStatuses.WaitingLoad, Row(cancelled).FullPackage.Status);
    // It comes with the next listing: here the page is opened again, which lists at once.
    Reopen();

    var package = Server().Single(x => x.Number == cancelled);
    WaitFor(() => Downloaded(package));
    Assert.Equal(package.Hash, Md5(File.ReadAllBytes(LocalCopy(package))));
  }

  [Fact]
  public void APackageListedAsWaitingDoesNotHoldUpTheOthers()
  {
    var waiting = Server().First(x => x.ExamDate == _dates.Max() && x.Type == FullPackageType.Ipem);
    _standIn.Store.Change(state => state.FullPackages.Single(x => x.Number == waiting.Number).Status = FullPackageStatuses.WaitingLoad);
    // The station has run a while: the client's first check of the service, whose change of state
    // wakes the monitor to list again, is done.
    WaitFor(() => _client.EmConnection == ServerConnectionState.Connected);
    Open();

    // Listed as waiting, it is ready by the time the queue, which takes it first, asks for it.
    var watch = Stopwatch.StartNew();
    WaitFor(() => Server().Where(x => x.Number != waiting.Number).All(Downloaded));
    // Thirty seconds bounds how long the waiting package may delay the rest.
    Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), $"the others came after {watch.Elapsed}");
  }

  [Fact]
  public void ChannelsResolvedOnSeveralThreadsAtOnceAllWork()
  {
    // The page, the download client, the request monitor and the portal's manager each resolve it.
    var failures = new ConcurrentQueue<string>();
    // Four threads resolve 100 times each, 400 resolutions; any stub is logged as "stub" and any
    // exception by its type name.
    var threads = Enumerable.Range(0, 4).Select(_ => new Thread(() =>
    {
      for (var i = 0; i < 100; i++)
      {
        try
        {
          if (AutofacBuilder.Get<IFullPackages>() is NullProxy)
            failures.Enqueue("stub");
        }
        catch (Exception e)
        {
          failures.Enqueue(e.GetType().Name);
        }
      }
    })).ToList();
    threads.ForEach(x => x.Start());
    threads.ForEach(x => x.Join());

    Assert.Empty(failures);
    // After the concurrent resolutions a fresh channel still reaches the service.
    Assert.Equal(ServerConnectionState.Connected, AutofacBuilder.Get<IFullPackages>().ClientCanConnect());
  }

  [Fact]
  public void AnAddressTheChannelCannotTakeGivesTheStub()
  {
    var settings = _datasource.Get<SettingsStation>();
    // Only the scheme changes, and the next resolution reads the saved settings, so the stub there
    // comes from the address alone.
    settings.FullPackageUrl = _standIn.FullPackagesUrl.Replace("https:", "http:");
    _datasource.Save(settings);

    Assert.IsType<NullProxy>(AutofacBuilder.Get<IFullPackages>());
  }

  [Fact]
  public void ADamagedDownloadIsDeletedAndItsStatusKept()
  {
    var damaged = Server().First(x => x.ExamDate == _dates.Max() && x.Type == FullPackageType.Ipem);
    var file = Path.Combine(_standIn.Store.Folder, FullPackagesService.FolderName, damaged.FileName);
    var bytes = File.ReadAllBytes(file);
    // XOR with 0xff flips every bit of the middle byte, so the length stays the same while the MD5
    // no longer matches.
    bytes[bytes.Length / 2] ^= 0xff;
    File.WriteAllBytes(file, bytes);
    Open();

    WaitFor(() => Server().Where(x => x.Number != damaged.Number).All(Downloaded));
    // The damaged package's progress drops back to zero, its local file is gone, and the portal
    // still holds Downloading for it.
    WaitFor(() => Row(damaged.Number).UploadedProcent == 0);
    Assert.False(File.Exists(LocalCopy(damaged)));
    Assert.Equal(FullPackageStatuses.Downloading, ServerStatus(damaged.Number));
  }

  [Fact]
  public void AnInternetPackageIsSavedToTheDrivesFolder()
  {
    Open();
    DownloadAll();
    var package = Server().First(x => x.ExamDate == _dates.Max() && x.Type == FullPackageType.Ipem);

    // The package is chosen in the grid, then saved through the drive dialog, which Answers fills
    // with the bind-mounted folder.
    var messages = SaveToDrive(package.Number, out var stick);

    Assert.Equal(new[] { "Интернет-пакет с ЭМ успешно сохранен на флеш-накопитель." }, messages);
    // An internet package is copied whole into OGE_FullPackages on the drive, seen here through
    // the stick folder behind the mount.
    Assert.Equal(package.Hash, Md5(File.ReadAllBytes(Path.Combine(stick, "OGE_FullPackages", package.FileName))));
    Assert.Equal(FullPackageStatuses.Saved, ServerStatus(package.Number));
    WaitFor(() => Row(package.Number).Status == "Сохранен");
  }

  [Fact]
  public void APdfArchiveIsUnzippedWithThePasswordTheServerGives()
  {
    Open();
    DownloadAll();
    var package = Server().First(x => x.ExamDate == _dates.Max() && x.Type == FullPackageType.Pdf);

    var messages = SaveToDrive(package.Number, out var stick);

    Assert.Equal(new[] { "Резервные ЭМ успешно сохранены на флеш-накопитель." }, messages);
    // The archive is unpacked into a folder named after the file without its extension, which must
    // hold exactly one file.
    var pdf = Directory.GetFiles(Path.Combine(stick, Path.GetFileNameWithoutExtension(package.FileName))).Single();
    Assert.Equal("%PDF", new string(File.ReadAllText(pdf).Take(4).ToArray()));
    Assert.Equal(FullPackageStatuses.Saved, ServerStatus(package.Number));
  }

  [Fact]
  public void WithTheServerDownAnArchiveIsNotSavedAndAPackageIsSavedWithItsStatusKept()
  {
    Open();
    DownloadAll();
    var pdf = Server().First(x => x.ExamDate == _dates.Max() && x.Type == FullPackageType.Pdf);
    var ipem = Server().First(x => x.ExamDate == _dates.Max() && x.Type == FullPackageType.Ipem);
    _standIn.Dispose();

    var messages = SaveToDrive(pdf.Number, out var stick);
    Assert.Equal(new[] { "При сохранении Резервных ЭМ возникла ошибка. \nПроверьте флеш-накопитель и повторите сохранение." }, messages);
    // The archive's save fails with the portal down and leaves nothing on the drive.
    Assert.Empty(Directory.GetFileSystemEntries(stick));

    messages = SaveToDrive(ipem.Number, out stick);
    Assert.Equal(new[] { "Интернет-пакет с ЭМ успешно сохранен на флеш-накопитель." }, messages);
    Assert.Equal(ipem.Hash, Md5(File.ReadAllBytes(Path.Combine(stick, "OGE_FullPackages", ipem.FileName))));
    // The internet package is still copied, and its row keeps the downloaded status since the
    // portal was not told.
    Assert.Equal("Загружен", Row(ipem.Number).Status);
  }

  [Fact]
  public void AStationThePortalDoesNotKnowGetsNoPackagesAndIsTold()
  {
    var station = _datasource.Get<StationInfo>();
    // Both the stored station and the authorization helper change, so every path the page takes
    // reports the same unknown station.
    station.StationCode = StationCode + 1;
    _datasource.Save(station);
    _authorization.StationCode = StationCode + 1;
    // Made before Open with no drive, so it only presses OK on messages and records their text.
    var answers = new Answers(_form, null);
    Open();

    WaitFor(() => answers.Messages.Any());
    answers.Dispose();
    // StartsWith, since the message may carry more text after this sentence.
    Assert.StartsWith("Сведения о ППЭ отсутствуют на федеральном портале.", answers.Messages.Single());
    Assert.Empty(Rows());
  }

  [Fact]
  public void AnUnauthorisedStationIsToldToAuthoriseAndCanOnlySave()
  {
    _authorization.IsAuthorized = false;
    // Offline, Open does not wait for the address to answer; one DoEvents lets the label and
    // buttons update.
    Open(false);
    Application.DoEvents();

    Assert.Equal(new OgeUIManager().DownloadFullPackagesViewNotAuthorizedMsg, Label("_lblState").Text);
    Assert.False(Button("_btnRefresh").Enabled);
    Assert.False(Button("_btnDownload").Enabled);
    // Half a second of waiting and pumping shows that no listing turns up for an unauthorised
    // station.
    Thread.Sleep(500);
    Application.DoEvents();
    Assert.Empty(Rows());
  }

  /// <summary>
  /// Shows the page and tells it that the full packages' address answers, again until it does, as
  /// the portal's manager tells it on each check.
  /// </summary>
  private void Open(bool online = true)
  {
    _presenter.DisplayStep();
    _portal.Connect();
    // Short-circuit order matters: offline returns at once; otherwise while the label is red
    // Connect raises the event again and returns false, so the loop runs until the label changes.
    WaitFor(() => !online || Label("_lblState").ForeColor != System.Drawing.Color.Red || Connect());
  }

  private bool Connect()
  {
    // Returns false only to keep WaitFor looping after raising the event.
    _portal.Connect();
    return false;
  }

  /// <summary>Back to the main page and in again, as the main form does: the monitor lists at once.</summary>
  private void Reopen()
  {
    // Leaving through the back button and calling DisplayStep again repeats what the main form
    // does, which makes the monitor list straight away.
    Button("_btnBack").PerformClick();
    _presenter.DisplayStep();
  }

  private void DownloadAll()
  {
    // The portal's side is awaited first, then the grid, whose progress reaches 100 only after the
    // queue reports through the UI thread.
    WaitFor(() => Server().All(Downloaded));
    WaitFor(() => Rows().Count == 4 && Rows().All(x => x.UploadedProcent == 100));
  }

  /// <summary>
  /// Saves the package to a folder bound under /media, which Mono lists as a removable drive; the
  /// messages shown are answered and returned.
  /// </summary>
  private List<string> SaveToDrive(int number, out string stick)
  {
    // A random six-character name gives each save its own empty folder under _root, which stays
    // after the unmount and is deleted with the rest.
    stick = Directory.CreateDirectory(Path.Combine(_root, "stick-" + Guid.NewGuid().ToString("N").Substring(0, 6))).FullName;
    var media = "/media/full-packages-test-" + Guid.NewGuid().ToString("N").Substring(0, 8);
    Directory.CreateDirectory(media);
    // Binding needs the rights to mount; Run fails the test with the command's error output if it
    // exits non-zero.
    Run("mount", $"--bind {stick} {media}");
    try
    {
      // Disposed before the finally block runs, which stops its timer before the drive disappears.
      using var answers = new Answers(_form, media);
      Select(number);
      Click("_btnSave");
      Assert.True(answers.DriveChosen);
      return answers.Messages;
    }
    finally
    {
      // Runs even when an assertion fails, so no mount outlives the test.
      Run("umount", media);
      Directory.Delete(media);
    }
  }

  /// <summary>The stand-in's packages, seeded on first use.</summary>
  private List<FullPackage> Server() => FullPackagesService.All(_standIn.Store);

  /// <summary>
  /// Whole on this computer and reported: OnClient alone does not tell, as the portal's Loaded is the
  /// same value.
  /// </summary>
  private bool Downloaded(FullPackage package) =>
    ServerStatus(package.Number) == FullPackageStatuses.OnClient && File.Exists(LocalCopy(package))
    && new FileInfo(LocalCopy(package)).Length == package.Length;

  private FullPackageStatuses ServerStatus(int number) => Server().Single(x => x.Number == number).Status;

  /// <summary>
  /// The local file is named by package number alone, inside the folder the environment gives for
  /// the package's type.
  /// </summary>
  private string LocalCopy(FullPackage package) => Path.Combine(_enviroment.Folder(package.Type), package.Number.ToString());

  /// <summary>
  /// Controls.Find with true searches nested controls, and Single fails if the name is missing or
  /// repeated.
  /// </summary>
  private DataGridView Grid => (DataGridView)_view.Controls.Find("_dgvPackages", true).Single();

  private List<FullPackageItem> Rows() =>
    Grid.Rows.Cast<DataGridViewRow>().Select(x => (FullPackageItem)x.DataBoundItem).ToList();

  private FullPackageItem Row(int number) => Rows().Single(x => x.Number == number);

  private void Select(int number)
  {
    var row = Grid.Rows.Cast<DataGridViewRow>().Single(x => ((FullPackageItem)x.DataBoundItem).Number == number);
    // Setting CurrentCell moves the selection; DoEvents lets the view handle the change before a
    // button is checked.
    Grid.CurrentCell = row.Cells[0];
    Application.DoEvents();
  }

  private void Check(DateTime date, bool check)
  {
    var dates = (CheckedListBox)_view.Controls.Find("clb_Dates", true).Single();
    // Items are matched by their dd.MM.yyyy text; if none matches, FindIndex gives -1 and
    // SetItemChecked throws.
    var index = dates.Items.Cast<object>().ToList().FindIndex(x => x.ToString() == date.ToString("dd.MM.yyyy"));
    dates.SetItemChecked(index, check);
  }

  private Button Button(string name) => (Button)_view.Controls.Find(name, true).Single();

  private Label Label(string name) => (Label)_view.Controls.Find(name, true).Single();

  private void Click(string name)
  {
    var button = Button(name);
    var watch = Stopwatch.StartNew();
    // Waits up to 30 seconds for the button to enable, pumping the loop; the failure message shows
    // the state label and the selected package.
    while (!button.Enabled)
    {
      var item = Grid.CurrentRow?.DataBoundItem as FullPackageItem;
      Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), $"{name} stays disabled: {Label("_lblState").Text}; selected {item?.Number} {item?.FullPackage.Status}");
      Application.DoEvents();
      Thread.Sleep(20);
    }
    button.PerformClick();
  }

  /// <summary>Pumps the UI thread (the queue and the monitor report through it) until the condition holds.</summary>
  private static void WaitFor(Func<bool> condition)
  {
    var watch = Stopwatch.StartNew();
    while (!condition())
    {
      // A 60-second limit, polled every 20 ms, turns a hang into a failed assertion.
      Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "timed out");
      Application.DoEvents();
      Thread.Sleep(20);
    }
  }

  /// <summary>
  /// Answers the page's modal windows while it lives: chooses the drive in the drive dialog and
  /// presses OK on each message, keeping its text (Mono's message box paints it from msgbox_text). A
  /// window it cannot answer in 20 seconds is closed, so that a failing test does not hang.
  /// </summary>
  private sealed class Answers : IDisposable
  {
    /// <summary>
    /// A Forms timer ticks on the UI thread, which keeps pumping messages while a modal window runs
    /// its own loop, so the answers come while the page waits on ShowDialog.
    /// </summary>
    private readonly Timer _timer = new Timer { Interval = 100 };
    private readonly Stopwatch _watch = Stopwatch.StartNew();

    public Answers(Form page, string drive)
    {
      _timer.Tick += (s, e) =>
      {
        // ToList takes a snapshot, since pressing buttons closes forms and changes OpenForms
        // during the loop.
        foreach (var form in Application.OpenForms.Cast<Form>().Where(x => x != page && x.Visible).ToList())
        {
          if (form is SelectDriveDialog)
          {
            var list = PageFixture.All(form).OfType<ListBox>().Single();
            // With no drive nothing matches, so the drive dialog falls through to the 20-second
            // close below.
            var item = list.Items.Cast<object>().FirstOrDefault(x => drive != null && x.ToString().StartsWith(drive));
            if (item != null)
            {
              list.SelectedItem = item;
              DriveChosen = true;
              Press(form, "ОК");
              continue;
            }
          }
          else if (!(form is ProgressDialogWindow))
          {
            // The text is read before OK is pressed, while the window still holds it; null if the
            // field is absent.
            var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string;
            if (Press(form, "OK"))
            {
              Messages.Add(text);
              continue;
            }
          }
          // Measured from construction, not from when the window appeared, so after 20 seconds
          // every unanswered window is closed on each tick.
          if (_watch.Elapsed > TimeSpan.FromSeconds(20))
            form.Close();
        }
      };
      _timer.Start();
    }

    public bool DriveChosen { get; private set; }

    public List<string> Messages { get; } = new List<string>();

    public void Dispose()
    {
      _timer.Stop();
      _timer.Dispose();
    }

    private static bool Press(Form form, string caption)
    {
      // Ampersands are removed before comparing, so a caption with an access-key marker still
      // matches.
      var button = PageFixture.All(form).OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == caption);
      if (button == null)
        return false;
      button.PerformClick();
      return true;
    }
  }

  private static void Run(string command, string arguments)
  {
    using var process = Process.Start(new ProcessStartInfo(command, arguments) { UseShellExecute = false, RedirectStandardError = true });
    // Standard error is read to the end before WaitForExit, so a full pipe cannot block the child
    // while the test waits on it.
    var error = process.StandardError.ReadToEnd();
    process.WaitForExit();
    Assert.True(process.ExitCode == 0, $"{command} {arguments}: {error}");
  }

  private static string Md5(byte[] data)
  {
    using var md5 = MD5.Create();
    // Each byte becomes two lowercase hex digits, e.g. 0x0A gives "0a", matching the form of
    // package.Hash.
    return string.Concat(md5.ComputeHash(data).Select(b => b.ToString("x2")));
  }

  /// <summary>The station's object store, in a file of the test's folder.</summary>
  private class TestDatasource : DataSource.DatasourceService
  {
    public TestDatasource(string file, ILogger logger) : base(file, logger)
    {
    }

    public override string InitializeDbFile(string version) => version;
  }

  /// <summary>The station's folders under the test's folder.</summary>
  private class TestEnviroment : Enviroment
  {
    private readonly string _root;

    public TestEnviroment(string root)
    {
      _root = root;
    }

    /// <summary>
    /// Points the station's name under the test's root, where LocalCopy's type folders are then
    /// found.
    /// </summary>
    public override string StationName => Path.Combine(_root, "station");
  }

  /// <summary>
  /// Settable IsAuthorized and StationCode let single tests take the station out of authorisation
  /// or out of the portal's knowledge.
  /// </summary>
  private class TestAuthorization : IAuthorizationHelper
  {
    public bool IsAuthorized { get; set; } = true;
    public int RegionCode => FullPackagesPageTests.RegionCode;
    public int StationCode { get; set; } = FullPackagesPageTests.StationCode;
    public bool IsReserve => false;
  }

  /// <summary>
  /// The federal portal's manager as the page sees it: connected, and telling once asked that the
  /// full packages' address answers (the page then asks the service itself).
  /// </summary>
  private class FederalPortal : IQualeRexManager
  {
    /// <summary>
    /// Only this event has no empty handler, hence the null check in Connect; the others are never
    /// raised here.
    /// </summary>
    public event Action<string, ServerConnectionState> OnFullPackageAdressChange;
    public event Action<bool> OnFederalPortalStateChanged = _ => { };
    public event EventHandler<FederalConnectionStateChangedEventArgs> OnConnectionStateChanged = (s, e) => { };
    public event Action<bool> OnOldVersionModeChanged = _ => { };
    public event EventHandler<FederalConnectionStateChangedEventArgs> OnConnectionTypeChanged = (s, e) => { };

    /// <summary>
    /// Raises the address change with a null address and Connected; Open calls it until the page's
    /// state label is no longer red.
    /// </summary>
    public void Connect() => OnFullPackageAdressChange?.Invoke(null, ServerConnectionState.Connected);

    public string FederalAddress => null;
    public string ReserveFederalAddress => null;
    public bool CanUseReserve => false;
    public ServerConnectionState State => ServerConnectionState.Connected;
    public bool ActiveIsReserve => false;
    public bool OldVersionMode => false;
    /// <summary>
    /// Every member the page is not expected to use throws NotSupportedException, so an unexpected
    /// call fails the test at once.
    /// </summary>
    public void SwitchToReserveSchema(bool useReserveSchema) => throw new NotSupportedException();
    public void Start() => throw new NotSupportedException();
    public void ResetCurrentConnection() => throw new NotSupportedException();
    public bool IsWellFormedUriString(string uri) => throw new NotSupportedException();

    public TResult Execute<TContract, TResult>(Func<TContract, TResult> command, bool showError = false, int timeout = 120, string uri = null, bool throwException = false,
      string login = null, string password = null, SettingsStation settings = null, int? serviceTimeout = null, bool doWaitReceipt = false) => throw new NotSupportedException();

    public TResult Execute<TContract, TResult>(IWin32Window owner, Func<TContract, TResult> command, bool showError = false, int timeout = 120, string uri = null,
      bool throwException = false, string login = null, string password = null, SettingsStation settings = null) => throw new NotSupportedException();

    public void Execute<TContract>(Action<TContract> command, bool showError = false, int timeout = 120, bool throwException = false, string login = null, string password = null,
      SettingsStation settings = null, bool useCache = false, int? timeoutSecond = null, bool doRetrySendCheck = false) => throw new NotSupportedException();

    public void Execute<TContract>(IWin32Window owner, Action<TContract> command, bool showError = false, int timeout = 120, bool throwException = false, string login = null,
      string password = null, SettingsStation settings = null, bool ignoreException = false) => throw new NotSupportedException();
  }
}
