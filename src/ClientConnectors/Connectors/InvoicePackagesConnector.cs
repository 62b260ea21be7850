/*
 * Connects to the invoice package contract at the endpoint named InvocePackages.svc, with the
 * dynamic binding and the main or reserve address from QualeRexConnector.
 */
using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.DataTransfer;
using Evvetia.DataTransfer.HttpBindings;

namespace ClientConnectors.Connectors
{
  public class InvoicePackagesConnector : QualeRexConnector<IInvoicePackages>
  {
    public InvoicePackagesConnector(ILogger logger, IDatasourceService datasource) : base(logger, datasource)
    {
    }

    protected override string ServiceName => "InvocePackages.svc";

    protected override HttpBindingType BindingsType => HttpBindingType.Dynamic;
  }
}
