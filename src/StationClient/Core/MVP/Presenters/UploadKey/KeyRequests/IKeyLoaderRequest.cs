/*
 * Requests a key for reserve arguments, returning its bytes paired with a string.
 */
using ClientConnectors.Entities;
using System;

namespace StationClient.Core.MVP.Presenters.UploadKey.KeyRequests
{
    public interface IKeyLoaderRequest
    {
        Tuple<byte[], string> GetKey(ReserveKeyArgs args);
    }
}
