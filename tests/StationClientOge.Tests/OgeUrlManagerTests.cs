/*
 * Checks OgeUrlManager under the test configuration: which stages a region may choose, that a
 * region counts as on the secured network, and which stages have a main address.
 */
namespace StationClientOge.Tests;

using System.Collections.Generic;
using FP.UrlManagement;
using Xunit;

public class OgeUrlManagerTests
{
  // The test configuration has no RegionSources setting, so every region has the default
  // category 0.
  private readonly OgeUrlManager _manager = new OgeUrlManager();

  [Fact]
  public void EveryRegionIsOfferedTheStagesOfTheSecuredNetwork()
  {
    Assert.Equal(new List<Waves> { Waves.Main, Waves.AfterMain, Waves.User }, _manager.GetAllowedWaves(77));
    Assert.True(_manager.IsSecuredNetwork(50));
  }

  [Fact]
  public void AddressForARegionIsTheStageAddress()
  {
    Assert.Equal("https://test-storage-ppe.exam-portal.example", _manager.GetFpMainUrl(Waves.Main, 77));
    Assert.Equal("https://storage-ppe.exam-portal.example", _manager.GetFpMainUrl(Waves.AfterMain, 1));
    // Stages without an address, User and None, give an empty string rather than null.
    Assert.Equal(string.Empty, _manager.GetFpMainUrl(Waves.User, 1));
    Assert.Equal(string.Empty, _manager.GetFpMainUrl(Waves.None, 1));
  }
}
