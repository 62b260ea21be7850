// The page tests open windows on their own threads against stand-ins on loopback: one class at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace StationClientOge.Tests;

using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using ClientConnectors.ServiceInterfaces;
using Evvetia.DataTransfer;
using Evvetia.DataTransfer.HttpBindings;
using Newtonsoft.Json.Linq;
using RegionService.Interfaces;
using Scheduler.Core.Enums;
using StandInServers;
using Xunit;

/// <summary>
/// The stand-in servers on free loopback ports, reached as the client's connectors reach them:
/// HttpBindings Dynamic (https) for the federal services, Static (http) for the regional ones.
/// The https ports need the certificate trust-localhost.sh makes and trusts.
/// </summary>
public sealed class StandInServersTests : IDisposable
{
  private readonly string _data = Path.Combine(Path.GetTempPath(), "standin-test-" + Guid.NewGuid().ToString("N"));
  private readonly StandIn _standIn;

  public StandInServersTests()
  {
    _standIn = MonitoringRun.StartStandIn(_data);
  }

  public void Dispose()
  {
    _standIn.Dispose();
    if (Directory.Exists(_data)) Directory.Delete(_data, true);
  }

  [Fact]
  public void MainAnswersUntilTakenDownThenTheReserveOneDoes()
  {
    Assert.Equal(ServerConnectionState.Connected, Federal(_standIn.FederalMainUrl, c => c.ClientCanConnect()));
    Assert.False(Federal(_standIn.FederalMainUrl, c => c.IsReserve()));
    Assert.Equal(_standIn.FederalReserveUrl, Federal(_standIn.FederalMainUrl, c => c.GetReconnectSetting()).ReserveAddress);
    Assert.Equal(ServerConnectionState.Disable, Federal(_standIn.FederalReserveUrl, c => c.ClientCanConnect()));

    File.WriteAllText(_standIn.MainDownPath, "");
    WaitFor(() => _standIn.MainIsDown);
    Assert.ThrowsAny<CommunicationException>(() => Federal(_standIn.FederalMainUrl, c => c.ClientCanConnect()));
    Assert.Equal(ServerConnectionState.Connected, Federal(_standIn.FederalReserveUrl, c => c.ClientCanConnect()));
    Assert.True(Federal(_standIn.FederalReserveUrl, c => c.IsReserve()));

    File.Delete(_standIn.MainDownPath);
    WaitFor(() => !_standIn.MainIsDown);
    Assert.Equal(ServerConnectionState.Connected, Federal(_standIn.FederalMainUrl, c => c.ClientCanConnect()));
  }

  [Fact]
  public void ExamDatesAreTheSeededOnes()
  {
    var seeded = Seed()["ExamDates"].Select(d => (DateTime)d).OrderBy(d => d).ToArray();

    var dates = Call<IKeyService, DateTime[]>(_standIn.FederalMainUrl + "/KeyService.svc", HttpBindingType.Dynamic, c => c.GetExamDates());

    Assert.NotEmpty(seeded);
    Assert.Equal(seeded, dates);
  }

  [Fact]
  public void RegionSettingsOfTheSeededRegionLeadToTheRegionalServer()
  {
    var regionCode = (int)Seed()["Region"]["Code"];
    Assert.Equal(ExamType.Oge, Federal(_standIn.FederalMainUrl, c => c.PortalType()));
    Assert.Null(Federal(_standIn.FederalMainUrl, c => c.GetRegionSettings(regionCode + 1)));
    var url = Federal(_standIn.FederalMainUrl, c => c.GetRegionSettings(regionCode)).Url;

    var state = Call<IRegionService, ServerConnectionState>(url + "/RegionService.svc", HttpBindingType.Static, c => c.ClientCanConnect());
    var time = Call<IRegionService, DateTime>(url + "/RegionService.svc", HttpBindingType.Static, c => c.GetServiceTime());

    Assert.Equal(ServerConnectionState.Connected, state);
    Assert.InRange(time, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
  }

  private static JObject Seed() => JObject.Parse(File.ReadAllText(new StandInOptions().SeedFile));

  private static T Federal<T>(string url, Func<IFederalCheckConnectionSerivce, T> call)
  {
    return Call(url + "/FederalConnectionService.svc", HttpBindingType.Dynamic, call);
  }

  /// <summary>
  /// One call over a fresh channel, built by HttpBindings as BaseConnector builds it.
  /// </summary>
  private static T Call<TContract, T>(string address, HttpBindingType bindingType, Func<TContract, T> call)
  {
    using var bindings = new HttpBindings(bindingType, TimeSpan.FromSeconds(30), "1", "1");
    var channel = bindings.CreateChannel<TContract>(address, false, null, null);
    try
    {
      return call(channel);
    }
    finally
    {
      ((ICommunicationObject)channel).Abort();
    }
  }

  private static void WaitFor(Func<bool> condition)
  {
    for (var i = 0; i < 100 && !condition(); i++)
    {
      Thread.Sleep(100);
    }
    Assert.True(condition());
  }

}
