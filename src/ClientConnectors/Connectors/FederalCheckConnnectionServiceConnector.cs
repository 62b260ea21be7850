/*
 * Connects to FederalConnectionService.svc for the connection-check contract, using the dynamic
 * binding and QualeRexConnector's main-or-reserve address choice, so the same check can target
 * either address.
 */
using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.DataTransfer;
using Evvetia.DataTransfer.HttpBindings;

namespace ClientConnectors.Connectors
{
  public class FederalCheckConnnectionServiceConnector : QualeRexConnector<IFederalCheckConnectionSerivce>
  {
    public FederalCheckConnnectionServiceConnector(ILogger logger, IDatasourceService datasource) : base(logger, datasource)
    {
    }

    protected override string ServiceName => "FederalConnectionService.svc";

    protected override HttpBindingType BindingsType => HttpBindingType.Dynamic;
  }
}
