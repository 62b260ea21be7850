/*
 * Connects to the region service contract at RegionAdress/RegionService.svc with the static
 * binding. It derives from BaseConnector directly, so the reserve switch does not apply and Close
 * leaves the stored credentials set.
 */
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.DataTransfer;
using Evvetia.DataTransfer.HttpBindings;
using RegionService.Interfaces;

namespace ClientConnectors.Connectors
{
  public class RegionConnector : BaseConnector<IRegionService>
  {
    public RegionConnector(ILogger logger, IDatasourceService datasource)
      : base(logger, datasource)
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
