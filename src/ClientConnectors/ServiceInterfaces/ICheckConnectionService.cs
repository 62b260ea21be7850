/*
 * Base WCF contract with one connection probe; IFederalCheckConnectionSerivce inherits this
 * operation.
 */
using System.ServiceModel;
using Evvetia.DataTransfer;

namespace ClientConnectors.ServiceInterfaces
{
  [ServiceContract]
  public interface ICheckConnectionService
  {
    [OperationContract]
    ServerConnectionState ClientCanConnect();
  }
}
