/*
 * Internal enum with a single named provider type value.
 */
using StationClient.Core.DatabaseEntities;
using Evvetia.Extension;

namespace StationClient.Core.Utils
{
    internal enum CspProviderType
    {
        PROV_GOST_2001_DH = 75
    }
}
