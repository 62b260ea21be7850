/*
 * Connects to RegionService.svc on the region address with the static binding. Its code matches
 * RegionConnector, and as a direct BaseConnector subclass it has no reserve switch and keeps
 * credentials after Close.
 */
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.DataTransfer;
using Evvetia.DataTransfer.HttpBindings;
using RegionService.Interfaces;

namespace ClientConnectors.Connectors
{
  public class RegionCheckConnectionConnector : BaseConnector<IRegionService>
  {
    public RegionCheckConnectionConnector(ILogger logger, IDatasourceService datasource) : base(logger, datasource)
    {
    }

    protected override string GetUrl(SettingsStation settings)
    {
      return settings.RegionAdress;
    }

    protected override string ServiceName => "RegionService.svc";

    protected override HttpBindingType BindingsType => HttpBindingType.Static;
  }
}
