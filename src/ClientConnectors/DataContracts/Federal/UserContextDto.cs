/*
 * WCF data contract carrying the region code and name and the worker type;
 * IKeyService.GetCertificateInfo returns it.
 */
using System.Runtime.Serialization;
using Evvetia.Common.Infrastructure.Enums;

namespace ClientConnectors.DataContracts.Federal
{
  [DataContract]
  public class UserContextDto
  {
    [DataMember]
    public int RegionCode
    {
      get;
      set;
    }

    [DataMember]
    public string RegionName
    {
      get;
      set;
    }

    [DataMember]
    public WorkerTypes WorkerType
    {
      get;
      set;
    }
  }
}
