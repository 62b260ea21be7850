using System;
using System.Runtime.Serialization;

namespace Evvetia.ProtocolEntities.Items
{
    /// <summary>
    /// Software registered with the regional service (IAdminService). The client only passes it
    /// through and reads no field.
    /// </summary>
    [DataContract]
    [Serializable]
    public class RegisteredSoftware
    {
    }
}
