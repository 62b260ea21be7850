/*
 * Runs the settings page in a separate Autofac container for each Page, against a fresh StandIn in
 * a temp folder and a store named after a random station; tests share only the token issued once.
 * Tests fill the page through Page's Set, Choose and Click, and wait with Pump or Check while the
 * page's background calls finish. An Operator answers modal windows from a timer that acts inside
 * each modal loop. Results come from the view's properties and labels and from the store resolved
 * from the container. Dispose tears down the page, then the StandIn, then the temp folder and the
 * store's folder under ApplicationData.
 */
namespace StationClientOge.Tests;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Autofac;
using ClientConnectors.Connectors;
using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Configurations;
using Evvetia.Common.Entitis;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Services;
using Evvetia.Crypto.Rsa.Entities;
using Evvetia.Crypto.Rsa.Module;
using Evvetia.DataTransfer;
using Evvetia.Extension;
using Evvetia.Serializer.Serializer;
using Evvetia.Serializer.Serializer.SerializeFormatters;
using FP.UrlManagement;
using RegionService.Interfaces;
using Scheduler.Core;
using Scheduler.Core.Enums;
using Scheduler.Oge;
using StandInServers;
using StationClient.Core.CheckConnectors;
using StationClient.Core.Connectors;
using StationClient.Core.Core;
using StationClient.Core.Core.Cache;
using StationClient.Core.DataInit;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Interfaces.Settings;
using StationClient.Core.MVP.Presenters.Settings;
using StationClient.Core.MVP.Views.Settings;
using StationClient.Core.Utils;
using TokenIssuer;
using Xunit;
using Timer = System.Windows.Forms.Timer;

/// <summary>
/// The settings page as the program builds it (SettingsPresenter with SettingsOgeView and the real
/// connectors, store and token dialogs) against the stand-in servers; the operator's clicks and
/// dialog answers are made on the page's own thread.
/// </summary>
[Collection(nameof(AutofacBuilder))]
public sealed class SettingsPageTests : IDisposable
{
  private const string Password = "Пароль-1";

  /// <summary>
  /// _folder holds the StandIn's files and the tokens and certificates tests write. _station names
  /// the store, so each test starts empty, and a rebuilt Page with the same name finds the saved
  /// data.
  /// </summary>
  private readonly string _folder = Path.Combine(Path.GetTempPath(), "settings-test-" + Guid.NewGuid().ToString("N"));
  private readonly string _station = "settings-test-" + Guid.NewGuid().ToString("N");
  private readonly StandIn _standIn;
  private Page _page;

  public SettingsPageTests()
  {
    // ConfigurationItem is static; each test sets it before the page is built, so an earlier
    // test's value cannot carry over.
    ConfigurationService.ConfigurationItem = new ConfigurationItem
    {
      EncryptionType = EncryptionType.ПоФайлу,
      UiType = UiTechnology.Ogepep,
      ExamType = ExamType.Oge
    };
    // Mono's file dialog opens in the last folder it used, or the desktop once that folder is gone
    // (an earlier test's); without a desktop folder its Open button refuses every path.
    Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
    _standIn = MonitoringRun.StartStandIn(Path.Combine(_folder, "standin"));
    _page = new Page(_station);
  }

  public void Dispose()
  {
    _page.Dispose();
    _standIn.Dispose();
    Directory.Delete(_folder, true);
    // A recursive delete throws if the folder is missing, so a folder named after _station must
    // exist under ApplicationData by then.
    Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _station), true);
  }

  [Fact]
  public void SavedSettingsAreShownAgainAfterARestart()
  {
    FillStation(_page);
    // The reserve address is given with a service name, and the regional one without a scheme but
    // with a trailing slash, so the reload can show both were normalised.
    _page.Set("tbReserveFederalAddress", $"{_standIn.FederalReserveUrl}/KeyService.svc");
    _page.Set("tbRegionAdress", _standIn.RegionUrl.Replace("http://", "") + "/");
    _page.View.Find<NumericUpDown>("nudAttemptCount").Value = 4;
    _page.Choose("cbMainChannel", 0);
    _page.Choose("cbReserveChannel", 1);
    _page.View.Find<CheckBox>("chkUseProxy").Checked = true;
    _page.Set("tbProxyLogin", "proxy-user");
    // Save is the only write. The page is then disposed and rebuilt with the same station name, so
    // every value below comes from the store.
    _page.Click("btnSave");

    _page.Dispose();
    _page = new Page(_station);

    var view = _page.View;
    Assert.Equal(77, view.SelectedRegion);
    Assert.Equal(new int?[] { 1234, 2 }, new[] { view.StationCode, view.Position });
    Assert.True(view.IsReserve);
    Assert.Equal(Waves.User, view.SelectedWave);
    // Stages are shown by their descriptions, an aliased one (Main, FirstWave) too.
    Assert.Contains("Апробации", view.Find<ComboBox>("cbWave").Items.OfType<EnumDescription>().Select(w => w.Description));
    Assert.Equal(_standIn.FederalMainUrl, view.FederalAdress);
    // Addresses are kept normalised: scheme added, one trailing slash and a service name dropped.
    Assert.Equal(_standIn.FederalReserveUrl, view.ReserveFederalAddress);
    Assert.Equal(_standIn.RegionUrl, view.RegionAdress);
    Assert.Equal(4, view.AttemptCount);
    // Indexes 0 and 1 must give the first two channel descriptions in order; the comparison also
    // requires ChannelTypes to have exactly two values.
    Assert.Equal(typeof(ChannelTypes).ToEnumList().Select(c => c.Description), new[] { view.MainChanellType, view.ReserveChanellType });
    Assert.Equal(new object[] { true, "proxy-user" }, new object[] { view.UseProxy, view.ProxyLogin });
    Assert.True(view.Find<Button>("btnBack").Enabled);
    var stationInfo = _page.Get<IDatasourceService>().Get<StationInfo>();
    Assert.Equal(new object[] { 77, 1234, 2, true }, new object[] { stationInfo.RegionCode, stationInfo.StationCode, stationInfo.Position, stationInfo.IsReserve });
  }

  [Fact]
  public void EachAddressIsCheckedUpAndDown()
  {
    FillStation(_page);
    _page.Set("tbFederalAdress", _standIn.FederalMainUrl);
    _page.Set("tbReserveFederalAddress", "");
    _page.Set("tbRegionAdress", _standIn.RegionUrl);

    // The main portal answers and gives the full-package address and its reserve settings; the
    // reserve portal is switched off while the main one is up.
    Assert.Equal("Подключение установлено", _page.Check("btnCheckFederal", "lblFederalState"));
    Assert.Equal(_standIn.FullPackagesUrl, _page.View.FullPackageUrl);
    // The reserve address arrives with the main portal's answer, after the state label changes, so
    // the page is pumped until it is filled; the attempt count 3 comes with it.
    _page.Pump(() => _page.View.ReserveFederalAddress.Length > 0);
    Assert.Equal(new object[] { _standIn.FederalReserveUrl, 3 }, new object[] { _page.View.ReserveFederalAddress, _page.View.AttemptCount });
    Assert.Equal("Нет подключения", _page.Check("btnCheckReserveFederal", "lblReserveFederalState"));
    Assert.Equal("Подключение установлено", _page.Check("btnCheckFullPackage", "lblFullPackageState"));
    Assert.Equal("Подключение установлено", _page.Check("btnCheckRegion", "lblRegionState"));
    Assert.Equal(ServerConnectionState.Connected.GetDescription(), _page.Text("lblRegionError"));

    // Writing MainDownPath takes the main portal down. WaitFor polls up to 100 × 100 ms without
    // running messages.
    File.WriteAllText(_standIn.MainDownPath, "");
    WaitFor(() => _standIn.MainIsDown);
    Assert.Equal("Нет подключения", _page.Check("btnCheckFederal", "lblFederalState"));
    Assert.Equal("Невозможно подключиться по указанному адресу", _page.Text("lblFederalError"));
    // With the main portal down, the reserve one answers.
    Assert.Equal("Подключение установлено", _page.Check("btnCheckReserveFederal", "lblReserveFederalState"));

    // Disposing the StandIn stops all its servers, so the full-package and regional checks fail;
    // an empty regional address fails as well.
    _standIn.Dispose();
    Assert.Equal("Нет подключения", _page.Check("btnCheckFullPackage", "lblFullPackageState"));
    Assert.Equal("Нет подключения", _page.Check("btnCheckRegion", "lblRegionState"));
    _page.Set("tbRegionAdress", "");
    Assert.Equal("Нет подключения", _page.Check("btnCheckRegion", "lblRegionState"));
  }

  [Fact]
  public void RegionalSettingsGiveTheRegionalAddressOfTheSelectedRegion()
  {
    FillStation(_page);
    _page.Set("tbRegionAdress", "");
    _page.Click("btnGetSettings");
    // Getting settings asks for the selected region's regional address; the receive date is set
    // once it arrives, and Save writes that date to the store.
    _page.Pump(() => _page.View.RegionAdressReceiveDate != null);
    Assert.Equal(_standIn.RegionUrl, _page.View.RegionAdress);
    Assert.StartsWith("Получены " + DateTime.Now.ToString("dd.MM.yyyy"), _page.Text("lblRegionAdressReceiveDate"));
    _page.Click("btnSave");
    Assert.NotNull(_page.Get<IDatasourceService>().Get<SettingsStation>().RegionAdressReceiveDate);

    // The portal knows no regional centre for another region.
    _page.View.SelectedRegion = 50;
    _page.Click("btnGetSettings");
    _page.Pump(() => _page.Text("lblRegionError").Length > 0);
    Assert.Equal("Адрес РЦОИ на федеральный портал не передан", _page.Text("lblRegionError"));
    Assert.Null(_page.View.RegionAdressReceiveDate);
    Assert.Equal(_standIn.RegionUrl, _page.View.RegionAdress);
  }

  [Fact]
  public void CertificatesOfTheRegionAreSavedToAFileOnceTheStationIsAuthorized()
  {
    FillStation(_page);
    _page.Click("btnSave");
    var certificates = _page.View.Find<Button>("btnGetCertificate");
    Assert.False(certificates.Enabled);

    // Authorization is the keys page's; the button waits for it and for the portal's answer.
    _page.Get<IAuthorizationHelper>().IsAuthorized = true;
    _page.Get<IQualeRexManager>().Start();
    _page.Pump(() => certificates.Enabled);

    // The save dialog is answered with a path inside _folder. The file must equal the StandIn CA's
    // certificate byte for byte, and the receive date must be shown and stored alike.
    var file = Path.Combine(_folder, "certificates.cer");
    using (new Operator(ChooseFile(file)))
    {
      _page.Click("btnGetCertificate");
    }
    var ca = File.ReadAllBytes(Path.Combine(_folder, "standin", "ca", "ca.cer"));
    Assert.Equal(ca, File.ReadAllBytes(file));
    Assert.NotNull(_page.View.CertificatesReceiveDate);
    Assert.Equal(_page.View.CertificatesReceiveDate, _page.Get<IDatasourceService>().Get<SettingsStation>().CertificatesReceiveDate);

    // A station the portal does not know gets its message and no file.
    var stationInfo = _page.Get<IDatasourceService>().Get<StationInfo>();
    // Saving a station code the portal does not know makes the next request fail; its message box
    // is accepted, and both the shown and the stored dates are cleared.
    stationInfo.StationCode = 4321;
    _page.Get<IDatasourceService>().Save(stationInfo);
    using (var answers = new Operator(Accept))
    {
      _page.Click("btnGetCertificate");
      Assert.Equal(new[] { "ППЭ 4321 региона 77 не зарегистрирован на федеральном портале" }, answers.Messages);
    }
    Assert.Null(_page.View.CertificatesReceiveDate);
    Assert.Null(_page.Get<IDatasourceService>().Get<SettingsStation>().CertificatesReceiveDate);
  }

  [Fact]
  public void TokenIsLoadedWithItsPasswordOnlyAndDeleted()
  {
    var token = Path.Combine(_folder, "ppe-1234.tkn");
    // The token is written to a file so it can be chosen through the open dialog.
    File.WriteAllBytes(token, Token.Value);

    // A wrong password is refused and asked again; cancelling then leaves no token.
    using (var answers = new Operator(ChooseFile(token), Type("wrong"), Accept, Cancel))
    {
      // The answers run in order: choose the file, type the wrong password, accept the error box,
      // cancel the repeated dialog. Only the message box adds a text, so Messages holds one entry.
      _page.Click("btnLoadToken");
      Assert.Equal(new[] { "Пароль к токену указан неверно" }, answers.Messages);
    }
    Assert.Equal("Не загружен", _page.Text("lblTokenState"));
    Assert.Null(_page.Get<IDatasourceService>().Get<SettingsStation>()?.OgeToken);

    using (new Operator(ChooseFile(token), Type(Password)))
    {
      // With the right password, the file name and the loaded state are shown and the token is
      // saved.
      _page.Click("btnLoadToken");
    }
    Assert.Equal(new[] { "ppe-1234.tkn", "Загружен" }, new[] { _page.Text("lblTokenFile"), _page.Text("lblTokenState") });
    // The token's station fills the form and is saved with it.
    Assert.Equal(new int?[] { 77, 1234 }, new int?[] { _page.View.SelectedRegion, _page.View.StationCode });
    var settings = _page.Get<IDatasourceService>().Get<SettingsStation>();
    Assert.Equal(1234, Assert.IsType<OgeTokenContainer>(settings.OgeToken).StationCode);
    // Loading the token also saves the stage as FirstWave.
    Assert.Equal(Waves.FirstWave, settings.Wave);
    Assert.Equal(1234, _page.Get<IDatasourceService>().Get<StationInfo>().StationCode);

    // Authorization is set first to show that deleting the token clears it too.
    _page.Get<IAuthorizationHelper>().IsAuthorized = true;
    _page.Click("btnDeleteToken");
    Assert.Equal(new[] { "", "Не загружен" }, new[] { _page.Text("lblTokenFile"), _page.Text("lblTokenState") });
    Assert.Null(_page.Get<IDatasourceService>().Get<SettingsStation>().OgeToken);
    Assert.False(_page.Get<IAuthorizationHelper>().IsAuthorized);
  }

  [Fact]
  public void AFileThatIsNoTokenIsReportedAndAnotherStationAsksBeforeTheTokenIsDropped()
  {
    var damaged = Path.Combine(_folder, "damaged.tkn");
    // Half of the token's bytes make a file that cannot be read; the file label reports it and the
    // token stays not loaded.
    File.WriteAllBytes(damaged, Token.Value.Take(Token.Value.Length / 2).ToArray());
    using (new Operator(ChooseFile(damaged)))
    {
      _page.Click("btnLoadToken");
    }
    Assert.Equal(new[] { "Выбранный файл повреждён или не является токеном ОГЭ", "Не загружен" }, new[] { _page.Text("lblTokenFile"), _page.Text("lblTokenState") });

    var token = Path.Combine(_folder, "ppe-1234.tkn");
    File.WriteAllBytes(token, Token.Value);
    using (new Operator(ChooseFile(token), Type(Password)))
    {
      _page.Click("btnLoadToken");
    }
    // A station code other than the token's makes Save ask first. Cancel keeps the stored 1234;
    // Accept saves 1235 and drops the token.
    _page.Set("tbStationCode", "1235");
    using (var answers = new Operator(Cancel))
    {
      _page.Click("btnSave");
      Assert.Single(answers.Messages);
    }
    Assert.Equal(1234, _page.Get<IDatasourceService>().Get<StationInfo>().StationCode);
    using (new Operator(Accept))
    {
      _page.Click("btnSave");
    }
    Assert.Equal(1235, _page.Get<IDatasourceService>().Get<StationInfo>().StationCode);
    Assert.Null(_page.Get<IDatasourceService>().Get<SettingsStation>().OgeToken);
    Assert.Equal("Не загружен", _page.Text("lblTokenState"));
  }

  /// <summary>Region 77 and station 1234 of the stand-in, stage "Другой" at its main address.</summary>
  private void FillStation(Page page)
  {
    page.View.SelectedRegion = 77;
    page.Set("tbStationCode", "1234");
    page.Set("tbPosition", "2");
    page.View.Find<CheckBox>("chkIsReserve").Checked = true;
    // The stage is chosen by finding Waves.User's position among the combo's items, not by a fixed
    // index.
    page.Choose("cbWave", page.View.Find<ComboBox>("cbWave").Items.OfType<EnumDescription>().ToList().FindIndex(w => w.Value == (int)Waves.User));
    // The scheme is dropped and a slash added, so saving has to normalise the address.
    page.Set("tbFederalAdress", _standIn.FederalMainUrl.Replace("https://", "") + "/");
  }

  // One token for all tests: RSA key generation is slow under Mono.
  private static readonly Lazy<byte[]> Token = new Lazy<byte[]>(() =>
    FederalTokenIssuer.Open(Path.Combine(Path.GetTempPath(), "settings-test-ca")).IssueToken(77, 1234, Password));

  /// <summary>
  /// Accept and Cancel press the form's own AcceptButton or CancelButton.
  /// </summary>
  private static void Accept(Form form) => ((Button)form.AcceptButton).PerformClick();

  private static void Cancel(Form form) => ((Button)form.CancelButton).PerformClick();

  /// <summary>The password dialog: types the password and presses OK.</summary>
  private static Action<Form> Type(string password) => form =>
  {
    // The password dialog must hold exactly one text box.
    PageFixture.All(form).OfType<TextBox>().Single().Text = password;
    Accept(form);
  };

  /// <summary>Mono's open and save dialogs: the file name box is the editable combo box.</summary>
  private static Action<Form> ChooseFile(string path) => form =>
  {
    // The exact ComboBox type excludes derived combo boxes, and the editable style excludes
    // drop-down lists, which leaves the file name box.
    PageFixture.All(form).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
    Accept(form);
  };

  private static void WaitFor(Func<bool> condition)
  {
    // Sleeps 100 ms between checks, at most 100 times, without running messages, so it suits only
    // conditions that do not need the page's message loop.
    for (var i = 0; i < 100 && !condition(); i++)
    {
      Thread.Sleep(100);
    }
    Assert.True(condition());
  }

  /// <summary>
  /// Answers the modal windows as they open, in order, and keeps the texts of the message boxes.
  /// </summary>
  private sealed class Operator : IDisposable
  {
    private readonly Queue<Action<Form>> _answers;
    private readonly HashSet<Form> _answered = new HashSet<Form>();
    /// <summary>
    /// A WinForms timer ticks on the thread that runs the modal loop, so Answer runs while a dialog
    /// opened by Click is showing.
    /// </summary>
    private readonly Timer _timer = new Timer { Interval = 50 };

    public Operator(params Action<Form>[] answers)
    {
      _answers = new Queue<Action<Form>>(answers);
      _timer.Tick += (s, e) => Answer();
      _timer.Start();
    }

    public List<string> Messages { get; } = new List<string>();

    public void Dispose()
    {
      _timer.Dispose();
      // Every scripted answer must have been used by the end of the block.
      Assert.Empty(_answers);
    }

    private void Answer()
    {
      // Takes the first shown modal form not answered yet; the set stops a closing form from being
      // answered twice.
      var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && !_answered.Contains(f));
      if (form == null)
      {
        return;
      }
      _answered.Add(form);
      // Message boxes are recognised by the private msgbox_text field; other dialogs add nothing
      // to Messages.
      var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
      if (text != null)
      {
        Messages.Add((string)text.GetValue(form));
      }
      // An unexpected window is closed, as an operator would cancel it.
      (_answers.Count > 0 ? _answers.Dequeue() : Cancel)(form);
    }
  }

  /// <summary>The program's pieces the page uses, in a container of their own, and the page on a form.</summary>
  private sealed class Page : IDisposable
  {
    private readonly Form _host = new Form { Width = 900, Height = 680 };

    public Page(string station)
    {
      // The static store held by AuthorizationHelper is forgotten before the container is built,
      // so this page's AuthorizationHelper resolves its own store.
      ForgetStore();
      Action<ContainerBuilder> register = builder => Register(builder, station);
      // The handler is attached only for this Init and removed in finally, even if Init throws, so
      // no other container gets this page's registrations.
      AutofacBuilder.OnInit += register;
      try
      {
        AutofacBuilder.Init();
      }
      finally
      {
        AutofacBuilder.OnInit -= register;
      }
      Presenter = Get<SettingsPresenter>();
      View = (SettingsOgeView)Presenter.View;
      View.Dock = DockStyle.Fill;
      _host.Controls.Add(View);
      _host.Show();
      // DisplayStep fills the view, and one DoEvents lets its first messages run before the test
      // starts.
      Presenter.DisplayStep();
      Application.DoEvents();
    }

    public SettingsPresenter Presenter { get; }

    public SettingsOgeView View { get; }

    public T Get<T>() where T : class => AutofacBuilder.Get<T>();

    public void Set(string textBox, string text)
    {
      var box = View.Find<TextBox>(textBox);
      // Focus and Modified make the change look typed, marking the box as edited as typing would.
      box.Focus();
      box.Text = text;
      box.Modified = true;
    }

    public void Choose(string comboBox, int index) => View.Find<ComboBox>(comboBox).SelectedIndex = index;

    public void Click(string button)
    {
      View.Find<Button>(button).PerformClick();
      // DoEvents lets the messages the click posted run before the test reads the page.
      Application.DoEvents();
    }

    public string Text(string label) => View.Find<Label>(label).Text;

    /// <summary>Presses a check button and waits for its result in the state label.</summary>
    public string Check(string button, string stateLabel)
    {
      Click(button);
      Pump(() => Text(stateLabel) != "Проверка...");
      return Text(stateLabel);
    }

    /// <summary>Runs the page's message loop until the condition holds.</summary>
    public void Pump(Func<bool> condition)
    {
      // Waits up to 60 s, running messages every 20 ms, then asserts the condition once more.
      var until = DateTime.Now.AddSeconds(60);
      while (!condition() && DateTime.Now < until)
      {
        Application.DoEvents();
        Thread.Sleep(20);
      }
      Assert.True(condition());
    }

    public void Dispose()
    {
      // The app exits and the form closes before the store is disposed; the static store is
      // forgotten last so the next Page starts clean.
      Get<IApp>().Exit();
      _host.Close();
      _host.Dispose();
      ((IDisposable)Get<IDatasourceService>()).Dispose();
      ForgetStore();
    }

    /// <summary>AuthorizationHelper keeps the store of the first container that used it for the process.</summary>
    private static void ForgetStore() =>
      typeof(AuthorizationHelper).GetField("_datasource", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

    /// <summary>As Registrations and Program register them, for the page's pieces.</summary>
    private static void Register(ContainerBuilder builder, string station)
    {
      // AutoRegistry comes first; the explicit registrations after it are later and so take
      // precedence wherever both register a service.
      builder.AutoRegistry(typeof(SettingsPresenter).Assembly);
      builder.RegisterType<App>().As<IApp>().SingleInstance();
      builder.RegisterType<Logger.Logger.Logger>().As<ILogger>();
      // The store's location comes from StoreEnviroment, so each station name gets its own store.
      builder.RegisterInstance(new StoreEnviroment(station)).As<Enviroment>();
      builder.RegisterType<StationDatasourceService>().As<IStationDatasourceService>().As<IDatasourceService>()
        .WithParameter("version", "settings-test").SingleInstance();
      builder.RegisterInstance(new ScheduleManager(new RegionSourceOge(), new SubjectSourceOge())).As<IScheduleManager>();
      // AutoActivate builds the schedule loader with the container, and on activation it loads the
      // schedule from the registered IScheduleManager.
      builder.RegisterType<ScheduleLoaderService>().As<IScheduleLoaderService>().SingleInstance()
        .AutoActivate().OnActivating(x => x.Instance.LoadSchedule(x.Context.Resolve<IScheduleManager>()));
      builder.RegisterType<ApplicationMessage>().As<IApplicationMessage>().SingleInstance();
      builder.RegisterType<FederalCheckConnnectionServiceConnector>();
      builder.RegisterType<InvoicePackagesConnector>().SingleInstance();
      builder.RegisterType<CommonConnector>().SingleInstance();
      builder.RegisterType<KeyConnector>().SingleInstance();
      builder.RegisterType<LogUploadDataConnector>().SingleInstance();
      builder.RegisterType<QualeRexManager>().As<IQualeRexManager>().SingleInstance();
      builder.RegisterType<AuthorizationHelper>().As<IAuthorizationHelper>().SingleInstance();
      builder.RegisterType<FederalExamDate>().As<IFederalExamDate>().SingleInstance();
      builder.RegisterType<AuditoriumExamsCache>().SingleInstance();
      builder.RegisterType<RegionConnector>().As<BaseConnector<IRegionService>>().SingleInstance();
      builder.RegisterType<RegionCheckConnector>().As<IRegionCheckConnector>().SingleInstance();
      builder.RegisterType<OgeUrlManager>().As<IUrlManager>();
      builder.RegisterModule(new RsaModules(true));
      builder.RegisterType<SerializeFormatterOge>().As<ISerializeFormatter>().SingleInstance();
      builder.RegisterType<CryptoSerializer>().As<IBSerializer>().SingleInstance();
      // The FullPackages service gets a WCF binding with no proxy and an endpoint argument named
      // after its service file.
      WcfBinding.BuildWcf<IFullPackages>(builder, "FullPackages.svc", new NullProxy());
      builder.Register(c => new EndpointAddressArgument()).Named<EndpointAddressArgument>("FullPackages.svc");
      builder.RegisterType<SettingsOgeView>().As<ISettingsView>().SingleInstance();
      builder.RegisterType<SettingsPresenter>().SingleInstance();
    }
  }

  /// <summary>The store's folder under a name of the test's own.</summary>
  private sealed class StoreEnviroment : Enviroment
  {
    private readonly string _name;

    public StoreEnviroment(string name)
    {
      _name = name;
    }

    /// <summary>
    /// StationName is the only override; the rest of Enviroment is used as it stands.
    /// </summary>
    public override string StationName => _name;
  }
}

internal static class ControlFinder
{
  /// <summary>
  /// Searches all descendants by name and keeps those of type T, requiring exactly one; a control
  /// with that name but another type counts as missing.
  /// </summary>
  public static T Find<T>(this Control control, string name) where T : Control =>
    control.Controls.Find(name, true).OfType<T>().Single();
}
