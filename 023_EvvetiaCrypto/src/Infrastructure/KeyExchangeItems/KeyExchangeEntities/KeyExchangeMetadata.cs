using System.Runtime.Serialization;

namespace Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities
{
    /// <summary>
    /// Keys handed between servers in a reserve key sync (ISyncReserveService.SyncReserveKey). The
    /// client only names the contract and never fills or reads it, so it carries no members here.
    /// </summary>
    [DataContract]
    public class KeyExchangeMetadata
    {
    }
}
