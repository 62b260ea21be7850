/*
 * Drives the Print DBO2 page end to end. Each test builds the Autofac container from
 * MonitoringRun's registrations and the page's own, then opens PrintDBO2Presenter's view on a host
 * form. It clicks the page's buttons and answers its dialogs from timers on the same thread.
 * Results are read three ways: the issues recorded in the StandIn store, the page's labels and
 * statistics grid, and the PDF in the print job that each print step's LicenseException carries.
 * The constructor runs Init with both handlers attached and resets AuthorizationHelper's static
 * store before saving settings, and Dispose undoes these steps in reverse.
 */
namespace StationClientOge.Tests;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Autofac;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Entitis;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure.Enums.Common;
using Evvetia.Common.MVP.Interfaces;
using Evvetia.Common.MVP.Presenters;
using Evvetia.Common.MVP.Views;
using Evvetia.Common.Services;
using Evvetia.Common.WMI;
using Foxit.PDF.Printing;
using iTextSharp.text.pdf;
using StandInServers;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Interfaces.PrintDBO2;
using StationClient.Core.MVP.Presenters.PrintDBO2;
using StationClient.Core.MVP.Views.PrintDBO2;
using StationClient.Core.Utils;
using Xunit;

/// <summary>
/// The Print DBO2 page (job 8) through PrintDBO2Presenter with its real view, in the program's
/// container, against the stand-in portal (region 77, station 1234 as seeded) and the machine's
/// printers (CUPS with a file printer, as .ci/run sets up). The licence check stays: every print
/// step ends in Foxit's LicenseException, whose job carries the PDF that was built.
/// </summary>
[Collection(nameof(AutofacBuilder))]
public sealed class PrintDBO2Tests : IDisposable
{
  /// <summary>
  /// One printer watch for the whole run, as the program has (its timer lasts as long as the
  /// process, and Mono's printer list must not be read by many threads at once).
  /// </summary>
  private static readonly WMIEvents PrinterWatch = new();

  /// <summary>
  /// _run gives the StandIn store that tests read and change, and the log whose errors appear in a
  /// timeout message; it is disposed last, after the container's app and store.
  /// </summary>
  private readonly MonitoringRun _run = new();
  private readonly Form _host = new() { ClientSize = new Size(943, 560) };
  /// <summary>
  /// Set only by OpenPage; Find and Redisplay cannot be used before it.
  /// </summary>
  private PrintDBO2Presenter _presenter;

  public PrintDBO2Tests()
  {
    // Handlers are attached before Init so Init runs them into the new container. Dispose detaches
    // them so later containers in the collection do not get this page's registrations.
    AutofacBuilder.OnInit += _run.Register;
    AutofacBuilder.OnInit += RegisterPage;
    AutofacBuilder.Init();
    // AuthorizationHelper keeps the first store it resolves for the whole process.
    typeof(AuthorizationHelper).GetField("_datasource", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    // Settings and an authorised main station are saved before any test opens the page; a test
    // that needs another station saves again before OpenPage.
    _run.SaveSettings(Store);
    SaveStation(authorized: true, reserve: false);
  }

  public void Dispose()
  {
    _host.Dispose();
    AutofacBuilder.Get<IApp>().Exit();
    ((IDisposable)Store).Dispose();
    AutofacBuilder.OnInit -= RegisterPage;
    AutofacBuilder.OnInit -= _run.Register;
    _run.Dispose();
  }

  private static IDatasourceService Store => AutofacBuilder.Get<IDatasourceService>();

  /// <summary>What Registrations adds for the page (the view and presenter as McvPresenters pairs them).</summary>
  private static void RegisterPage(ContainerBuilder builder)
  {
    // The view and presenter are single instances, so the presenter OpenPage resolves owns the one
    // view the tests search; the printer watch is the shared static one.
    builder.RegisterType<WmiService>().SingleInstance().As<IWmiService>().WithParameter("withUsb", false);
    builder.RegisterInstance(PrinterWatch).As<IWMIEvents>();
    builder.RegisterType<AuthorizationHelper>().As<IAuthorizationHelper>().SingleInstance();
    builder.RegisterType<EvvetiaWindowView>().As<IEvvetiaWindowView>();
    builder.RegisterType<EvvetiaWindowPresenter>();
    builder.RegisterType<ErrorWindowView>().As<IErrorWindowView>();
    builder.RegisterType<ErrorWindowPresenter>();
    builder.RegisterType<PrintDBO2View>().As<IPrintDBO2View>().SingleInstance();
    builder.RegisterType<PrintDBO2Presenter>().SingleInstance();
  }

  private static void SaveStation(bool authorized, bool reserve)
  {
    // Reuses the saved StationInfo when there is one, so only the two flags change; otherwise it
    // creates region 77, station 1234, position 2, as the StandIn store is seeded.
    var station = Store.Get<StationInfo>() ?? new StationInfo { RegionCode = 77, StationCode = 1234, Position = 2 };
    station.IsAuthorized = authorized;
    station.IsReserve = reserve;
    Store.Save(station);
  }

  /// <summary>
  /// Searches the page's controls recursively by name and demands exactly one match; the cast means
  /// a wrong T throws.
  /// </summary>
  private T Find<T>(string name) where T : Control => (T)_presenter.ViewControl.Controls.Find(name, true).Single();

  /// <summary>
  /// A copied list of the issues the StandIn store holds at the moment of reading.
  /// </summary>
  private List<DboIssue> Issues => _run.StandIn.Store.Read(s => s.DboIssues.ToList());

  /// <summary>
  /// Opens the page as MainForm does and waits for the portal's information, its statistics
  /// and, for an authorised main station, the connection.
  /// </summary>
  private void OpenPage(bool waitForConnection = true)
  {
    _presenter = AutofacBuilder.Get<PrintDBO2Presenter>();
    _presenter.ViewControl.Dock = DockStyle.Fill;
    _host.Controls.Add(_presenter.ViewControl);
    _host.Show();
    Redisplay(waitForConnection);
  }

  private void Redisplay(bool waitForConnection = true)
  {
    // The row count is taken before DisplayStep, so the wait below expects the grid to show
    // exactly the issues already stored.
    var rows = Issues.Count;
    _presenter.DisplayStep();
    if (!waitForConnection) return;
    // The page is ready when three things hold. The receive button is on. The information label
    // reports as many received numbers as all stored issues hold together; the trailing space
    // stops 3 from matching 30. The grid has one row per issue. On timeout the message shows the
    // state label, the information, the row count and the logged errors.
    WaitFor(() => Find<Button>("_btnReceiveStandard").Enabled
                  && Find<Label>("_lblInformation").Text.Contains($"Получено станцией номеров: {Issues.Sum(i => i.Numbers.Count)} ")
                  && Find<DataGridView>("_dgvStatistics").Rows.Count == rows,
      () => $"{Find<Label>("_lblState").Text} / {Find<Label>("_lblInformation").Text} / {Find<DataGridView>("_dgvStatistics").Rows.Count} rows / {string.Join("; ", _run.Log.Errors)}");
  }

  [Fact]
  public void OpeningThePageShowsThePrinterThePortalsInformationAndTheStatistics()
  {
    OpenPage();

    var printers = Find<ComboBox>("_cbPrinters");
    Assert.NotEmpty(printers.Items);
    Assert.NotNull(((IPrintDBO2View)_presenter.View).SelectedPrinter);
    Assert.StartsWith("Выдача номеров ДБО№2 открыта.", Find<Label>("_lblInformation").Text);
    Assert.True(Find<Button>("_btnReceiveChina").Enabled);
    Assert.True(Find<Button>("_btnTestPhys").Enabled);
    Assert.Empty(Find<DataGridView>("_dgvStatistics").Rows.Cast<DataGridViewRow>());
  }

  [Theory]
  [InlineData(BlankKind.Standard, "000")]
  [InlineData(BlankKind.China, "014")]
  [InlineData(BlankKind.Phys, "003")]
  public void ReceivedNumbersAreBuiltIntoTheSheetsBeforeThePrintStepRefuses(BlankKind kind, string kindCode)
  {
    OpenPage();
    // Three sheets are requested. PerformClick runs the receive and print step, and its
    // LicenseException reaches the test.
    Find<NumericUpDown>("_nudCount").Value = 3;

    var refused = Assert.Throws<LicenseException>(() => Find<Button>("_btnReceive" + kind).PerformClick());

    var job = RefusedJob(refused);
    Assert.Equal(((IPrintDBO2View)_presenter.View).SelectedPrinter, job.Printer);
    Assert.Equal(OrientationType.Landscape, job.Orientation);
    // The issue is recorded before printing and stays at status None, since no verdict has been
    // given.
    var issue = Issues.Single();
    Assert.Equal((kind, 3, DboStatisticsStatus.None), (issue.BlankType, issue.Numbers.Count, issue.PrintStatus));
    // Each number must pass the EAN-13 check and begin with 2377 and the kind's code from
    // InlineData (000, 014 or 003). The PDF must carry exactly these numbers, one per page and in
    // order.
    Assert.All(issue.Numbers, n => Assert.True(IsEan13(n) && n.StartsWith("2377" + kindCode), n));
    Assert.Equal(issue.Numbers, SheetNumbers(job.Pdf));
    Assert.False(Find<Label>("_lblWarning").Visible);
  }

  [Fact]
  public void ANewRecognitionWaveShowsTheWarning()
  {
    // DboWave is set to 1 before the page opens; the warning shows only after a receive, and the
    // issue is still recorded.
    _run.StandIn.Store.Change(s => s.DboWave = 1);
    OpenPage();

    Assert.Throws<LicenseException>(() => Find<Button>("_btnReceiveStandard").PerformClick());

    Assert.True(Find<Label>("_lblWarning").Visible);
    Assert.Single(Issues);
  }

  [Fact]
  public void WhileIssuingIsSuspendedTheUserIsToldAndNothingIsPrinted()
  {
    OpenPage();
    // DboWave 0 is set after the page has opened as available, so only the receive finds issuing
    // suspended. The dialog is answered with its OK button, and no issue is recorded.
    _run.StandIn.Store.Change(s => s.DboWave = 0);

    var answered = AnswerNextDialog("OK");
    Find<Button>("_btnReceiveStandard").PerformClick();

    Assert.Equal("Невозможно получить номера ДБО№2", answered());
    Assert.Empty(Issues);
  }

  [Fact]
  public void TheStatusLinkRecordsARunAsPrintedOrDiscardedAndTheStatisticsChange()
  {
    OpenPage();
    // First a standard run with the default count, then two physics sheets. Redisplay reloads the
    // grid, which lists the newer run first.
    Assert.Throws<LicenseException>(() => Find<Button>("_btnReceiveStandard").PerformClick());
    Find<NumericUpDown>("_nudCount").Value = 2;
    Assert.Throws<LicenseException>(() => Find<Button>("_btnReceivePhys").PerformClick());
    Redisplay();
    var grid = Find<DataGridView>("_dgvStatistics");
    Assert.Equal(new[] { "Физика", "Стандартный" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value));
    Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.IsType<DataGridViewLinkCell>(r.Cells[4]));

    // Row 0 is the physics run, answered Yes, so it becomes Printed; row 1, the standard run,
    // answered No, becomes Discarded. The stored issues keep their own order, standard first, and
    // status cells stop being links once a verdict is given.
    var answered = AnswerNextDialog("Yes");
    ClickStatus(grid, 0);
    Assert.Equal("Результат печати ДБО№2", answered());
    answered = AnswerNextDialog("No");
    ClickStatus(grid, 1);
    // The second window's title is not checked; calling the function still stops its timer.
    answered();

    Assert.Equal(new[] { (BlankKind.Standard, DboStatisticsStatus.Discarded), (BlankKind.Phys, DboStatisticsStatus.Printed) },
      Issues.Select(i => (i.BlankType, i.PrintStatus)));
    Assert.Equal(new[] { "Напечатаны", "Забракованы" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[4].Value));
    Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.IsNotType<DataGridViewLinkCell>(r.Cells[4]));
  }

  [Fact]
  public void AVerdictWhoseStatisticsCallFailsShowsTheErrorAndKeepsTheGrid()
  {
    OpenPage();
    Assert.Throws<LicenseException>(() => Find<Button>("_btnReceiveStandard").PerformClick());
    Redisplay();
    // The portal no longer knows the station: the verdict is kept, the statistics call fails.
    _run.StandIn.Store.Change(s => s.Station.StationCode = 4321);

    // Two timers wait at once: one answers the verdict question Yes, the other closes the error
    // window that follows.
    var answered = AnswerNextDialog("Yes");
    var error = AnswerNextDialog("Закрыть");
    ClickStatus(Find<DataGridView>("_dgvStatistics"), 0);

    Assert.Equal("Результат печати ДБО№2", answered());
    Assert.Equal("Ошибка", error());
    // The verdict is stored although the statistics call failed, and the grid keeps its one row.
    Assert.Equal(DboStatisticsStatus.Printed, Issues.Single().PrintStatus);
    Assert.Single(Find<DataGridView>("_dgvStatistics").Rows.Cast<DataGridViewRow>());
  }

  [Fact]
  public void TheConfirmWindowAnswersYesOrNo()
  {
    OpenPage();
    // Each caption of the confirm window must map to its DialogResult through FormViewer.ShowModal
    // at the window's own size.
    foreach (var (caption, result) in new[] { ("Да", DialogResult.Yes), ("Нет, брак", DialogResult.No) })
    {
      var window = AutofacBuilder.Get<EvvetiaWindowPresenter>();
      window.SetText("ДБО№2 направлены на печать", "тип: стандартный\nколичество: 1", "Процесс печати не начался");
      var answered = AnswerNextDialog(caption);
      Assert.Equal(result, FormViewer.ShowModal(_presenter.ViewControl, window.ViewControl, "Подтверждение печати ДБО№2", null,
        FormBorderStyle.FixedSingle, window.GetSize()));
      Assert.Equal("Подтверждение печати ДБО№2", answered());
    }
  }

  [Theory]
  [InlineData(BlankKind.Standard, "2300000000009")]
  [InlineData(BlankKind.China, "2300014000002")]
  [InlineData(BlankKind.Phys, "2300000000009")]
  public void TestPrintBuildsOneSheetWithTheTestNumberAndAsksThePortalNothing(BlankKind kind, string number)
  {
    OpenPage();

    // A test print asks the portal for nothing: the one sheet carries a fixed test number, and no
    // issue is recorded. Physics uses the standard test number. China's 2300014000002 has check
    // digit 2 from the weighted sum 2 + 9 + 3 + 4 = 18.
    var refused = Assert.Throws<LicenseException>(() => Find<Button>("_btnTest" + kind).PerformClick());

    Assert.Equal(new[] { number }, SheetNumbers(RefusedJob(refused).Pdf));
    Assert.Empty(Issues);
  }

  [Theory]
  [InlineData(false, false, "авторизацией")]
  [InlineData(true, true, "резервной станции")]
  public void OnlyAnAuthorisedMainStationReceivesNumbers(bool authorized, bool reserve, string told)
  {
    // The station is saved before OpenPage. The connection wait is skipped because the receive
    // button never turns on; the state label names the reason while test sheets stay available.
    SaveStation(authorized, reserve);
    OpenPage(waitForConnection: false);
    WaitFor(() => Find<Label>("_lblState").Text.Contains(told));

    Assert.False(Find<Button>("_btnReceiveStandard").Enabled);
    Assert.True(Find<Button>("_btnTestStandard").Enabled);
    Assert.Equal("", Find<Label>("_lblInformation").Text);
  }

  [Fact]
  public void ChineseAndPhysicsSheetsFollowThePortal()
  {
    // With China switched off in the StandIn store, both China buttons are off, while physics
    // still follows its own flag.
    _run.StandIn.Store.Change(s => s.DboActiveChina = false);
    OpenPage();

    Assert.False(Find<Button>("_btnReceiveChina").Enabled);
    Assert.False(Find<Button>("_btnTestChina").Enabled);
    Assert.True(Find<Button>("_btnReceivePhys").Enabled);
  }

  /// <summary>The job the print step refused: LicenseException keeps the instance it names (field "instance" on .NET and Mono).</summary>
  private static PrintJob RefusedJob(LicenseException refused)
  {
    // Reads the private field through reflection; Assert.IsType fails if the refused instance is
    // not a PrintJob.
    return Assert.IsType<PrintJob>(typeof(LicenseException).GetField("instance", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(refused));
  }

  private static void ClickStatus(DataGridView grid, int row)
  {
    // What the grid raises when its link is clicked.
    typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
      .Invoke(grid, new object[] { new DataGridViewCellEventArgs(4, row) });
  }

  /// <summary>
  /// Clicks the button with the caption on the next window that opens (a modal one runs its own
  /// loop, which fires this timer); the returned function gives that window's title.
  /// </summary>
  private Func<string> AnswerNextDialog(string caption)
  {
    string title = null;
    // A WinForms timer ticks on this thread, so it also runs inside the modal loop that the next
    // click starts. Each tick looks for a button with the caption on every open form but the host.
    var timer = new System.Windows.Forms.Timer { Interval = 100 };
    timer.Tick += (_, _) =>
    {
      // Forms made on other threads are skipped, since their controls cannot be touched here.
      // ToArray copies the list because the click closes a form and changes OpenForms.
      foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f != _host && !f.InvokeRequired).ToArray())
      {
        var button = PageFixture.All(form).OfType<Button>().FirstOrDefault(b => b.Text == caption);
        if (button == null) continue;
        // The timer stops before the click so the same answer is not given twice.
        timer.Stop();
        title = form.Text;
        button.PerformClick();
        return;
      }
    };
    timer.Start();
    // Call the returned function after the click returns: it disposes the timer whether or not a
    // window was answered, and it gives null when none was found.
    return () =>
    {
      timer.Dispose();
      return title;
    };
  }

  /// <summary>Waits, running the page's messages (the presenter's calls come from other threads).</summary>
  private static void WaitFor(Func<bool> condition, Func<string> state = null, int seconds = 40)
  {
    // Runs messages every 20 ms until the deadline, then checks once more, so a condition met at
    // the deadline still passes.
    var until = DateTime.Now.AddSeconds(seconds);
    while (!condition() && DateTime.Now < until)
    {
      Application.DoEvents();
      Thread.Sleep(20);
    }
    Assert.True(condition(), $"not within {seconds} s: {state?.Invoke()}");
  }

  private static bool IsEan13(string number)
  {
    // The first twelve digits weigh 1 and 3 alternately from the left, and the last digit must
    // bring the sum to a multiple of 10. For 2300000000009 the sum is 2·1 + 3·3 = 11, and (10 − 1)
    // % 10 = 9.
    if (number.Length != 13 || !number.All(char.IsDigit)) return false;
    var sum = number.Take(12).Select((c, i) => (c - '0') * (i % 2 == 0 ? 1 : 3)).Sum();
    return (10 - sum % 10) % 10 == number[12] - '0';
  }

  /// <summary>
  /// The number on each page: the digits its EAN-13 barcode prints under the bars (the barcode
  /// drawn with digits is a form of its own).
  /// </summary>
  private static List<string> SheetNumbers(byte[] pdf)
  {
    var reader = new PdfReader(pdf);
    var numbers = new List<string>();
    for (var page = 1; page <= reader.NumberOfPages; page++)
    {
      // Searches each page's form XObjects. A form's digits are the single-digit strings it shows
      // with Tj, joined in order. Forms without such digits are dropped, and exactly one form per
      // page must remain, or Assert.Single fails.
      var resources = (PdfDictionary)PdfReader.GetPdfObject(reader.GetPageN(page).Get(PdfName.Resources));
      var forms = (PdfDictionary)PdfReader.GetPdfObject(resources.Get(PdfName.Xobject));
      var found = forms.Keys.Cast<PdfName>()
        .Select(key => PdfReader.GetPdfObject(forms.Get(key)) as PrStream)
        .Where(s => s != null && PdfName.Form.Equals(s.Get(PdfName.Subtype)))
        .Select(s => string.Concat(Regex.Matches(Encoding.ASCII.GetString(PdfReader.GetStreamBytes(s)), @"\((\d)\)Tj").Cast<Match>().Select(m => m.Groups[1].Value)))
        .Where(digits => digits.Length > 0)
        .ToList();
      numbers.Add(Assert.Single(found));
    }
    return numbers;
  }
}
