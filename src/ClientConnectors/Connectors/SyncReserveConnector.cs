/*
 * Connects to SyncReserveService.svc and always uses ReserveQualeRexAddress, ignoring the reserve
 * switch. It has no datasource, so Connector needs settings passed in.
 */
using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.Infrastructure;
using Evvetia.DataTransfer;
using Evvetia.DataTransfer.HttpBindings;

namespace ClientConnectors.Connectors
{
  public class SyncReserveConnector : QualeRexConnector<ISyncReserveService>
  {
    public SyncReserveConnector(ILogger logger) : base(logger, null)
    {
    }

    protected override string GetUrl(SettingsStation settings)
    {
      return settings.ReserveQualeRexAddress;
    }

    protected override string ServiceName => "SyncReserveService.svc";

    protected override HttpBindingType BindingsType => HttpBindingType.Dynamic;
  }
}
