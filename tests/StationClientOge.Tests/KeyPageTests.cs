namespace StationClientOge.Tests;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autofac;
using ClientConnectors.Connectors;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Configurations;
using Evvetia.Common.Entitis;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.MVP.Interfaces;
using Evvetia.Common.MVP.Presenters;
using Evvetia.Common.MVP.Views;
using Evvetia.Common.Services;
using Evvetia.Common.WMI;
using Evvetia.Crypto.Infrastructure.Extensions;
using Evvetia.Crypto.Rsa.Entities;
using Evvetia.Crypto.Rsa.Module;
using Evvetia.Serializer.Serializer;
using Evvetia.Serializer.Serializer.SerializeFormatters;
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
/// The key page's jobs through KeyLoaderPresenter and PasswordPresenter with their real views, the
/// station's store and crypto service, and the windows they open answered as an operator would.
/// </summary>
[Collection(nameof(AutofacBuilder))]
public sealed class KeyPageTests : IDisposable
{
  private const int RegionCode = 77;
  private const int StationCode = 1234;
  private const string TokenPassword = "Пароль-ППЭ";

  /// <summary>The station's code for the hot line: region and station, encoded.</summary>
  private static readonly string Code = "771234".Encode("АБВГДЕ");

  private readonly string _folder = Path.Combine(Path.GetTempPath(), "keypage-test-" + Guid.NewGuid().ToString("N"));
  private readonly StationDatasourceService _store;
  private readonly App _app = new App();
  private readonly Action<ContainerBuilder> _registrations;
  private readonly Form _host;

  public KeyPageTests()
  {
    Directory.CreateDirectory(_folder);
    ConfigurationService.ConfigurationItem = new ConfigurationItem
    {
      EncryptionType = EncryptionType.ПоФайлу,
      UiType = UiTechnology.Ogepep,
      ExamType = Scheduler.Core.Enums.ExamType.Oge,
    };
    var issuer = FederalTokenIssuer.Open(Path.Combine(_folder, "ca"));
    var token = new CryptoSerializer(new SerializeFormatterOge(), null).Deserialize<OgeTokenContainer>(
      new MemoryStream(issuer.IssueToken(RegionCode, StationCode, TokenPassword)), new VersionDeserialiser<OgeTokenContainer>());

    _store = new StationDatasourceService("keypage-" + Guid.NewGuid().ToString("N"), new Enviroment(), new Logger.Logger.Logger());
    _store.SaveSingle(new StationInfo { RegionCode = RegionCode, StationCode = StationCode });
    _store.SaveSingle(new SettingsStation(false) { FederalAdress = "https://localhost:1", OgeToken = token, OgeTokenFileName = "station.tkn" });

    _registrations = Register;
    AutofacBuilder.OnInit += _registrations;
    AutofacBuilder.Init();
    _host = new Form { ClientSize = new System.Drawing.Size(943, 460) };
  }

  public void Dispose()
  {
    _app.Exit();
    _host.Dispose();
    AutofacBuilder.OnInit -= _registrations;
    var file = StationDatasourceService.DbFile;
    _store.Dispose();
    File.Delete(file);
    Directory.Delete(_folder, true);
  }

  /// <summary>What Registrations and Program register for the key page.</summary>
  private void Register(ContainerBuilder builder)
  {
    builder.RegisterInstance(_store).As<IDatasourceService>().As<IStationDatasourceService>();
    builder.RegisterInstance(_app).As<IApp>();
    builder.RegisterType<Logger.Logger.Logger>().As<ILogger>();
    builder.RegisterType<WMIEvents>().As<IWMIEvents>().SingleInstance();
    builder.RegisterType<FederalCheckConnnectionServiceConnector>();
    builder.RegisterType<KeyConnector>().SingleInstance();
    builder.RegisterType<CommonConnector>().SingleInstance();
    builder.RegisterType<LogUploadDataConnector>().SingleInstance();
    builder.RegisterType<InvoicePackagesConnector>().SingleInstance();
    builder.RegisterType<QualeRexManager>().As<IQualeRexManager>().SingleInstance();
    builder.RegisterType<ApplicationMessage>().As<IApplicationMessage>().SingleInstance();
    builder.RegisterType<SelectedExamHelper>().As<ISelectedExamHelper>().SingleInstance();
    builder.RegisterType<AuthorizationHelper>().As<IAuthorizationHelper>().SingleInstance();
    builder.RegisterType<KeyLoaderRequest>().As<IKeyLoaderRequest>();
    builder.RegisterInstance(new ScheduleManager(new RegionSourceOge(), new SubjectSourceOge())).As<IScheduleManager>();
    builder.RegisterType<ScheduleLoaderService>().As<IScheduleLoaderService>().SingleInstance();
    builder.RegisterModule(new RsaModules(true, x => x.Instance.LoadContainer(_store.Get<SettingsStation>()?.OgeToken)));
    builder.RegisterType<KeyLoaderView>().As<IKeyLoaderView>().SingleInstance();
    builder.RegisterType<UploadReserveKeyView>().As<IUploadReserveKeyView>().SingleInstance();
    builder.RegisterType<ReportView>().As<IReportView>().SingleInstance();
    builder.RegisterType<KeyLoaderPresenter>().SingleInstance();
    builder.RegisterType<ReportPresenter>().SingleInstance();
    builder.RegisterType<ErrorWindowView>().As<IErrorWindowView>();
    builder.RegisterType<ErrorWindowPresenter>();
    builder.RegisterType<PasswordPresenter>().As<IPasswordPresenter>();
    builder.RegisterType<PasswordView>().As<IPasswordView>().WithParameter("prefix", "KEY_PASS_OGE");
  }

  /// <summary>The page as MainForm shows it: in the window, then DisplayStep.</summary>
  private KeyLoaderPresenter OpenPage()
  {
    // Made here, on the window's thread, before the presenter's workers touch them.
    AutofacBuilder.Get<ReportPresenter>();
    AutofacBuilder.Get<IUploadReserveKeyView>();
    var presenter = AutofacBuilder.Get<KeyLoaderPresenter>();
    presenter.ViewControl.Dock = DockStyle.Fill;
    _host.Controls.Add(presenter.ViewControl);
    _host.Show();
    presenter.DisplayStep();
    Robot.WaitFor(() => Find<ComboBox>(presenter.ViewControl, "_cbContainers").Items.Count == 1);
    return presenter;
  }

  private static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

  [Fact]
  public void KeyFromPasswordsIsFormedFromThePasswordsAddedForTheExamDate()
  {
    var examDate = new DateTime(2025, 5, 27);
    AutofacBuilder.Get<ISelectedExamHelper>().SelectedExam = examDate;
    var file = Path.Combine(_folder, "password.dat");
    // As KeyLoaderPresenter opens it once the token's password is right.
    var presenter = AutofacBuilder.Get<IPasswordPresenter>();

    new Robot()
      .Window(PasswordTitle, w =>
      {
        Assert.Equal("Код станции: " + Code, Find<Label>(w, "_lblCode").Text);
        Assert.Equal("Регион 77, ППЭ 1234, экзамен 27.05.2025", Find<Label>(w, "_lblStation").Text);
        Add(w, "аб1п37");
        Add(w, "АБ1П37");
        Assert.True(Find<Label>(w, "_lblDuplicate").Visible);
        Add(w, "ВГ1О52");
        Assert.False(Find<Label>(w, "_lblDuplicate").Visible);
        Add(w, "ДЕ2П11");
        var list = Find<ListBox>(w, "_lbPasswords");
        Assert.Equal(new[] { "АБ1П37", "ВГ1О52", "ДЕ2П11" }, list.Items.Cast<KeyPassword>().Select(p => p.Pass));
        list.SelectedIndex = 2;
        Robot.Click(w, "_btnDelete");
        Assert.Single(list.Items.Cast<KeyPassword>(), p => p.Pass == "ВГ1О52");
        Robot.Click(w, "_btnSaveKey");
      })
      .SaveAs(file)
      .Message("Ключ успешно сохранен.")
      .Window(PasswordTitle, w => Robot.Click(w, "_btnClose"))
      .Run(() => FormViewer.ShowModal(null, presenter.ViewControl, PasswordTitle));

    Assert.Equal(new[] { "KEY_PASS_OGE", Code, "27.05.2025", "АБ1П37", "ВГ1О52" }, File.ReadAllLines(file));
    Assert.Equal(new[] { "АБ1П37", "ВГ1О52" }, _store.GetAll<KeyPassword>(p => p.ExamDate == examDate).Select(p => p.Pass));
  }

  [Fact]
  public void KeyFromPasswordsIsNotSavedWhenTheOperatorStopsOnASubjectWithoutBothPasswords()
  {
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

    Assert.Empty(Directory.GetFiles(_folder, "*.dat"));
  }

  private const string PasswordTitle = "Формирование ключа по паролю";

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
    private readonly Queue<(string What, Func<Form, bool> Match, Action<Form> Act)> _steps = new Queue<(string, Func<Form, bool>, Action<Form>)>();
    private Exception _failure;

    public Robot Window(string title, Action<Form> act) => Step("window " + title, f => f.Text == title, act);

    public Robot Message(string text) => Answer(text, "OK");

    public Robot Answer(string text, string button) => Step("message " + text,
      f => MessageText(f)?.Contains(text) == true,
      f => AllControls(f).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick());

    /// <summary>Mono's message box draws its text itself; it keeps it in a field.</summary>
    private static string MessageText(Form form) =>
      form.GetType().Name != "MessageBoxForm" ? null :
      string.Join("\n", form.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
        .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(form)));

    /// <summary>Mono's save dialog: the file name box, then Save.</summary>
    public Robot SaveAs(string file) => Step("save as " + file, f => f.Text == "Save As", f =>
    {
      AllControls(f).OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
      AllControls(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
    });

    public Robot Step(string what, Func<Form, bool> match, Action<Form> act)
    {
      _steps.Enqueue((what, match, act));
      return this;
    }

    /// <summary>Starts the job and fails if a step is left or one failed.</summary>
    public void Run(Action start, int seconds = 60)
    {
      var timer = new Timer { Interval = 100 };
      var deadline = DateTime.Now.AddSeconds(seconds);
      timer.Tick += (s, e) =>
      {
        if (_steps.Count == 0)
          return;
        var step = _steps.Peek();
        var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && step.Match(f));
        if (form == null)
        {
          if (DateTime.Now > deadline)
          {
            _failure ??= new TimeoutException("No " + step.What + "; open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " " + f.Text + " " + f.Visible + " " + (MessageText(f) ?? string.Join("|", AllControls(f).OfType<Label>().Where(l => l.Visible).Select(l => l.Text))))));
            Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close());
          }
          return;
        }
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
            form.Close();
          }
        }));
      };
      timer.Start();
      try
      {
        start();
        WaitFor(() => _steps.Count == 0 || _failure != null, seconds);
      }
      finally
      {
        timer.Stop();
        timer.Dispose();
      }
      if (_failure != null)
        throw new Exception("Window step failed", _failure);
      Assert.Empty(_steps.Select(s => s.What));
    }

    public static void WaitFor(Func<bool> done, int seconds = 30)
    {
      var deadline = DateTime.Now.AddSeconds(seconds);
      while (!done())
      {
        Assert.True(DateTime.Now < deadline, "timed out");
        Application.DoEvents();
        System.Threading.Thread.Sleep(20);
      }
    }

    public static void Type(Control root, string name, string text) => Find<TextBox>(root, name).Text = text;

    public static void Click(Control root, string name)
    {
      var button = Find<Button>(root, name);
      Assert.True(button.Enabled, name + " is disabled");
      button.PerformClick();
    }

    public static IEnumerable<Control> AllControls(Control root) =>
      root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
  }
}
