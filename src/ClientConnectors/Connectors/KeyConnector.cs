/*
 * Connects to KeyService.svc with the dynamic binding and the main-or-reserve address.
 */
using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.DataTransfer;
using Evvetia.DataTransfer.HttpBindings;

namespace ClientConnectors.Connectors
{
  public class KeyConnector : QualeRexConnector<IKeyService>
  {
    /// <summary>
    /// Reads the settings of the last Connector call, and throws before the first one while
    /// Settings is still null.
    /// </summary>
    public int AttemptCount => Settings.AttemptCount;

    public KeyConnector(ILogger logger, IDatasourceService datasource)
      : base(logger, datasource)
    {
    }

    protected override string ServiceName => "KeyService.svc";

    protected override HttpBindingType BindingsType => HttpBindingType.Dynamic;
  }
}
