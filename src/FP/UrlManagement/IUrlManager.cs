/*
 * Contract for resolving a portal address per wave and region, the waves a region may use, and
 * whether its network counts as secured.
 */
using System.Collections.Generic;

namespace FP.UrlManagement
{
    public interface IUrlManager
    {
        string GetFpMainUrl(Waves wave, int regionCode);

        List<Waves> GetAllowedWaves(int regionCode);

        bool IsSecuredNetwork(int regionCode);
    }
}
