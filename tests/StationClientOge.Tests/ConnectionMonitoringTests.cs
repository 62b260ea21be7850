/*
 * Runs the program's connection monitors against StandIn servers on free loopback ports.
 * MonitoringRun is one run: it starts the servers and sets AutoMapper once per process. Its
 * Register puts the program's types into a ContainerBuilder, and SaveSettings writes the server
 * addresses into a new local store. Dispose removes the servers, the data folder and the store
 * file. ConnectionMonitoringTests attaches Register to AutofacBuilder.OnInit before Init, while
 * RegionConnectionMonitoringTests builds a private container from it. Tests subscribe to the
 * manager's events, start the monitors and poll with WaitFor. MemoryLogger supplies the errors and
 * the failure count the events are checked against.
 */
namespace StationClientOge.Tests;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Autofac;
using AutoMapper;
using ClientConnectors.Connectors;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Entitis;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.DataTransfer;
using Evvetia.DataTransfer.HttpBindings;
using RegionService.Interfaces;
using StandInServers;
using StationClient.Core.CheckConnectors;
using StationClient.Core.Connectors;
using StationClient.Core.Core;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.Services;
using StationClient.Core.Utils;
using Xunit;
using ConnectionType = StationClient.Core.CheckConnectors.QualeRexManager.ConnectionType;

/// <summary>
/// Connection monitoring (job 9) as the program joins it, in the program's container
/// (AutofacBuilder, which TimeService and the reserve monitor read), against the stand-in servers.
/// </summary>
[Collection(nameof(AutofacBuilder))]
public sealed class ConnectionMonitoringTests : IDisposable
{
  /// <summary>
  /// xunit builds a new instance for every test, so each test gets its own servers, store and log.
  /// </summary>
  private readonly MonitoringRun _run = new();
  /// <summary>
  /// Each event is stored with the failure count the logger held at that moment. The list is locked
  /// on every read and write because the events can be raised off the test thread.
  /// </summary>
  private readonly List<(ConnectionType Type, ServerConnectionState State, int Failures)> _changes = new();

  public ConnectionMonitoringTests()
  {
    AutofacBuilder.OnInit += _run.Register;
    // Init must come before SaveSettings, because the store is resolved from the container Init
    // builds.
    AutofacBuilder.Init();
    _run.SaveSettings(AutofacBuilder.Get<IDatasourceService>());
  }

  public void Dispose()
  {
    // As Configurator does on exit.
    AutofacBuilder.Get<IApp>().Exit();
    ((IDisposable)AutofacBuilder.Get<IDatasourceService>()).Dispose();
    // Detaching only after the store is disposed keeps this run's Register out of the next test's
    // Init.
    AutofacBuilder.OnInit -= _run.Register;
    _run.Dispose();
  }

  /// <summary>
  /// QualeRexManager is registered as SingleInstance, so every read returns the same manager until
  /// the next Init.
  /// </summary>
  private IQualeRexManager Manager => AutofacBuilder.Get<IQualeRexManager>();

  /// <summary>
  /// What MainForm subscribes and starts (its constructor and Form1_Load), and Configurator.AutofacInit.
  /// </summary>
  private void StartAsTheProgramDoes()
  {
    // A single handler serves both events, so the recorded list keeps state changes and type
    // changes in the order they were raised.
    EventHandler<FederalConnectionStateChangedEventArgs> changed = (_, e) =>
    {
      lock (_changes) _changes.Add((e.CurrentConnectionType, e.CurrentState, _run.Log.MainFailures));
    };
    Manager.OnConnectionStateChanged += changed;
    Manager.OnConnectionTypeChanged += changed;
    // Every subscription is made before anything starts, so no early event is lost.
    AutofacBuilder.Get<IRegionCheckConnector>().Start();
    AutofacBuilder.Get<IFederalExamDate>().Start();
    Manager.Start();
  }

  private (ConnectionType Type, ServerConnectionState State, int Failures) LastChange()
  {
    // Before any event has been recorded, this returns the tuple's default value.
    lock (_changes) return _changes.LastOrDefault();
  }

  /// <summary>
  /// Asks, through the manager's current connection, whether the service that answers is the
  /// reserve.
  /// </summary>
  private bool ReachesReserve() => Manager.Execute<IFederalCheckConnectionSerivce, bool>(c => c.IsReserve(), throwException: true);

  [Fact]
  public void MainPortalConnectsAndGivesTheFullPackageAddress()
  {
    string url = null;
    var state = ServerConnectionState.None;
    // Both captured locals are written together, and the wait below reads url to know that the
    // address has arrived.
    Manager.OnFullPackageAdressChange += (u, s) => (url, state) = (u, s);
    StartAsTheProgramDoes();

    // The value is read before the wait so that it can be compared with what the station stores.
    var attemptCount = _run.StandIn.Store.Read(s => s.ReconnectAttemptCount);
    // The reconnect settings are stored after the connection is announced: wait for them too.
    MonitoringRun.WaitFor(() => LastChange() == (ConnectionType.Main, ServerConnectionState.Connected, 0) && url != null
      && AutofacBuilder.Get<IDatasourceService>().Get<SettingsStation>()?.AttemptCount == attemptCount, 30);

    Assert.Equal(ServerConnectionState.Connected, Manager.State);
    Assert.Equal(_run.StandIn.FullPackagesUrl, url);
    Assert.Equal(ServerConnectionState.Connected, state);
    var settings = AutofacBuilder.Get<IDatasourceService>().Get<SettingsStation>();
    Assert.Equal(_run.StandIn.FullPackagesUrl, settings.FullPackageUrl);
    Assert.Equal(_run.StandIn.Store.Read(s => s.ReconnectAttemptCount), settings.AttemptCount);
    Assert.False(ReachesReserve());
  }

  [Fact]
  public void WithMainDownItSwitchesToReserveAfterAttemptCountFailuresAndBackWhenMainReturns()
  {
    // Set on the server before Start, so a single failed main check is enough to move to the
    // reserve.
    const int attemptCount = 1;
    _run.StandIn.Store.Change(s => s.ReconnectAttemptCount = attemptCount);
    var stateChanges = new ConcurrentQueue<(ConnectionType, ServerConnectionState)>();
    Manager.OnConnectionStateChanged += (_, e) => stateChanges.Enqueue((e.CurrentConnectionType, e.CurrentState));
    StartAsTheProgramDoes();
    MonitoringRun.WaitFor(() => LastChange() == (ConnectionType.Main, ServerConnectionState.Connected, 0), 30);

    // An existing file at MainDownPath makes the main server unreachable, and deleting it brings
    // the server back.
    File.WriteAllText(_run.StandIn.MainDownPath, "");
    MonitoringRun.WaitFor(() => LastChange().Type == ConnectionType.Reserve, 40);

    // The reserve monitor also polls on its own (every 15 s), so it may find the reserve up first.
    var reserve = LastChange();
    Assert.Equal(ServerConnectionState.Connected, reserve.State);
    // With attemptCount 1, a switch seen at either 1 or 2 failures is accepted.
    Assert.InRange(reserve.Failures, 1, attemptCount + 1);
    // The first failed check must be announced as Main, NotAvailable with a count of 1.
    lock (_changes) Assert.Contains((ConnectionType.Main, ServerConnectionState.NotAvailable, 1), _changes);
    Assert.Equal(ServerConnectionState.Connected, Manager.State);
    Assert.True(ReachesReserve());
    // The pages listen to the state change alone: it names the reserve as connected too.
    MonitoringRun.WaitFor(() => stateChanges.Contains((ConnectionType.Reserve, ServerConnectionState.Connected)), 5);

    File.Delete(_run.StandIn.MainDownPath);
    // The failure count is discarded in this match; only the type and the state have to be back on
    // Main.
    MonitoringRun.WaitFor(() => LastChange() is (ConnectionType.Main, ServerConnectionState.Connected, _), 40);

    Assert.Equal(ServerConnectionState.Connected, Manager.State);
    Assert.False(ReachesReserve());
  }

  [Fact]
  public void ClosingOneProxyOfAConnectorClosesItWhileAnotherStaysOpen()
  {
    // The connector is registered without SingleInstance, so this is a new connector, not the one
    // the manager holds.
    var connector = AutofacBuilder.Get<FederalCheckConnnectionServiceConnector>();
    var first = connector.Connector(false);
    var second = connector.Connector(false);
    // Both proxies make a call before either one is closed.
    first.Connector.ClientCanConnect();
    second.Connector.ClientCanConnect();

    connector.Close(first);
    Assert.Equal(System.ServiceModel.CommunicationState.Closed, ((System.ServiceModel.ICommunicationObject)first.Connector).State);
    Assert.NotEqual(System.ServiceModel.CommunicationState.Closed, ((System.ServiceModel.ICommunicationObject)second.Connector).State);
    connector.Close(second);
  }

  [Fact]
  public void AnAddressUnderTestIsUsedWhileTheReserveSchemaIsOn()
  {
    var connector = AutofacBuilder.Get<FederalCheckConnnectionServiceConnector>();
    // Even with the reserve schema on, an address passed in explicitly is used, so the main
    // server's URL still answers Connected.
    connector.SwitchToReserveSchema(true);
    var proxy = connector.Connector(_run.StandIn.FederalMainUrl);

    Assert.Equal(ServerConnectionState.Connected, proxy.Connector.ClientCanConnect());
    connector.Close(proxy);
  }

  [Fact]
  public void ExamDatesAreStoredForTheFederalAddressAndAnnounced()
  {
    List<DateTime> announced = null;
    // The handler copies the dates, and the wait below needs only announced to stop being null.
    AutofacBuilder.Get<IApplicationMessage>().ExamDatesChange += d => announced = d.ToList();
    StartAsTheProgramDoes();

    MonitoringRun.WaitFor(() => announced != null, 40);

    var seeded = _run.StandIn.Store.Read(s => s.ExamDates.OrderBy(d => d).ToList());
    Assert.NotEmpty(seeded);
    Assert.Equal(seeded, announced.OrderBy(d => d));
    // Stored dates are keyed by the federal address they came from, so only those of the main URL
    // are compared.
    var stored = AutofacBuilder.Get<IDatasourceService>().GetAll<ExamDates>(x => x.FederalConnectionString == _run.StandIn.FederalMainUrl);
    Assert.Equal(seeded, stored.Select(x => x.ExamDate).OrderBy(d => d));
  }

  [Fact]
  public void TimeServiceGivesTheRegionalServersTime()
  {
    // ServerTime is static and resolves through the global container that Init filled.
    var time = TimeService.ServerTime();

    // Allows one minute either side of the local clock; an empty error queue shows that no monitor
    // logged a failure meanwhile.
    Assert.InRange(time, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
    Assert.Empty(_run.Log.Errors);
  }
}

/// <summary>
/// The РЦОИ monitor in a container of its own (it reads nothing global), so it runs beside the
/// federal tests; its stand-in is stopped halfway.
/// </summary>
public sealed class RegionConnectionMonitoringTests : IDisposable
{
  private readonly MonitoringRun _run = new();
  private readonly IContainer _container;

  public RegionConnectionMonitoringTests()
  {
    var builder = new ContainerBuilder();
    // Uses the same registrations as the global run, but in a container this class owns and
    // disposes.
    _run.Register(builder);
    _container = builder.Build();
    _run.SaveSettings(_container.Resolve<IDatasourceService>());
  }

  public void Dispose()
  {
    // App.Exit runs while the container that holds it is still alive.
    _container.Resolve<IApp>().Exit();
    _container.Dispose();
    _run.Dispose();
  }

  [Fact]
  public void RegionCheckConnectorIsConnectedWhileTheRegionalServerRunsAndNotWhenItStops()
  {
    var checker = _container.Resolve<IRegionCheckConnector>();
    var states = new ConcurrentQueue<ServerConnectionState>();
    // Distinct drops repeated reports, so the assertion sees only the order of the distinct
    // states: Connected, then NotConnected.
    checker.OnConnectionChange += states.Enqueue;
    checker.Start();

    MonitoringRun.WaitFor(() => checker.State == ServerConnectionState.Connected, 30);
    // Stopping the servers makes the region check fail; Dispose of the run later disposes the same
    // StandIn again.
    _run.StandIn.Dispose();
    MonitoringRun.WaitFor(() => checker.State == ServerConnectionState.NotConnected, 40);

    Assert.Equal(new[] { ServerConnectionState.Connected, ServerConnectionState.NotConnected }, states.Distinct().ToArray());
  }
}

/// <summary>
/// One program run: stand-in servers on free ports, the registrations of Registrations.cs and
/// Program.cs that the monitors use (the log kept in memory), and a new local store holding what
/// the Settings page saves (main, reserve and РЦОИ addresses).
/// </summary>
internal sealed class MonitoringRun : IDisposable
{
  /// <summary>
  /// The lock and the flag make AutoMapper's static Initialize run once, even when test classes in
  /// different collections create runs at the same time.
  /// </summary>
  private static readonly object MapperLock = new();
  private static bool _mapperReady;
  /// <summary>
  /// A per-run data folder and store version keep runs that go on in parallel from sharing files.
  /// </summary>
  private readonly string _data = Path.Combine(Path.GetTempPath(), "standin-test-" + Guid.NewGuid().ToString("N"));
  private readonly string _version = "test-" + Guid.NewGuid().ToString("N");

  public MonitoringRun()
  {
    // The mapper must be ready before the FullPackages address registration is resolved.
    StandIn = StartStandIn(_data);
    InitMapper();
  }

  public StandIn StandIn { get; }

  public MemoryLogger Log { get; } = new();

  public void Register(ContainerBuilder builder)
  {
    builder.RegisterType<TimeService>();
    builder.RegisterType<Enviroment>().SingleInstance();
    builder.RegisterType<App>().As<IApp>().SingleInstance();
    // Both connectors are registered as the same service; for a single resolve Autofac returns the
    // last one, RegionConnector.
    builder.RegisterType<RegionCheckConnectionConnector>().As<BaseConnector<IRegionService>>().SingleInstance();
    builder.RegisterType<RegionConnector>().As<BaseConnector<IRegionService>>().SingleInstance();
    builder.RegisterType<ApplicationMessage>().As<IApplicationMessage>().SingleInstance();
    builder.RegisterType<FederalCheckConnnectionServiceConnector>();
    builder.RegisterType<InvoicePackagesConnector>().SingleInstance();
    builder.RegisterType<CommonConnector>().SingleInstance();
    builder.RegisterType<KeyConnector>().SingleInstance();
    builder.RegisterType<LogUploadDataConnector>().SingleInstance();
    builder.RegisterType<QualeRexManager>().As<IQualeRexManager>().SingleInstance();
    // Every ILogger consumer writes into this run's MemoryLogger.
    builder.RegisterInstance(Log).As<ILogger>();
    builder.RegisterType<FederalExamDate>().As<IFederalExamDate>().SingleInstance();
    // One instance serves both interfaces, and the named "version" parameter selects this run's
    // own store file.
    builder.RegisterType<StationDatasourceService>().As<IStationDatasourceService>()
      .WithParameter("version", _version)
      .As<IDatasourceService>()
      .SingleInstance();
    WcfBinding.BuildWcf<IFullPackages>(builder, "FullPackages.svc", new NullProxy());
    // Resolved anew on each request from the current SettingsStation. Through InitMapper's map the
    // URL is FullPackageUrl when set, else FederalAdress, with Https as the protocol.
    builder.Register(c => Mapper.Map<EndpointAddressArgument>(c.Resolve<IDatasourceService>().Get<SettingsStation>()))
      .AsSelf()
      .Named<EndpointAddressArgument>("FullPackages.svc");
    // Classes marked in the core assembly are added on top of the explicit registrations above.
    builder.AutoRegistry(typeof(QualeRexManager).Assembly);
    // Program.cs
    builder.RegisterType<RegionCheckConnector>().As<IRegionCheckConnector>().SingleInstance();
  }

  public void SaveSettings(IDatasourceService store)
  {
    store.Save(new SettingsStation(false)
    {
      FederalAdress = StandIn.FederalMainUrl,
      ReserveQualeRexAddress = StandIn.FederalReserveUrl,
      RegionAdress = StandIn.RegionUrl
    });
  }

  public void Dispose()
  {
    StandIn.Dispose();
    if (Directory.Exists(_data)) Directory.Delete(_data, true);
    // A new Enviroment is made only to get StationName; the store file sits at
    // ApplicationData/StationName/version.
    File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), new Enviroment().StationName, _version));
  }

  /// <summary>
  /// Polls every 100 ms until the condition holds or the time is up, then asserts once more. So
  /// with 30 seconds there are about 300 checks, and a condition that turns true right at the
  /// deadline still passes.
  /// </summary>
  public static void WaitFor(Func<bool> condition, int seconds)
  {
    var until = DateTime.Now.AddSeconds(seconds);
    while (!condition() && DateTime.Now < until)
    {
      Thread.Sleep(100);
    }
    Assert.True(condition(), $"not within {seconds} s");
  }

  /// <summary>Program.cs's mapping; AutoMapper's static mapper is set once per process.</summary>
  internal static void InitMapper()
  {
    lock (MapperLock)
    {
      if (_mapperReady) return;
      Mapper.Initialize(cnf =>
      {
        cnf.CreateMap<AuditoriumExamsDto, AuditoriumExam>();
        cnf.CreateMap<SettingsStation, EndpointAddressArgument>()
           .ForMember(arg => arg.Protocol, o => { o.MapFrom(f => HttpProtocol.Https); })
           .ForMember(arg => arg.Url, o => { o.MapFrom(f => f.FullPackageUrl ?? f.FederalAdress); })
           .ForMember(arg => arg.UseProxy, o => o.MapFrom(f => f.UseProxy))
           .ForMember(arg => arg.ProxyLogin, o => o.MapFrom(f => f.ProxyLogin))
           .ForMember(arg => arg.ProxyPassword, o => o.MapFrom(f => f.ProxyPassword));
      });
      _mapperReady = true;
    }
  }

  /// <summary>
  /// The stand-in servers on free loopback ports, their hosts opened off the caller's
  /// synchronization context (xunit's, or a page's own once a form was made on the thread): a host
  /// answers through the context it was opened in, and a page's calls on that thread would wait for
  /// themselves.
  /// </summary>
  internal static StandIn StartStandIn(string dataFolder)
  {
    // The ports are taken and released before StandIn binds to them.
    var ports = FreePorts(4);
    var standIn = new StandIn(new StandInOptions
    {
      FederalMainPort = ports[0],
      FederalReservePort = ports[1],
      FullPackagesPort = ports[2],
      RegionPort = ports[3],
      DataFolder = dataFolder,
      Log = TextWriter.Null
    });
    try
    {
      // Wait rethrows a start failure, wrapped in an AggregateException; the catch disposes the
      // half-started servers before passing the error on.
      System.Threading.Tasks.Task.Run(() => standIn.Start()).Wait();
    }
    catch
    {
      standIn.Dispose();
      throw;
    }
    return standIn;
  }

  private static int[] FreePorts(int count)
  {
    // Port 0 lets the system choose; all listeners stay open together, so the four ports differ.
    var listeners = Enumerable.Range(0, count).Select(_ => new TcpListener(IPAddress.Loopback, 0)).ToList();
    listeners.ForEach(l => l.Start());
    var ports = listeners.Select(l => ((IPEndPoint)l.LocalEndpoint).Port).ToArray();
    listeners.ForEach(l => l.Stop());
    return ports;
  }
}

/// <summary>The program's log kept in memory: what the monitors report.</summary>
internal sealed class MemoryLogger : ILogger
{
  /// <summary>
  /// Written by whichever thread logs and read from the test thread, so both sides go through
  /// Volatile.
  /// </summary>
  private int _mainFailures;

  public ConcurrentQueue<string> Errors { get; } = new();

  /// <summary>The last count of failed main federal checks QualeRexManager reported.</summary>
  public int MainFailures => Volatile.Read(ref _mainFailures);

  public void Debug(string message, params object[] args)
  {
    // Only Debug messages with this prefix change the count, and their first argument must be an
    // int.
    if (message.StartsWith("QualeRexManager - неудачная попытка"))
      Volatile.Write(ref _mainFailures, (int)args[0]);
  }

  public void Debug(Exception exception) { }
  public void Info(string message, params object[] args) { }
  /// <summary>
  /// Errors are queued and every other message is dropped.
  /// </summary>
  public void Error(string message) => Errors.Enqueue(message);
  public void Error(string message, bool withTrace) => Errors.Enqueue(message);
  public void Error(string message, Exception exception) => Errors.Enqueue(message + " " + exception.Message);
  public void Error(Exception exception) => Errors.Enqueue(exception.Message);
  public void Error(Exception exception, bool withTrace) => Errors.Enqueue(exception.Message);
}
