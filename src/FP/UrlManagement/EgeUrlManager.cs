/*
 * Resolves portal addresses from the EgeUrls resource with the category fixed at 0, so the region
 * code never changes the result and every region is reported as a secured network.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evvetia.Common.Helpers;
using Evvetia.Extension;

namespace FP.UrlManagement
{
    public class EgeUrlManager : UrlManager
    {
        public override string GetFpMainUrl(Waves wave, int regionCode)
        {
            if (wave == Waves.None)
            {
                return string.Empty;
            }

            // User always resolves, to an empty string when no line defines it, because the base
            // table adds it; other missing waves throw below.
            if (this.InternalGetAllowedWaves(0).TryGetValue(wave, out var retVal))
            {
                return retVal;
            }

            throw new InvalidOperationException("Не задан адрес Федерального портала для этапа " + wave.GetDescription());
        }

        public override List<Waves> GetAllowedWaves(int regionCode)
        {
            return this.InternalGetAllowedWaves(0).Select(i => i.Key).ToList();
        }

        public override bool IsSecuredNetwork(int regionCode)
        {
            return true;
        }

        protected override List<string> GetUrls()
        {
            return Properties.Resources.EgeUrls.Split('\n').ToList();
        }
    }
}
