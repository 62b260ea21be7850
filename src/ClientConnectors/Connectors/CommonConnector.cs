/*
 * Connects to CommonService.svc with the dynamic binding. The address comes from
 * QualeRexConnector, so it follows the main or reserve switch.
 */
using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.DataTransfer;
using Evvetia.DataTransfer.HttpBindings;

namespace ClientConnectors.Connectors
{
  public class CommonConnector : QualeRexConnector<ICommonService>
  {
    public CommonConnector(ILogger logger, IDatasourceService datasource)
      : base(logger, datasource)
    {
    }

    protected override string ServiceName => "CommonService.svc";

    protected override HttpBindingType BindingsType => HttpBindingType.Dynamic;
  }
}
