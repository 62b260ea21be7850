/*
 * Tests the station client's start. MainControl's buttons each raise their own page event, and
 * while the stored station has no station code only the Settings button does anything until
 * UpdateButtoms rereads the station. With the core's ResourceManager replaced by the program's,
 * the core's images still load. ProgramStartTests replays Main's registrations, builds the
 * container and checks the main form, the Settings page it opens and every page presenter.
 * Afterwards it unsubscribes its handlers from AutofacBuilder.OnInit and clears
 * AuthorizationHelper's static store, because both outlive the test in the process.
 */
namespace StationClientOge.Tests;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autofac;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Configurations;
using Evvetia.Common.Entitis;
using Evvetia.Common.Services;
using StationClient.Core;
using StationClient.Core.CheckConnectors.MVP.Presenters;
using StationClient.Core.Core;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Interfaces;
using StationClient.Core.MVP.Presenters.BlankUpload;
using StationClient.Core.MVP.Presenters.DocumentUploads;
using StationClient.Core.MVP.Presenters.DownloadEM;
using StationClient.Core.MVP.Presenters.DownloadFullPackages;
using StationClient.Core.MVP.Presenters.PrintDBO2;
using StationClient.Core.MVP.Presenters.Settings;
using StationClient.Core.MVP.Presenters.TransferFiles;
using StationClient.Core.MVP.Presenters.UploadKey;
using StationClient.Core.Utils;
using StationClient.Infrastructure;
using StationClientOge.View;
using Xunit;

public class StartTests
{
  /// <summary>Button name and the event it must raise.</summary>
  private static readonly (string Button, string Page)[] Pages =
  {
    ("btnSettings", nameof(IMainControl.SettingsPage)),
    ("btnKeys", nameof(IMainControl.KeyDownloadPage)),
    ("btnBlankUpload", nameof(IMainControl.BlankUploadPage)),
    ("btnActsUpload", nameof(IMainControl.ActsUploadPage)),
    ("btnTransferFiles", nameof(IMainControl.TransferFilesPage)),
    ("btnDownloadEm", nameof(IMainControl.DownloadEMPage)),
    ("btnFullPackages", nameof(IMainControl.DownloadFullPacks)),
    ("btnPrintDbo2", nameof(IMainControl.PrintDBO2Page)),
  };

  /// <summary>
  /// Hooks all eight events, each appending its own name, so a test sees which events fired and in
  /// what order. The list is returned live, so clearing it between clicks resets the record.
  /// </summary>
  private static List<string> Listen(IMainControl control)
  {
    var raised = new List<string>();
    control.SettingsPage += () => raised.Add(nameof(IMainControl.SettingsPage));
    control.KeyDownloadPage += () => raised.Add(nameof(IMainControl.KeyDownloadPage));
    control.BlankUploadPage += () => raised.Add(nameof(IMainControl.BlankUploadPage));
    control.ActsUploadPage += () => raised.Add(nameof(IMainControl.ActsUploadPage));
    control.TransferFilesPage += () => raised.Add(nameof(IMainControl.TransferFilesPage));
    control.DownloadEMPage += () => raised.Add(nameof(IMainControl.DownloadEMPage));
    control.DownloadFullPacks += () => raised.Add(nameof(IMainControl.DownloadFullPacks));
    control.PrintDBO2Page += () => raised.Add(nameof(IMainControl.PrintDBO2Page));
    return raised;
  }

  /// <summary>
  /// Searches nested controls too. Single throws when the name is missing or found twice, so a
  /// renamed button fails the test rather than being skipped.
  /// </summary>
  private static Button Find(Control control, string name) => (Button)control.Controls.Find(name, true).Single();

  [Fact]
  public void EachButtonRaisesItsPageEvent()
  {
    // Both codes are set, so the station counts as configured and every button must raise its
    // event.
    var datasource = new StationStore { Station = new StationInfo { RegionCode = 50, StationCode = 1234 } };
    using var control = new MainControl(datasource);
    var raised = Listen(control);
    Assert.Same(control, control.Control);

    foreach (var (button, page) in Pages)
    {
      // Cleared before each click. Comparing with the one-element array also fails when a click
      // raises two events or none.
      raised.Clear();
      Find(control, button).PerformClick();
      Assert.Equal(new[] { page }, raised);
    }
  }

  [Fact]
  public void WithoutAStationOnlySettingsOpensUntilTheButtonsAreUpdated()
  {
    // StationCode is left unset; in this state every click but Settings must raise nothing.
    var datasource = new StationStore { Station = new StationInfo { RegionCode = 50 } };
    using var control = new MainControl(datasource);
    var raised = Listen(control);

    foreach (var (button, _) in Pages)
      Find(control, button).PerformClick();
    Assert.Equal(new[] { nameof(IMainControl.SettingsPage) }, raised);

    // Settings saved a station code: back on the main page the other pages open.
    datasource.Station.StationCode = 1234;
    // Changing the store alone does not re-enable the pages. The test mutates the shared
    // StationInfo and only then calls UpdateButtoms, after which all eight events must follow in
    // Pages order.
    control.UpdateButtoms();
    raised.Clear();
    foreach (var (button, _) in Pages)
      Find(control, button).PerformClick();
    Assert.Equal(Pages.Select(p => p.Page), raised);
  }

  [Fact]
  public void WithTheProgramsResourceManagerInPlaceTheCoresImagesStillLoad()
  {
    // As Program.cs does at registration: the program's table first, the core's for names it lacks.
    var program = StationClientOge.Properties.Resources.ResourceManager;
    // The program's own table lacks ball_green, so a non-null image below can only come through
    // the core's lookup of names the program lacks.
    Assert.Null(program.GetObject("ball_green"));
    StationClient.Core.Properties.Resources.ResourceManager = program;
    try
    {
      Assert.NotNull(StationClient.Core.Properties.Resources.ball_green);
      Assert.NotNull(StationClient.Core.Properties.Resources.ApplicationIco);
    }
    finally
    {
      // Cleared in finally so later tests in the process do not run with the program's table.
      StationClient.Core.Properties.Resources.ResourceManager = null;
    }
  }

  /// <summary>Holds one station record, as the store holds the station's settings.</summary>
  private class StationStore : IDatasourceService
  {
    /// <summary>
    /// Only Get&lt;T&gt; answers. It returns Station when T is StationInfo or a base of it, and
    /// null otherwise through the as cast. Every other member throws, so a test fails if
    /// MainControl does more with the store than read the station.
    /// </summary>
    public StationInfo Station { get; set; }

    public T Get<T>() where T : DatasourceEnity => Station as T;
    public IList<T> GetAll<T>() where T : DatasourceEnity => throw new NotSupportedException();
    public IList<T> GetAll<T>(Predicate<T> match) where T : DatasourceEnity => throw new NotSupportedException();
    public T Get<T>(Predicate<T> match) where T : DatasourceEnity => throw new NotSupportedException();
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

/// <summary>The start as Program.Main makes it: Registrations, Program's own registrations, Configurator.AutofacInit.</summary>
[Collection(nameof(AutofacBuilder))]
public class ProgramStartTests
{
  /// <summary>
  /// Used for every private static member reached by reflection here: the OnInit field,
  /// Program.RegistryIoc, Configurator's exit handler and AuthorizationHelper's _datasource.
  /// </summary>
  private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Static;

  /// <summary>
  /// Reads the delegate field behind the OnInit event and returns its handlers, or an empty array
  /// when none is subscribed. Comparing the lists from before and after registration isolates the
  /// handlers this test adds.
  /// </summary>
  private static Delegate[] InitHandlers() =>
    ((Delegate)typeof(AutofacBuilder).GetField(nameof(AutofacBuilder.OnInit), Private).GetValue(null))?.GetInvocationList() ?? new Delegate[0];

  [Fact]
  public void TheProgramsContainerBuildsTheMainFormWhichOpensSettingsAndResolvesEachPage()
  {
    // A unique version gives a new store file, so the station has no code and the form opens
    // Settings. The same name is deleted in finally.
    var version = "test-" + Guid.NewGuid().ToString("N");
    // As Main sets it before the registrations.
    ConfigurationService.ConfigurationItem = new ConfigurationItem
    {
      EncryptionType = EncryptionType.ПоФайлу,
      UiType = UiTechnology.Ogepep,
      ExamType = Scheduler.Core.Enums.ExamType.Oge,
    };
    MonitoringRun.InitMapper();
    var before = InitHandlers();
    Registrations.RegistrModules();
    // RegistryIoc is private on Program, so it is invoked by reflection as a static method with no
    // arguments.
    typeof(MainForm).Assembly.GetType("StationClientOge.Program").GetMethod("RegistryIoc", Private).Invoke(null, null);
    // Registered last, so the default: a new store of its own rather than the user's.
    AutofacBuilder.OnInit += b => b.RegisterType<StationDatasourceService>().As<IStationDatasourceService>().As<IDatasourceService>()
      .WithParameter("version", version).SingleInstance();
    // Except keeps only the handlers added since before, including the store registration above.
    // The finally block unsubscribes exactly these handlers.
    var added = InitHandlers().Except(before).Cast<Action<ContainerBuilder>>().ToList();
    // Kept so the test can show that AutofacInit created a new main form.
    var earlier = MainForm.Instance;
    try
    {
      Configurator.AutofacInit();

      // Built with the container (AutoActivate), as Main runs it; a fresh store opens Settings.
      using var form = MainForm.Instance;
      Assert.NotNull(form);
      Assert.NotSame(earlier, form);
      form.Show();
      // The Settings view sits inside the main form, which shows the form opened Settings on
      // start.
      Assert.Same(form, AutofacBuilder.Get<SettingsPresenter>().ViewControl.FindForm());
      // A fresh store has no station, so the label shows station code zero as four digits.
      Assert.Equal("ППЭ: 0000", form.Controls.Find("_lblPpe", true).Single().Text);

      Assert.IsType<MainControl>(AutofacBuilder.Get<IMainControl>());
      Assert.NotNull(AutofacBuilder.Get<KeyLoaderPresenter>().ViewControl);
      Assert.NotNull(AutofacBuilder.Get<BlankUploadPresenter>().ViewControl);
      Assert.NotNull(AutofacBuilder.Get<ActsUploadPresenter>().ViewControl);
      Assert.NotNull(AutofacBuilder.Get<TransferFilesPresenter>().ViewControl);
      Assert.NotNull(AutofacBuilder.Get<DownloadEmPresenter>().ViewControl);
      Assert.NotNull(AutofacBuilder.Get<DownloadFullPackagesPresenter>().ViewControl);
      Assert.NotNull(AutofacBuilder.Get<PrintDBO2Presenter>().ViewControl);
      Assert.NotNull(AutofacBuilder.Get<ReserveModeRequestPresenter>().ViewControl);
      // Settings and the token's login share one login form service.
      Assert.Same(AutofacBuilder.Get<Evvetia.Crypto.UI.LogInFormService>(), AutofacBuilder.Get<Evvetia.Crypto.UI.LogInFormService>());

      // As the window closes: Configurator's exit handler (IApp.Exit, the store disposed).
      typeof(Configurator).GetMethod("Application_ApplicationExit", Private).Invoke(null, new object[] { null, EventArgs.Empty });
      Assert.True(AutofacBuilder.Get<IApp>().IsExit);
    }
    finally
    {
      // Unsubscribed so a later container build does not register this test's store again.
      added.ForEach(h => AutofacBuilder.OnInit -= h);
      // AuthorizationHelper keeps the first store it resolves for the process.
      typeof(AuthorizationHelper).GetField("_datasource", Private).SetValue(null, null);
      // The store's file sits under ApplicationData, in the station's folder, named by the version
      // given above.
      File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), new Enviroment().StationName, version));
    }
  }
}
