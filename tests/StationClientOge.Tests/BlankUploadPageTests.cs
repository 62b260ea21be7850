namespace StationClientOge.Tests;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Autofac;
using ClientConnectors.Connectors;
using ClientConnectors.DataContracts.Federal;
using Data.Transfer.Enities;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Entitis;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.MVP;
using Evvetia.Common.MVP.Interfaces;
using Evvetia.Common.MVP.Presenters;
using Evvetia.Common.MVP.Views;
using Evvetia.Common.Services;
using Evvetia.Crypto.Rsa;
using Evvetia.Serializer.Serializer;
using Evvetia.Serializer.Serializer.SerializeFormatters;
using Evvetia.Extension;
using PackageWriter;
using RegionService.Infrastructure.Enums;
using RegionService.Interfaces;
using Scheduler.Core;
using Scheduler.Oge;
using StandInServers;
using StationClient.Core.CheckConnectors;
using StationClient.Core.Core;
using StationClient.Core.Core.Cache;
using StationClient.Core.Core.Upload;
using StationClient.Core.DataInit;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.Dialogs;
using StationClient.Core.MVP.Interfaces.BlankUpload;
using StationClient.Core.MVP.Presenters.BlankUpload;
using StationClient.Core.MVP.Views.BlankUpload;
using StationClient.Core.Services;
using StationClient.Core.Utils;
using Xunit;

/// <summary>
/// The blank upload page as the program builds it (its presenter, real view and services) on a UI
/// thread of its own, against the stand-in servers on free loopback ports.
/// </summary>
public sealed class BlankUploadPageFixture : PageFixture, IDisposable
{
  private const int Region = 77, Station = 1234;
  private readonly Action<ContainerBuilder> _registrations;
  private readonly App _app = new App();

  public BlankUploadPageFixture()
  {
    Folder = Path.Combine(Path.GetTempPath(), "blank-upload-" + Guid.NewGuid().ToString("N"));
    Directory.CreateDirectory(Folder);
    StandIn = MonitoringRun.StartStandIn(Path.Combine(Folder, "standin"));

    // Program.cs's mapping; AutoMapper's static mapper is set once per process.
    MonitoringRun.InitMapper();
    Enviroment = new TestEnviroment("blank-upload-" + Guid.NewGuid().ToString("N"));
    Datasource = new StationDatasourceService("test", Enviroment, new Logger.Logger.Logger());
    Datasource.Save(new SettingsStation(false) { RegionAdress = StandIn.RegionUrl, FederalAdress = StandIn.FederalMainUrl });
    Datasource.Save(new StationInfo { RegionCode = Region, StationCode = Station, IsAuthorized = true });
    _registrations = Register;
    AutofacBuilder.OnInit += _registrations;
    AutofacBuilder.Init();
    // The page opens once the station knows РЦОИ's state, as it does in the program.
    var checker = AutofacBuilder.Get<IRegionCheckConnector>();
    checker.Start();
    for (var until = DateTime.Now.AddSeconds(30); checker.State != Evvetia.DataTransfer.ServerConnectionState.Ok && DateTime.Now < until;)
      Thread.Sleep(100);

    StartPage("Передача бланков", new System.Drawing.Size(1280, 760), () => (Presenter = AutofacBuilder.Get<BlankUploadPresenter>()).ViewControl, () =>
    {
      AutofacBuilder.Get<IApplicationMessage>().OnExamDatesChange(new[] { new DateTime(2025, 5, 20), new DateTime(2025, 5, 23), new DateTime(2025, 5, 27) });
      Presenter.DisplayStep();
    });
  }

  public string Folder { get; }

  public StandIn StandIn { get; }

  public Enviroment Enviroment { get; }

  public StationDatasourceService Datasource { get; }

  public BlankUploadPresenter Presenter { get; private set; }

  public Control View => Presenter.ViewControl;

  private void Register(ContainerBuilder builder)
  {
    builder.RegisterInstance(_app).As<IApp>();
    builder.RegisterInstance(Enviroment).As<Enviroment>();
    builder.RegisterInstance(Datasource).As<IStationDatasourceService>().As<IDatasourceService>();
    builder.RegisterType<Logger.Logger.Logger>().As<ILogger>();
    builder.RegisterType<TimeService>();
    builder.RegisterType<DataPackageSerialiser>().As<IDataPackageSerialiser>().SingleInstance();
    builder.RegisterType<RegionConnector>().As<BaseConnector<IRegionService>>().SingleInstance();
    builder.RegisterType<RegionCheckConnector>().As<IRegionCheckConnector>().SingleInstance();
    builder.RegisterType<RegionFileTransfer>().As<IRegionFileTransfer>();
    builder.RegisterType<StationFileService>().As<IStationFileService>();
    builder.RegisterType<FileUploaderQueue>().As<IFileUploaderQueue>().SingleInstance();
    builder.RegisterType<FileUploaderMonitor>().As<IFileUploaderMonitor>().SingleInstance();
    builder.RegisterType<ApplicationMessage>().As<IApplicationMessage>().SingleInstance();
    builder.RegisterType<AuthorizationHelper>().As<IAuthorizationHelper>().SingleInstance();
    builder.RegisterType<SelectedExamHelper>().As<ISelectedExamHelper>().SingleInstance();
    builder.RegisterType<AuditoriumExamsCache>().SingleInstance();
    builder.RegisterType<FederalCheckConnnectionServiceConnector>();
    builder.RegisterType<KeyConnector>().SingleInstance();
    builder.RegisterType<CommonConnector>().SingleInstance();
    builder.RegisterType<LogUploadDataConnector>().SingleInstance();
    builder.RegisterType<InvoicePackagesConnector>().SingleInstance();
    builder.RegisterType<QualeRexManager>().As<IQualeRexManager>().SingleInstance();
    builder.RegisterType<ExamSourceOge>().As<IExamSource>();
    builder.RegisterType<RegionSourceOge>().As<IRegionSource>();
    builder.RegisterType<SubjectSourceOge>().As<ISubjectSource>();
    builder.RegisterType<WaveSourceOge>().As<IWaveSource>();
    builder.RegisterType<ScheduleManager>().As<IScheduleManager>().SingleInstance();
    builder.RegisterType<ScheduleLoaderService>().As<IScheduleLoaderService>().SingleInstance();
    builder.RegisterModule(new Evvetia.Crypto.Rsa.Module.RsaModules(true));
    builder.RegisterType<SerializeFormatterOge>().As<ISerializeFormatter>().SingleInstance();
    builder.RegisterType<CryptoSerializer>().As<IBSerializer>().SingleInstance();
    builder.RegisterType<ErrorWindowView>().As<IErrorWindowView>();
    builder.RegisterType<ErrorWindowPresenter>();
    builder.RegisterType<BlankUploadView>().As<IBlankUploadView>().SingleInstance();
    builder.RegisterType<BlankUploadFileSelector>().As<IBlankUploadFileSelector>().SingleInstance();
    builder.RegisterType<AnswersUploadFileSelector>().As<IAnswersUploadFileSelector>().SingleInstance();
    builder.RegisterType<VoiceUploadFile>().As<IVoiceUploadFile>().SingleInstance();
    builder.RegisterType<BlankUploadPresenter>().SingleInstance();
  }

  /// <summary>The visible open window holding a control of type T, and that control.</summary>
  public (Form Form, T Control) OpenWith<T>() where T : Control
  {
    foreach (var form in Windows().Where(f => f != Host))
    {
      var control = All(form).OfType<T>().FirstOrDefault();
      if (control != null)
        return (form, control);
    }
    return (null, null);
  }

  /// <summary>Writes a package as a scan or KEGE station writes it.</summary>
  public string Package(string name, DateTime examDate, int subject = 1, string subjectName = "Русский язык", int sizeKb = 64,
    bool broken = false, int station = Station, TypeFile type = TypeFile.Blank, bool voice = false)
  {
    var file = Path.Combine(Folder, name);
    var payload = new byte[sizeKb * 1024];
    new Random(name.GetHashCode()).NextBytes(payload);
    using (var output = File.Create(file))
      PackageFile.Write(output, PackageFile.Header(type, Region, station, examDate.ToString("dd.MM.yyyy"), subject, subjectName, new[] { 1, 2 }, voice), payload, broken);
    return file;
  }

  public List<FileTransferInfo> Files(DateTime examDate) => Datasource.GetAll<FileTransferInfo>(f => f.ExamDate == examDate).ToList();

  public UploadedFile Uploaded(Guid key) => StandIn.Store.Read(s => s.Uploads.FirstOrDefault(u => u.Key == key));

  public string UploadPath(Guid key) => Path.Combine(Folder, "standin", "uploads", key.ToString());

  /// <summary>Picks the exam date in the page's date list, as the user does.</summary>
  public void SelectDate(DateTime date)
  {
    Ui(() => Find<ComboBox>(View, "cb_Dates").SelectedItem = date.ToString("dd.MM.yyyy"));
    WaitUntil(() => ((IBlankUploadView)View).SelectedDate == date && Find<Button>(View, "btnBlanks").Enabled, what: "выбор даты " + date.ToShortDateString());
  }

  /// <summary>Selects the grid rows of these files.</summary>
  public void SelectRows(params FileTransferInfo[] files)
  {
    Ui(() =>
    {
      var grid = Find<DataGridView>(View, "_dgvDetails");
      grid.ClearSelection();
      foreach (DataGridViewRow row in grid.Rows)
        row.Selected = files.Any(f => ((BlankUploadDetail.FileTransferInfoItem)row.DataBoundItem).Key == f.Key);
    });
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
      Directory.Delete(Folder, true);
      Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Enviroment.StationName), true);
    }
    catch (IOException)
    {
    }
  }

  /// <summary>The station's folders under a name of their own, so a run leaves the real ones alone.</summary>
  private class TestEnviroment : Enviroment
  {
    private readonly string _name;

    public TestEnviroment(string name) => _name = name;

    public override string StationName => _name;
  }
}

/// <summary>
/// The blank upload page's jobs (PLAN.md, job 3) through BlankUploadPresenter and its view; in the
/// AutofacBuilder collection, as the page resolves its services from the one container.
/// </summary>
[Collection(nameof(AutofacBuilder))]
public class BlankUploadPageTests : IClassFixture<BlankUploadPageFixture>
{
  private readonly BlankUploadPageFixture _page;

  public BlankUploadPageTests(BlankUploadPageFixture page)
  {
    _page = page;
    // A test that failed with a window open would leave it to the next one.
    _page.Ui(() => BlankUploadPageFixture.Windows().Where(f => f != _page.Host).ToList().ForEach(f => f.Close()));
  }

  /// <summary>
  /// «Бланки»: the selector checks the chosen files (a damaged package and one of another station
  /// are refused), the good ones are sent and arrive whole; refreshing shows РЦОИ saved them.
  /// </summary>
  [Fact]
  public void AddedPackagesAreSentToRcoiWhole()
  {
    var date = new DateTime(2025, 5, 20);
    _page.SelectDate(date);
    var first = _page.Package("math-1.bnk", date, 2, "Математика");
    var second = _page.Package("math-2.bnk", date, 2, "Математика", 300);
    var broken = _page.Package("math-broken.bnk", date, 2, "Математика", broken: true);
    var foreign = _page.Package("math-foreign.bnk", date, 2, "Математика", station: 4321);

    var files = AddPackages("btnBlanks", date, new[] { first, second, broken, foreign }, new[] { first, second }, selector =>
    {
      var items = BlankUploadPageFixture.Find<UICommon.ItemsContainer>(selector, "_icFiles").DataSource;
      Assert.Equal(new[] { "Пакет поврежден", "пакета не соответствуют экзамену" },
        items.Where(i => i.CheckResult == Evvetia.ValidationMessage.Enums.CheckRuleResult.Error).Select(i => i.Text.Contains("поврежден") ? "Пакет поврежден" : "пакета не соответствуют экзамену"));
      Assert.Equal(new[] { first, second }, ((IBlankUploadFileSelector)selector).FileNames);
    });

    _page.WaitUntil(() => files.All(f => f.TransferStatus == FileTransferStatus.Uploaded || f.TransferStatus == FileTransferStatus.SaveOk), what: "передача");
    foreach (var file in files)
    {
      Assert.Equal(File.ReadAllBytes(file.File), File.ReadAllBytes(_page.UploadPath(file.Key)));
      Assert.Equal(FileTransferStatus.SaveOk, _page.Uploaded(file.Key).State);
    }

    _page.Ui(() => BlankUploadPageFixture.Find<Button>(_page.View, "btRefresh").PerformClick());
    _page.WaitUntil(() => files.All(f => f.TransferStatus == FileTransferStatus.SaveOk), what: "обновление статусов");
    var shown = _page.Ui(() => BlankUploadPageFixture.Find<DataGridView>(_page.View, "_dgvDetails").Rows.Cast<DataGridViewRow>()
      .Select(r => (BlankUploadDetail.FileTransferInfoItem)r.DataBoundItem).Where(i => files.Any(f => f.Key == i.Key)).Select(i => i.TransferStatus).ToList());
    Assert.Equal(new[] { "Сохранен", "Сохранен" }, shown);
  }

  /// <summary>
  /// Pause stops the transfer between chunks, resume sends the rest from where РЦОИ stopped
  /// receiving, and delete removes the package from the station and from РЦОИ.
  /// </summary>
  [Fact]
  public void ATransferIsPausedResumedAndDeleted()
  {
    var date = new DateTime(2025, 5, 23);
    _page.SelectDate(date);
    var big = _page.Package("english-big.bnk", date, 9, "Английский язык", 16 * 1024);
    var file = AddPackages("btnBlanks", date, new[] { big }, new[] { big }).Single();

    _page.WaitUntil(() => file.LastBlockUploaded > 0, what: "начало передачи");
    _page.WaitUntil(() => Click(file, "bt_StopUpload"), what: "кнопка «Приостановить»");
    Assert.Equal(FileTransferStatus.Stopped, file.TransferStatus);
    Thread.Sleep(1500);
    var received = _page.Uploaded(file.Key).Received;
    Thread.Sleep(1500);
    Assert.Equal(received, _page.Uploaded(file.Key).Received);
    Assert.InRange(received, 1, file.Length - 1);

    _page.WaitUntil(() => Click(file, "bt_start"), what: "кнопка «Возобновить»");
    _page.WaitUntil(() => _page.Uploaded(file.Key).State == FileTransferStatus.SaveOk, 120, "окончание передачи");
    Assert.Equal(File.ReadAllBytes(big), File.ReadAllBytes(_page.UploadPath(file.Key)));

    _page.WaitUntil(() => file.TransferStatus != FileTransferStatus.Sending, what: "статус «Передан»");
    // Chosen again until offered: the buttons follow the selection, not later changes of its lock.
    _page.WaitUntil(() =>
    {
      _page.SelectRows(file);
      return BlankUploadPageFixture.Find<Button>(_page.View, "bt_delete").Enabled;
    }, what: "кнопка «Удалить»");
    _page.UiLater(() => BlankUploadPageFixture.Find<Button>(_page.View, "bt_delete").PerformClick());
    Assert.Contains("удалить выбранные бланки", _page.Answer("ОК"));
    _page.WaitUntil(() => _page.Uploaded(file.Key).SystemStatus.HasFlag(FileSystemStatus.DeleteClient), what: "удаление в РЦОИ");
    Assert.False(File.Exists(_page.UploadPath(file.Key)));
    Assert.True(file.SystemStatus.HasFlag(FileSystemStatus.Delete));
    _page.WaitUntil(() => !File.Exists(file.Path), what: "удаление файла на станции");
  }

  /// <summary>
  /// «Подтвердить»: the auditorium check (a difference needs a comment), the confirmation reaches
  /// the federal portal and РЦОИ records the station complete; «Отменить» withdraws it.
  /// </summary>
  [Fact]
  public void AllSentIsConfirmedAfterTheAuditoriumCheckAndCanBeWithdrawn()
  {
    var date = new DateTime(2025, 5, 20);
    _page.SelectDate(date);
    if (!_page.Files(date).Any())
    {
      var package = _page.Package("math-confirm.bnk", date, 2, "Математика");
      AddPackages("btnBlanks", date, new[] { package }, new[] { package });
    }
    var stationId = _page.Datasource.Get<StationInfo>().StationId;
    _page.WaitUntil(() => BlankUploadPageFixture.Find<Button>(_page.View, "_btnConfirm").Enabled, what: "кнопка «Подтвердить»");

    _page.UiLater(() => BlankUploadPageFixture.Find<Button>(_page.View, "_btnConfirm").PerformClick());
    var check = _page.WaitFor(() => BlankUploadPageFixture.Windows().OfType<ValidateAuditoriesFrom>().FirstOrDefault(), what: "проверка аудиторий");
    var items = _page.Ui(() => check.AuditoryCheckItems.ToList());
    Assert.Equal(new[] { (2, 1, true), (2, 2, true) }, items.Select(i => (i.SubjectCode, i.Code, i.Assigned)));
    _page.Ui(() => BlankUploadPageFixture.Find<Button>(check, "_btnOk").PerformClick());
    Assert.True(_page.Ui(() => check.Visible && BlankUploadPageFixture.Find<Label>(check, "_lblError").Visible));
    _page.Ui(() =>
    {
      items[0].BlanksHasBeenSent = true;
      items[1].Comment = "Аудитория не использовалась";
      BlankUploadPageFixture.Find<Button>(check, "_btnOk").PerformClick();
    });

    _page.WaitUntil(() => _page.StandIn.Store.Read(s => s.StationCompletes.Any(c => c.StationId == stationId && c.ExamDate == date)), what: "статус в РЦОИ");
    _page.WaitUntil(() => BlankUploadPageFixture.Find<Label>(_page.View, "_lblConfirmDate").Text != "", what: "дата подтверждения");
    var confirmation = _page.WaitFor(() => _page.StandIn.Store.Read(s => s.UploadConfirmations.LastOrDefault(c => c.ExamDate == date)), what: "подтверждение на портале");
    Assert.Equal((77, 1234), (confirmation.Region, confirmation.Ppe));
    Assert.Equal(new[] { (1, true, true, (string)null), (2, true, false, "Аудитория не использовалась") },
      confirmation.LogUploadAuditoryCompletenesses.Select(a => (a.AuditoryCode, a.HasBeenAssigned, a.HasBeenSent, a.Comment)));

    _page.Ui(() => BlankUploadPageFixture.Find<Button>(_page.View, "_btnCancel").PerformClick());
    Assert.False(_page.StandIn.Store.Read(s => s.StationCompletes.Any(c => c.StationId == stationId && c.ExamDate == date)));
    // A state read by the file monitor before the withdrawal may still show for a moment.
    _page.WaitUntil(() => BlankUploadPageFixture.Find<Label>(_page.View, "_lblConfirmDate").Text == "", what: "дата подтверждения снята");
  }

  /// <summary>
  /// «Аудиоответы» (a region with the voice station): KEGE answers (.kbnk) go the same way as blanks.
  /// </summary>
  [Fact]
  public void AnswerPackagesAreSentLikeBlanks()
  {
    var date = new DateTime(2025, 5, 27);
    _page.SelectDate(date);
    _page.Ui(() => ((IBlankUploadView)_page.View).AudioAnswersVisible = true);
    var answers = _page.Package("russian.kbnk", date, type: TypeFile.Kege);

    var file = AddPackages("btnAnswers", date, new[] { answers }, new[] { answers }).Single();
    Assert.Equal(TypeFile.Kege, file.TypeFile);
    _page.WaitUntil(() => _page.Uploaded(file.Key)?.State == FileTransferStatus.SaveOk, what: "передача ответов");
    Assert.Equal(File.ReadAllBytes(answers), File.ReadAllBytes(_page.UploadPath(file.Key)));
  }

  /// <summary>
  /// «Аудиозаписи» (the button the EGE variant shows): the selector keeps the recordings' packages
  /// itself and the page sends them.
  /// </summary>
  [Fact]
  public void VoicePackagesArePreparedBySelectorAndSent()
  {
    var date = new DateTime(2025, 5, 27);
    _page.SelectDate(date);
    _page.Ui(() => BlankUploadPageFixture.Find<Button>(_page.View, "bt_Voice").Visible = true);
    var voice = _page.Package("russian-voice.bnk", date, voice: true);

    var file = AddPackages("bt_Voice", date, new[] { voice }, new[] { voice }).Single();
    Assert.Equal(new[] { 1, 2 }, file.Auditory.Select(a => a.AuditoryCode));
    _page.WaitUntil(() => _page.Uploaded(file.Key)?.State == FileTransferStatus.SaveOk, what: "передача аудиозаписей");
    Assert.Equal(File.ReadAllBytes(voice), File.ReadAllBytes(_page.UploadPath(file.Key)));
  }

  /// <summary>
  /// A package taken away between the check and «Передать» (the drive pulled out): the error window
  /// says so and nothing is added.
  /// </summary>
  [Fact]
  public void APackageGoneBeforeSendingIsReportedInTheErrorWindow()
  {
    var date = new DateTime(2025, 5, 20);
    _page.SelectDate(date);
    var before = _page.Files(date).Count;
    var gone = _page.Package("math-gone.bnk", date, 2, "Математика");

    AddPackages("btnBlanks", date, new[] { gone }, new string[0], selector => File.Delete(gone), answerError: true);

    Assert.Equal(before, _page.Files(date).Count);
  }

  /// <summary>
  /// Leaving the page before all sent is confirmed asks first; «Остаться» keeps the page.
  /// </summary>
  [Fact]
  public void LeavingWithoutConfirmationAsksFirst()
  {
    var date = new DateTime(2025, 5, 20);
    _page.SelectDate(date);
    if (!_page.Files(date).Any())
    {
      var package = _page.Package("math-leave.bnk", date, 2, "Математика");
      AddPackages("btnBlanks", date, new[] { package }, new[] { package });
    }
    var back = 0;
    _page.Ui(() => ((IBlankUploadView)_page.View).OnBackClick += () => back++);
    _page.WaitUntil(() => BlankUploadPageFixture.Find<Button>(_page.View, "_btnConfirm").Enabled, what: "записи к отправке");

    _page.UiLater(() => BlankUploadPageFixture.Find<Button>(_page.View, "_btnBack").PerformClick());
    var ask = _page.WaitFor(() => BlankUploadPageFixture.Windows().OfType<ConfirmNotificationDlg>().FirstOrDefault(), what: "напоминание");
    _page.Ui(() => BlankUploadPageFixture.Find<Button>(ask, "_btnStay").PerformClick());
    _page.WaitUntil(() => !ask.Visible, what: "закрытие напоминания");

    Assert.Equal(0, back);
    Assert.Equal(date, _page.Ui(() => ((IBlankUploadView)_page.View).SelectedDate));
  }

  /// <summary>
  /// A date the page chooses itself (today's or the next exam, as the presenter does) is shown in
  /// the date list and becomes the page's exam, as when the user picks it.
  /// </summary>
  [Fact]
  public void ADateChosenByThePageIsShownAndSelected()
  {
    _page.SelectDate(new DateTime(2025, 5, 20));
    var date = new DateTime(2025, 5, 23);

    _page.Ui(() => ((IBlankUploadView)_page.View).SelectedDate = date);

    Assert.Equal("23.05.2025", _page.Ui(() => BlankUploadPageFixture.Find<ComboBox>(_page.View, "cb_Dates").SelectedItem));
    Assert.Equal(date, AutofacBuilder.Get<ISelectedExamHelper>().SelectedExam);
  }

  /// <summary>
  /// РЦОИ refusing the list of files it wants sent gives an empty list, not null.
  /// </summary>
  [Fact]
  public void ItemsToSendAreEmptyWhenRcoiRefuses()
  {
    var connector = AutofacBuilder.Get<BaseConnector<IRegionService>>();
    var proxy = connector.Connector(false);
    try
    {
      Assert.Empty(AutofacBuilder.Get<IRegionFileTransfer>().GetItemsToSend(proxy.Connector));
    }
    finally
    {
      connector.Close(proxy);
    }
  }

  /// <summary>
  /// The completeness check (a region that validates packages): an auditorium the seating assigns
  /// and no package holds needs a note, and the responsible person must be named.
  /// </summary>
  [Fact]
  public void TheCompletenessCheckAsksForTheMissingAuditoriums()
  {
    var date = new DateTime(2025, 5, 20);
    var package = new FileTransferInfo("hash") { SubjectCode = 2, Auditory = new List<FileTransferInfoAuditory> { new FileTransferInfoAuditory { AuditoryCode = 1 } } };
    var seating = new[] { 1, 2, 3 }.Select(code => new AuditoriumExam { SubjectCode = 2, SubjectName = "Математика", AuditoriumCode = code, ExamDate = date }).ToList();

    _page.Ui(() =>
    {
      using var form = new ValidatePackageForm(new[] { package }, seating, date, 1234);
      form.Show();
      Assert.Equal(new[] { ("Математика", "0002, 0003") }, form.Exams.Select(e => (e.Subject, e.ExcludedAuditories)));

      BlankUploadPageFixture.Find<Button>(form, "_btnOk").PerformClick();
      Assert.True(form.Visible && BlankUploadPageFixture.Find<Label>(form, "_lblError").Visible);

      form.Exams.Single().Note = "Аудитории не использовались";
      BlankUploadPageFixture.Find<TextBox>(form, "_tbResponsible").Text = "Иванов И. И.";
      BlankUploadPageFixture.Find<Button>(form, "_btnOk").PerformClick();
      Assert.Equal(DialogResult.OK, form.DialogResult);
      Assert.Equal("Иванов И. И.", form.Responsible);
    });
  }

  /// <summary>
  /// Selects the file's row and clicks the button if that enables it (the grid is rebound as the
  /// transfer goes on); false when it stays disabled.
  /// </summary>
  private bool Click(FileTransferInfo file, string button)
  {
    _page.SelectRows(file);
    var target = BlankUploadPageFixture.Find<Button>(_page.View, button);
    if (!target.Enabled)
      return false;
    target.PerformClick();
    return true;
  }

  /// <summary>
  /// Clicks the page's button, chooses the files in the selector, lets check look at the selector,
  /// presses «Передать» and returns the records the page made of the packages named in added.
  /// </summary>
  private List<FileTransferInfo> AddPackages(string button, DateTime date, string[] files, string[] added, Action<Control> check = null, bool answerError = false)
  {
    _page.UiLater(() => BlankUploadPageFixture.Find<Button>(_page.View, button).PerformClick());
    var (host, selector) = _page.WaitFor(() => _page.OpenWith<BlankUploadFileSelector>() is var s && s.Form != null ? Tuple.Create(s.Form, s.Control) : null, what: "окно выбора пакетов");
    _page.UiLater(() => BlankUploadPageFixture.Find<Button>(selector, "_btnAddFiles").PerformClick());
    _page.ChooseFiles(files);
    _page.WaitUntil(() => BlankUploadPageFixture.Find<UICommon.ItemsContainer>(selector, "_icFiles").DataSource.Count == files.Length, what: "проверка пакетов");
    if (check != null)
      _page.Ui(() => check(selector));
    _page.Ui(() => BlankUploadPageFixture.Find<Button>(selector, "_btnUpload").PerformClick());
    _page.WaitUntil(() => !host.Visible, what: "закрытие окна выбора");
    if (answerError)
    {
      var error = _page.WaitFor(() => _page.OpenWith<ErrorWindowView>().Form, what: "окно ошибки");
      _page.Ui(() =>
      {
        Assert.Contains("ошибка общего вида", BlankUploadPageFixture.Find<Label>(error, "_lblMessage").Text);
        BlankUploadPageFixture.Find<Button>(error, "_btnClose").PerformClick();
      });
    }
    var result = _page.WaitFor(() => _page.Files(date).Where(f => added.Contains(f.File)).ToList() is var a && a.Count == added.Length ? a : null, what: "чтение пакетов");
    _page.WaitUntil(() => !BlankUploadPageFixture.Windows().Any(f => f != _page.Host), what: "закрытие окон");
    return result;
  }
}
