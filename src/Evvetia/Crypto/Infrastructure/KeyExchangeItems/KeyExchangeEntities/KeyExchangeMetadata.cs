using System;
using System.Runtime.Serialization;

namespace Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities
{
    /// <summary>
    /// Key exchange data that ISyncReserveService.SyncReserveKey copies to the main server. The
    /// client never calls it and reads no field.
    /// </summary>
    [DataContract]
    [Serializable]
    public class KeyExchangeMetadata
    {
    }
}
