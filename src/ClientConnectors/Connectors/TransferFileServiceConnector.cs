/*
 * Connects to TransferFileService.svc on the region address with the static binding, like the
 * region connectors. As a direct BaseConnector subclass it has no reserve switch and keeps
 * credentials after Close.
 */
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.DataTransfer;
using Evvetia.DataTransfer.HttpBindings;
using RegionService.Interfaces;

namespace ClientConnectors.Connectors
{
  public class TransferFileServiceConnector : BaseConnector<ITransferFileService>
  {
    public TransferFileServiceConnector(ILogger logger, IDatasourceService datasource) : base(logger, datasource)
    {
    }

    protected override string GetUrl(SettingsStation settings)
    {
      return settings.RegionAdress;
    }

    protected override string ServiceName => "TransferFileService.svc";

    protected override HttpBindingType BindingsType => HttpBindingType.Static;
  }
}
