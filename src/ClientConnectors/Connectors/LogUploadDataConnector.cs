/*
 * Connects to LogUploadDataService.svc with the dynamic binding, taking the main or reserve
 * address from QualeRexConnector's switch.
 */
using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.DataTransfer;
using Evvetia.DataTransfer.HttpBindings;

namespace ClientConnectors.Connectors
{
  public class LogUploadDataConnector : QualeRexConnector<ILogUploadDataService>
  {
    public LogUploadDataConnector(ILogger logger, IDatasourceService datasource) : base(logger, datasource)
    {
    }

    protected override string ServiceName => "LogUploadDataService.svc";

    protected override HttpBindingType BindingsType => HttpBindingType.Dynamic;
  }
}
