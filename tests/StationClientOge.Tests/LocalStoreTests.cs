namespace StationClientOge.Tests;

using System;
using System.IO;
using System.Linq;
using Logger.Logger;
using StationClient.Core.Core;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.Utils;
using Xunit;

// DatasourceService keeps the store's file name in a static field, so stores are not opened at once
// by tests of the program's container either.
[Collection(nameof(Evvetia.Common.AutofacImpl.AutofacBuilder))]
public class LocalStoreTests
{
  [Fact]
  public void StationStoreKeepsFindsAndRemovesEntitiesAcrossReopen()
  {
    var version = "test-" + Guid.NewGuid().ToString("N");
    var logger = new Logger();
    string file;
    using (var store = new StationDatasourceService(version, new Enviroment(), logger))
    {
      file = StationDatasourceService.DbFile;
      store.Initialize(new[] { new Region(50, "Московская область"), new Region(77, "Москва") });
      // Initialize adds only the regions not stored already.
      store.Initialize(new[] { new Region(77, "Москва"), new Region(78, "Санкт-Петербург") });
      store.SaveSingle(new StationInfo());
      store.SaveSingle(new StationInfo());
      store.Remove<Region>(r => r.RegionCode == 50);
    }

    try
    {
      using (var store = new StationDatasourceService(version, new Enviroment(), logger))
      {
        Assert.Equal(new[] { 77, 78 }, store.GetAll<Region>().Select(r => r.RegionCode).OrderBy(c => c));
        Assert.Equal("Москва", store.Get<Region>(r => r.RegionCode == 77).RegionName);
        Assert.Single(store.GetAll<StationInfo>());
      }
    }
    finally
    {
      File.Delete(file);
    }
  }
}
