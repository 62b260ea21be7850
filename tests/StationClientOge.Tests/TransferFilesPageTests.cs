/*
 * Drives the transfer files page end to end. A TransferFilesPresenter with its real view sits in a
 * shown form, with a real download queue and connectors. These talk to a StandIn server that lists
 * the files placed in its transfer folder. Each test instance builds its own temporary root,
 * server, store file and download folder, and Dispose removes them. The page's checker controls
 * the buttons and the queue's checker lets downloads begin, so a test runs Check on one or the
 * other. Modal windows are answered by AnswerNext's timer while WaitFor or the click's own modal
 * loop pumps the UI thread. Results are read both from the grid's bound rows and from the server's
 * state. Some tests run mount, umount and chattr, so the host must allow them.
 */
namespace StationClientOge.Tests;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using ClientConnectors.Connectors;
using Evvetia.Common.Entitis;
using Evvetia.Common.Services;
using FP.UrlManagement;
using RegionService.Infrastructure.Enums;
using StandInServers;
using StationClient.Core.CheckConnectors;
using StationClient.Core.Core;
using StationClient.Core.Core.Download;
using StationClient.Core.Core.Upload;
using StationClient.Core.MVP.Presenters.TransferFiles;
using StationClient.Core.MVP.Views.TransferFiles;
using StationClient.Core.Utils;
using Xunit;
using Timer = System.Windows.Forms.Timer;

/// <summary>
/// The transfer files page (job 5): TransferFilesPresenter with its real view, download queue and
/// connectors, against the stand-in РЦОИ, which sends the files of its data folder's
/// transfer/&lt;station&gt;/ folder. The queue has its own connection checker, so a test decides
/// when downloads start.
/// </summary>
public sealed class TransferFilesPageTests : IDisposable
{
  /// <summary>
  /// Also names the server's transfer subfolder and is reported by TestAuthorization, so both sides
  /// agree on the station.
  /// </summary>
  private const int StationCode = 1234;
  /// <summary>
  /// Every file is given this write time, so all of them are listed under this one day.
  /// </summary>
  private static readonly DateTime ExamDay = new DateTime(2025, 5, 20, 9, 0, 0);

  /// <summary>
  /// Unique per instance, so each test gets its own server data, store and download folder.
  /// </summary>
  private readonly string _root = Path.Combine(Path.GetTempPath(), "transfer-page-" + Guid.NewGuid().ToString("N"));
  private readonly StandIn _standIn;
  private readonly App _app = new App();
  private readonly Logger.Logger.Logger _logger = new Logger.Logger.Logger();
  private readonly TestDatasource _datasource;
  private readonly RegionCheckConnector _pageChecker;
  private readonly RegionCheckConnector _queueChecker;
  private readonly TestEnviroment _enviroment;
  private readonly Form _form = new Form { Width = 1000, Height = 500 };
  private readonly TransferFilesView _view = new TransferFilesView { Dock = DockStyle.Fill };
  private readonly TransferFilesPresenter _presenter;
  /// <summary>
  /// The fixed seed makes the bytes the same every run. 300 * 1024 + 17 = 307217 bytes, far beyond
  /// the 64 * 1024 bytes the pause test allows, so a copy stopped after one chunk is visibly
  /// incomplete.
  /// </summary>
  private readonly byte[] _big = Bytes(300 * 1024 + 17, 1);
  private readonly byte[] _small = Bytes(100 * 1024, 2);

  public TransferFilesPageTests()
  {
    _standIn = MonitoringRun.StartStandIn(Path.Combine(_root, "standin"));
    var folder = Directory.CreateDirectory(Path.Combine(_root, "standin", "transfer", StationCode.ToString())).FullName;
    File.WriteAllBytes(Path.Combine(folder, "Ведомость.pdf"), _big);
    File.WriteAllBytes(Path.Combine(folder, "Пакет.zip"), _small);
    // Both files get the same day, so both appear in the same day's list when the page first
    // loads.
    foreach (var file in Directory.GetFiles(folder))
      File.SetLastWriteTime(file, ExamDay);

    _datasource = new TestDatasource(Path.Combine(_root, "station.db"), _logger);
    // Points the station at the server. Unreachable overwrites this single record, and
    // TheButtonsFollowTheConnectionToTheRegion writes it back.
    _datasource.SaveSingle(new SettingsStation(false) { RegionAdress = _standIn.RegionUrl });
    var transferConnector = new TransferFileServiceConnector(_logger, _datasource);
    // Two checkers over separate connectors. The queue's checker is never run here, so no download
    // starts until a test calls StartDownloads.
    _pageChecker = new RegionCheckConnector(new RegionCheckConnectionConnector(_logger, _datasource), _app);
    _queueChecker = new RegionCheckConnector(new RegionCheckConnectionConnector(_logger, _datasource), _app);
    _enviroment = new TestEnviroment(Directory.CreateDirectory(Path.Combine(_root, "download")).FullName);
    var queue = new TransferFileDownloadQueue(_logger, transferConnector, _queueChecker, _enviroment);

    _form.Controls.Add(_view);
    _form.Show();
    // The page's checker runs once before the presenter exists, with the form already shown.
    Check(_pageChecker);
    _presenter = new TransferFilesPresenter(_view, _datasource, _logger, new OgeUrlManager(), new IdleMonitor(),
      new TestAuthorization(), new ApplicationMessage(), queue, transferConnector, _enviroment, _pageChecker);
    // Loads the day list and the file rows that the tests' first assertions read.
    _presenter.DisplayStep();
  }

  public void Dispose()
  {
    // Exit runs first, before the form, server and store are disposed.
    _app.Exit();
    _form.Dispose();
    _standIn.Dispose();
    _datasource.Dispose();
    try
    {
      Directory.Delete(_root, true);
    }
    catch (IOException)
    {
      // The download queue may still be writing its last chunk after the exit.
    }
  }

  [Fact]
  public void TheStationsFilesAreListedForTheirDayAndDownloadedWhole()
  {
    Assert.Equal(ExamDay.Date, _view.SelectedDate);
    // Sorted by name because the tests do not depend on the grid's row order.
    Assert.Equal(new[] { "Ведомость.pdf", "Пакет.zip" }, Rows().Select(x => x.FileName).OrderBy(x => x));
    Assert.All(Rows(), x => Assert.Equal(0, x.UploadedProcent));

    StartDownloads();
    // The server's status turns Send for both files; the local copies are then compared byte for
    // byte through MD5.
    WaitFor(() => ServerStatus("Ведомость.pdf") == TransferFileToPpeStatus.Send && ServerStatus("Пакет.zip") == TransferFileToPpeStatus.Send);

    Assert.Equal(Md5(_big), Md5(File.ReadAllBytes(LocalCopy("Ведомость.pdf"))));
    Assert.Equal(Md5(_small), Md5(File.ReadAllBytes(LocalCopy("Пакет.zip"))));
    // Percentages reach the grid through the UI thread, so they are waited for separately from the
    // server status.
    WaitFor(() => Rows().All(x => x.UploadedProcent == 100));
    Assert.All(Rows(), x => Assert.Equal("Передан в ППЭ", x.Status));
  }

  [Fact]
  public void APausedDownloadStopsAfterItsChunkAndResumesWhereItStopped()
  {
    // The queue has taken the first file and waits for РЦОИ; the pause reaches it before its
    // first chunk is asked for.
    Select("Ведомость.pdf");
    Click("_btnPause");
    Assert.Equal(TransferFileToPpeStatus.Paused, ServerStatus("Ведомость.pdf"));

    StartDownloads();
    WaitFor(() => ServerStatus("Пакет.zip") == TransferFileToPpeStatus.Send);
    Assert.Equal(TransferFileToPpeStatus.Paused, ServerStatus("Ведомость.pdf"));
    // At most the one chunk asked for while the pause was on its way.
    Assert.InRange(File.Exists(LocalCopy("Ведомость.pdf")) ? new FileInfo(LocalCopy("Ведомость.pdf")).Length : 0, 0, 64 * 1024);
    Assert.Equal("Приостановлен в ППЭ", Row("Ведомость.pdf").Status);

    // A refresh lists the paused file again, and it stays paused.
    Click("_btnRefresh");
    // A fixed sleep, because the expectation is that nothing changes and there is no condition to
    // wait for.
    Thread.Sleep(500);
    Assert.Equal(TransferFileToPpeStatus.Paused, ServerStatus("Ведомость.pdf"));

    Select("Ведомость.pdf");
    // Play resumes from the bytes already on disk, and the finished copy must still match the
    // whole file.
    Click("_btnPlay");
    WaitFor(() => ServerStatus("Ведомость.pdf") == TransferFileToPpeStatus.Send);
    Assert.Equal(Md5(_big), Md5(File.ReadAllBytes(LocalCopy("Ведомость.pdf"))));
  }

  [Fact]
  public void DownloadedFilesAreSavedToTheChosenFolderUnderTheirNames()
  {
    DownloadAll();
    var target = Directory.CreateDirectory(Path.Combine(_root, "saved")).FullName;
    // Registered before the click because the click blocks in the modal folder dialog. The timer
    // answers it from inside that dialog's message loop.
    var folderDialog = AnswerNext(form => ChooseFolder(form, target));

    SelectAll();
    Click("_btnSave");

    Assert.True(folderDialog.Given);
    Assert.Equal(Md5(_big), Md5(File.ReadAllBytes(Path.Combine(target, "Ведомость.pdf"))));
    Assert.Equal(Md5(_small), Md5(File.ReadAllBytes(Path.Combine(target, "Пакет.zip"))));
    Assert.Equal(TransferFileToPpeStatus.SavedToStation, ServerStatus("Ведомость.pdf"));
    Assert.Equal("Сохранен в ППЭ", Row("Пакет.zip").Status);
    // A save also records its time on the row.
    Assert.NotNull(Row("Пакет.zip").LastSave);
  }

  [Fact]
  public void FilesNotYetReceivedAreNotSavedAndTheOperatorIsTold()
  {
    string message = null;
    // No download has run, so both files are still ReadyToDownload when Save is pressed.
    var messageBox = AnswerNext(form => Press(form, "OK", () => message = Texts(form)));

    SelectAll();
    Click("_btnSave");

    Assert.True(messageBox.Given);
    Assert.Contains("Количество сохраненных файлов: 0 из 2", message);
    Assert.Equal(TransferFileToPpeStatus.ReadyToDownload, ServerStatus("Пакет.zip"));
  }

  [Fact]
  public void InternetPackagesAreSavedToTheChosenDrivesFolder()
  {
    DownloadAll();
    // A folder bound under /media is the USB stick: Mono lists it as a drive.
    var stick = Directory.CreateDirectory(Path.Combine(_root, "stick")).FullName;
    // A short random suffix keeps mount points of separate runs apart. Binding the test folder
    // there makes writes to the drive land in stick.
    var media = "/media/transfer-test-" + Guid.NewGuid().ToString("N").Substring(0, 8);
    Directory.CreateDirectory(media);
    Run("mount", $"--bind {stick} {media}");
    try
    {
      // The type check keeps the answer from acting on a window that is not the drive dialog.
      var driveDialog = AnswerNext(form => form is Evvetia.Common.Dialog.SelectDriveDialog && ChooseDrive(form, media));

      Select("Пакет.zip");
      Click("_btnSaveInternetPackage");

      Assert.True(driveDialog.Given);
      Assert.Equal(Md5(_small), Md5(File.ReadAllBytes(Path.Combine(stick, "InternetPackages", "Пакет.zip"))));
      Assert.Equal(TransferFileToPpeStatus.SavedToStation, ServerStatus("Пакет.zip"));
      // Only the selected file changes status; the other stays Send.
      Assert.Equal(TransferFileToPpeStatus.Send, ServerStatus("Ведомость.pdf"));

      // РЦОИ is lost while the drive is chosen: the package is copied, and not counted as saved.
      string message = null;
      // Unreachable runs inside the answer, so the address is lost after the click began and just
      // before the drive is chosen. The && chain depends on it returning true.
      driveDialog = AnswerNext(form => form is Evvetia.Common.Dialog.SelectDriveDialog && Unreachable() && ChooseDrive(form, media));
      var messageBox = AnswerNext(form => Texts(form).Contains("Количество сохраненных") && Press(form, "OK", () => message = Texts(form)));

      Select("Ведомость.pdf");
      Click("_btnSaveInternetPackage");

      Assert.True(driveDialog.Given && messageBox.Given);
      // The copy is still made even though the server did not confirm the save.
      Assert.True(File.Exists(Path.Combine(stick, "InternetPackages", "Ведомость.pdf")));
      Assert.Contains("Количество сохраненных файлов: 0 из 1", message);
    }
    finally
    {
      // The finally block unmounts and removes the mount point even when an assertion fails.
      Run("umount", media);
      Directory.Delete(media);
    }
  }

  [Fact]
  public void DeletingRemovesTheLocalCopyAndADownloadFetchesItAgain()
  {
    DownloadAll();
    string question = null;
    // Answers Yes to the delete confirmation and captures its text first, since pressing closes
    // the box.
    var confirm = AnswerNext(form => Press(form, "Yes", () => question = Texts(form)));

    Select("Ведомость.pdf");
    Click("_btnDelete");

    Assert.True(confirm.Given);
    Assert.Contains("Выбрано для удаления файлов: 1", question);
    Assert.False(File.Exists(LocalCopy("Ведомость.pdf")));
    Assert.True(File.Exists(LocalCopy("Пакет.zip")));
    Assert.Equal(TransferFileToPpeStatus.FileDelete, ServerStatus("Ведомость.pdf"));
    Assert.Equal("Удален в ППЭ", Row("Ведомость.pdf").Status);
    // The row's percentage goes back to 0 once its copy is gone.
    Assert.Equal(0, Row("Ведомость.pdf").UploadedProcent);

    Select("Ведомость.pdf");
    // Play fetches a deleted file again from the start.
    Click("_btnPlay");
    WaitFor(() => ServerStatus("Ведомость.pdf") == TransferFileToPpeStatus.Send);
    Assert.Equal(Md5(_big), Md5(File.ReadAllBytes(LocalCopy("Ведомость.pdf"))));
  }

  [Fact]
  public void AnotherDaysFilesAreListedUnderTheirDayAndARefreshKeepsTheChosenDay()
  {
    // A third file dated five days before ExamDay adds a second day to the list.
    var other = Path.Combine(_root, "standin", "transfer", StationCode.ToString(), "Протокол.dat");
    File.WriteAllBytes(other, Bytes(1000, 3));
    File.SetLastWriteTime(other, ExamDay.AddDays(-5));

    Click("_btnRefresh");

    var dates = (ComboBox)_view.Controls.Find("cb_Dates", true).Single();
    // The first item is a prompt, then the days in ascending order. The refresh keeps ExamDay
    // chosen, so its two files remain in the grid.
    Assert.Equal(new[] { "Выберите дату", "15.05.2025", "20.05.2025" }, dates.Items.Cast<string>());
    Assert.Equal(ExamDay.Date, _view.SelectedDate);
    Assert.Equal(2, Rows().Count);

    dates.SelectedItem = "15.05.2025";
    Assert.Equal("Протокол.dat", Rows().Single().FileName);
    Click("_btnRefresh");
    // A day the operator chose survives a refresh.
    Assert.Equal(ExamDay.AddDays(-5).Date, _view.SelectedDate);
    Assert.Equal("Протокол.dat", Rows().Single().FileName);

    // Index 0 is the prompt, which gives no date and an empty grid.
    dates.SelectedIndex = 0;
    Assert.Null(_view.SelectedDate);
    Assert.Empty(Rows());
  }

  [Fact]
  public void ACopyWhoseHashDoesNotMatchIsRemovedAndNotReported()
  {
    // A local copy begun with other bytes: the download resumes after them, and the whole file
    // fails the MD5 check.
    var copy = Path.Combine(_enviroment.DownloadFolder, _standIn.Store.Read(state => state.TransferFiles.Single(x => x.FileName == "Пакет.zip").Hash));
    File.WriteAllBytes(copy, Bytes(1000, 4));

    StartDownloads();
    // Waits until the other file is done and the bad copy has been removed.
    WaitFor(() => ServerStatus("Ведомость.pdf") == TransferFileToPpeStatus.Send && !File.Exists(copy));

    Assert.NotEqual(TransferFileToPpeStatus.Send, ServerStatus("Пакет.zip"));
    // The row's percentage falls back to 0 once its copy is discarded.
    WaitFor(() => Row("Пакет.zip").UploadedProcent == 0);
  }

  [Fact]
  public void AFileGoneFromTheRegionEndsItsDownloadAndTheNextIsFetched()
  {
    // The queue takes the files in the order РЦОИ lists them; the first is gone from its folder.
    var first = _standIn.Store.Read(state => state.TransferFiles.OrderBy(x => x.TransferKey).First().FileName);
    var next = first == "Пакет.zip" ? "Ведомость.pdf" : "Пакет.zip";
    File.Delete(Path.Combine(_root, "standin", "transfer", StationCode.ToString(), first));

    StartDownloads();
    WaitFor(() => ServerStatus(next) == TransferFileToPpeStatus.Send);
    // The missing file ends with a deleted status, and the next file is still fetched.
    Assert.Equal("Удален в РЦОИ", Row(first).Status);
  }

  [Fact]
  public void TheButtonsFollowTheConnectionToTheRegion()
  {
    Select("Пакет.zip");
    var pause = (Button)_view.Controls.Find("_btnPause", true).Single();
    Assert.True(pause.Enabled);

    Unreachable();
    Check(_pageChecker);
    Assert.False(pause.Enabled);

    // Restoring the server's address and checking again re-enables the buttons.
    _datasource.SaveSingle(new SettingsStation(false) { RegionAdress = _standIn.RegionUrl });
    Check(_pageChecker);
    Assert.True(pause.Enabled);
  }

  [Fact]
  public void SavedFilesTheRegionDoesNotConfirmAreReportedAsNotSaved()
  {
    DownloadAll();
    var target = Directory.CreateDirectory(Path.Combine(_root, "saved")).FullName;
    // РЦОИ is lost while the folder is chosen: the files are copied, their status is not sent.
    string message = null;
    // The address is lost inside the answer, so the click has started but the status sent after
    // the copy finds no server.
    var folderDialog = AnswerNext(form => Unreachable() && ChooseFolder(form, target));
    var messageBox = AnswerNext(form => Texts(form).Contains("Количество сохраненных") && Press(form, "OK", () => message = Texts(form)));

    SelectAll();
    Click("_btnSave");

    Assert.True(folderDialog.Given && messageBox.Given);
    Assert.True(File.Exists(Path.Combine(target, "Пакет.zip")));
    Assert.Contains("Количество сохраненных файлов: 0 из 2", message);
    // The row keeps its earlier status because the save was not confirmed.
    Assert.Equal("Передан в ППЭ", Row("Пакет.zip").Status);
  }

  [Fact]
  public void WithoutTheRegionNoInternetPackageIsSavedAndTheOperatorIsTold()
  {
    DownloadAll();
    // The address is lost before the click here, so nothing is saved at all.
    Unreachable();
    string message = null;
    var messageBox = AnswerNext(form => Press(form, "OK", () => message = Texts(form)));

    Select("Пакет.zip");
    Click("_btnSaveInternetPackage");

    Assert.True(messageBox.Given);
    Assert.Contains("Количество сохраненных файлов: 0 из 1", message);
  }

  [Fact]
  public void APauseTheRegionDoesNotTakeLeavesTheFileAsItWas()
  {
    Unreachable();
    Select("Ведомость.pdf");
    Click("_btnPause");

    // The page keeps the file's previous status when the server cannot be told of the pause.
    Assert.Equal("Подготовлен в РЦОИ", Row("Ведомость.pdf").Status);
    Assert.Equal(TransferFileToPpeStatus.ReadyToDownload, ServerStatus("Ведомость.pdf"));
  }

  [Fact]
  public void ACopyThatCannotBeDeletedIsKeptAndTheOthersAreDeleted()
  {
    DownloadAll();
    // An undeletable copy, as one another program holds open.
    Run("chattr", "+i " + LocalCopy("Ведомость.pdf"));
    try
    {
      var confirm = AnswerNext(form => Press(form, "Yes", () => { }));

      SelectAll();
      Click("_btnDelete");

      Assert.True(confirm.Given);
      Assert.True(File.Exists(LocalCopy("Ведомость.pdf")));
      Assert.False(File.Exists(LocalCopy("Пакет.zip")));
      Assert.Equal(TransferFileToPpeStatus.FileDelete, ServerStatus("Пакет.zip"));
      // The copy that could not be deleted keeps the Send status on the server.
      Assert.Equal(TransferFileToPpeStatus.Send, ServerStatus("Ведомость.pdf"));
    }
    finally
    {
      Run("chattr", "-i " + LocalCopy("Ведомость.pdf"));
    }
  }

  /// <summary>
  /// One run of the queue's checker is what lets the queue start its downloads.
  /// </summary>
  private void StartDownloads() => Check(_queueChecker);

  /// <summary>
  /// Checks РЦОИ off this thread, as the checker's own loop does, and pumps this one meanwhile: the
  /// page hears of a change on it.
  /// </summary>
  private static void Check(RegionCheckConnector checker)
  {
    // Run on a thread-pool thread so this thread stays free to pump messages. The argument is null
    // because this call has no state to pass.
    var check = System.Threading.Tasks.Task.Run(() => checker.Check(null));
    WaitFor(() => check.IsCompleted);
  }

  /// <summary>Points the station at a РЦОИ address where nothing answers; true, for use in an answer.</summary>
  private bool Unreachable()
  {
    // Replaces the station's settings record, so every later connection attempt goes to this
    // address. Returning true lets it sit in an && chain inside an answer.
    _datasource.SaveSingle(new SettingsStation(false) { RegionAdress = "http://localhost:1" });
    return true;
  }

  private void DownloadAll()
  {
    StartDownloads();
    WaitFor(() => ServerStatus("Ведомость.pdf") == TransferFileToPpeStatus.Send && ServerStatus("Пакет.zip") == TransferFileToPpeStatus.Send);
    WaitFor(() => Rows().All(x => x.UploadedProcent == 100));
  }

  private TransferFileToPpeStatus ServerStatus(string name) =>
    _standIn.Store.Read(state => state.TransferFiles.Single(x => x.FileName == name).Status);

  /// <summary>
  /// The download folder keeps each file under its hash, not its name, so the path is looked up in
  /// the server's state.
  /// </summary>
  private string LocalCopy(string name) =>
    Path.Combine(_enviroment.DownloadFolder, _standIn.Store.Read(state => state.TransferFiles.Single(x => x.FileName == name).Hash));

  private DataGridView Grid => (DataGridView)_view.Controls.Find("_dgvFiles", true).Single();

  /// <summary>
  /// Reads the objects bound to the rows, so the assertions see what the presenter set, not the
  /// cell text.
  /// </summary>
  private List<HeaderTransferFileItem> Rows() =>
    Grid.Rows.Cast<DataGridViewRow>().Select(x => (HeaderTransferFileItem)x.DataBoundItem).ToList();

  private HeaderTransferFileItem Row(string name) => Rows().Single(x => x.FileName == name);

  private void Select(string name)
  {
    // Clearing first leaves exactly one row selected. Single throws if no row or two rows carry
    // the name.
    Grid.ClearSelection();
    Grid.Rows.Cast<DataGridViewRow>().Single(x => ((HeaderTransferFileItem)x.DataBoundItem).FileName == name).Selected = true;
  }

  private void SelectAll() => Grid.SelectAll();

  private void Click(string name)
  {
    var button = (Button)_view.Controls.Find(name, true).Single();
    // A disabled button's PerformClick does nothing, so this assertion makes that case fail here.
    Assert.True(button.Enabled, name + " is disabled");
    button.PerformClick();
  }

  /// <summary>Pumps the UI thread (the queue reports through it) until the condition holds.</summary>
  private static void WaitFor(Func<bool> condition)
  {
    var watch = Stopwatch.StartNew();
    while (!condition())
    {
      // Fails after 60 seconds. Each pass runs DoEvents, so Invoke calls and timer ticks get
      // handled, then sleeps 20 ms.
      Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "timed out");
      Application.DoEvents();
      Thread.Sleep(20);
    }
  }

  private class Answer
  {
    /// <summary>
    /// Set by the timer on the UI thread and read by the test after the click returns.
    /// </summary>
    public bool Given;
  }

  /// <summary>
  /// Hands the next modal window other than the page's form to answer once it is up.
  /// </summary>
  private Answer AnswerNext(Func<Form, bool> answer)
  {
    // The timer ticks every 100 ms on the UI thread, including inside a modal window's own message
    // loop. Each tick takes the last visible open form other than _form. If there is none, or
    // answer returns false, it tries again on the next tick. Once answer returns true, the timer
    // stops and is disposed, so it answers once.
    var result = new Answer();
    var timer = new Timer { Interval = 100 };
    timer.Tick += (s, e) =>
    {
      var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(x => x != _form && x.Visible);
      if (dialog == null || !answer(dialog))
        return;
      result.Given = true;
      timer.Stop();
      timer.Dispose();
    };
    timer.Start();
    return result;
  }

  private static bool Press(Form form, string caption, Action before)
  {
    // The & is removed because WinForms captions use it to mark an access key.
    var button = PageFixture.All(form).OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == caption);
    if (button == null)
      return false;
    // Runs before the click because the click closes the window and its texts are read first.
    before();
    button.PerformClick();
    return true;
  }

  /// <summary>
  /// Mono's folder dialog: the dialog its tree belongs to takes the folder, then OK.
  /// </summary>
  private static bool ChooseFolder(Form form, string folder)
  {
    var tree = PageFixture.All(form).OfType<TreeView>().FirstOrDefault();
    if (tree == null)
      return false;
    // The tree's private parentDialog field leads to the FolderBrowserDialog that owns it. Setting
    // SelectedPath there picks the folder without walking the tree.
    var dialog = (FolderBrowserDialog)tree.GetType()
      .GetField("parentDialog", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(tree);
    dialog.SelectedPath = folder;
    return Press(form, "OK", () => { });
  }

  private static bool ChooseDrive(Form form, string root)
  {
    var list = PageFixture.All(form).OfType<ListBox>().Single();
    // Matched by prefix because an item's text may add more after the drive's path.
    var item = list.Items.Cast<object>().FirstOrDefault(x => x.ToString().StartsWith(root));
    if (item == null)
      return false;
    list.SelectedItem = item;
    // The first caption is spelled in Cyrillic letters and the second in Latin letters; either is
    // accepted.
    return Press(form, "ОК", () => { }) || Press(form, "OK", () => { });
  }

  /// <summary>The texts of a window; Mono's message box draws its text, kept in a field.</summary>
  private static string Texts(Form form) => string.Join(" ", PageFixture.All(form).Select(x => x.Text)
    .Concat(form.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
      .Where(x => x.FieldType == typeof(string)).Select(x => (string)x.GetValue(form))));

  private static void Run(string command, string arguments)
  {
    using var process = Process.Start(new ProcessStartInfo(command, arguments) { UseShellExecute = false, RedirectStandardError = true });
    // Standard error is read to the end before waiting, so a full pipe cannot hold the process. A
    // nonzero exit code fails the test and shows that output.
    var error = process.StandardError.ReadToEnd();
    process.WaitForExit();
    Assert.True(process.ExitCode == 0, $"{command} {arguments}: {error}");
  }

  private static byte[] Bytes(int length, int seed)
  {
    var bytes = new byte[length];
    // Seeded Random gives the same bytes each run, and different seeds give different contents.
    new Random(seed).NextBytes(bytes);
    return bytes;
  }

  private static string Md5(byte[] data)
  {
    using var md5 = MD5.Create();
    // Lowercase hex of the digest, so two byte arrays compare as strings.
    return string.Concat(md5.ComputeHash(data).Select(b => b.ToString("x2")));
  }

  /// <summary>The station's object store, in a file of the test's folder.</summary>
  private class TestDatasource : DataSource.DatasourceService
  {
    public TestDatasource(string file, Evvetia.Common.Infrastructure.ILogger logger) : base(file, logger)
    {
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    public override string InitializeDbFile(string version) => version;
  }

  private class TestEnviroment : Enviroment
  {
    private readonly string _downloadFolder;

    public TestEnviroment(string downloadFolder)
    {
      _downloadFolder = downloadFolder;
    }

    /// <summary>
    /// Sends the queue's files into the test's own download folder.
    /// </summary>
    public override string DownloadFolder => _downloadFolder;
  }

  /// <summary>
  /// Always authorized, as region 77, the test's station and not reserve.
  /// </summary>
  private class TestAuthorization : IAuthorizationHelper
  {
    public bool IsAuthorized { get; set; } = true;
    public int RegionCode => 77;
    public int StationCode => TransferFilesPageTests.StationCode;
    public bool IsReserve => false;
  }

  /// <summary>The station's monitor of its uploads; the page only starts it.</summary>
  private class IdleMonitor : IFileUploaderMonitor
  {
    /// <summary>
    /// Both events start with an empty handler, so raising them never meets null. The methods do
    /// nothing and the events are never raised here.
    /// </summary>
    public event Action RefreshStationCompleteState = () => { };
    public event Action RefreshTransferHeaders = () => { };
    public void Start() { }
    public void Stop() { }
    public void ForceUpdate() { }
  }
}
