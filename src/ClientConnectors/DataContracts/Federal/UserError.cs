/*
 * Fault detail holding a message; IKeyService.CancelLastStatus declares it as its fault contract.
 */
using System.Runtime.Serialization;

namespace ClientConnectors.DataContracts.Federal
{
  [DataContract]
  public class UserError
  {
    public UserError(string msg)
    {
      Message = msg;
    }

    [DataMember]
    public string Message
    {
      get;
      set;
    }
  }
}
