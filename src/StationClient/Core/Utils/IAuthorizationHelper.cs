/*
 * Exposes an authorization flag that callers can set, and a read-only region code, station code
 * and reserve flag.
 */
using StationClient.Core.DatabaseEntities;
using Evvetia.Crypto.Interfaces;

namespace StationClient.Core.Utils
{
    public interface IAuthorizationHelper
    {
        bool IsAuthorized { get; set; }
        int RegionCode { get; }
        int StationCode { get; }
        bool IsReserve { get; }
    }
}
