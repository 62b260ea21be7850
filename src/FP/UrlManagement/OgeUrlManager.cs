/*
 * Resolves portal addresses from the OgeUrls resource using the URL category that
 * RegionSourceManager holds for the region, so regions with different categories can see different
 * waves and addresses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evvetia.Common.Helpers;
using Evvetia.Extension;

namespace FP.UrlManagement
{
    public class OgeUrlManager : UrlManager
    {
        public override string GetFpMainUrl(Waves wave, int regionCode)
        {
            if (wave == Waves.None)
            {
                return string.Empty;
            }

            // A region missing from the settings gets a cached default source with category 0, so
            // it reads the category-0 lines.
            var source = RegionSourceManager.GetSourceByRegion(regionCode);
            if (this.InternalGetAllowedWaves(source.UrlCategory).TryGetValue(wave, out var retVal))
            {
                return retVal;
            }

            throw new InvalidOperationException("Не задан адрес Федерального портала для этапа " + wave.GetDescription());
        }

        public override List<Waves> GetAllowedWaves(int regionCode)
        {
            var source = RegionSourceManager.GetSourceByRegion(regionCode);
            return this.InternalGetAllowedWaves(source.UrlCategory).Select(i => i.Key).ToList();
        }

        public override bool IsSecuredNetwork(int regionCode)
        {
            // Only category 0 counts as secured, so an unconfigured region, which defaults to 0,
            // reports true.
            return RegionSourceManager.GetSourceByRegion(regionCode).UrlCategory == 0;
        }

        protected override List<string> GetUrls()
        {
            return Properties.Resources.OgeUrls.Split('\n').ToList();
        }
    }
}
