/*
 * Supplies portal addresses from the EgeFileStorageUrls resource, always with URL category 0 and
 * the region code ignored, so every region sees the same waves and is reported as a secured
 * network.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evvetia.Common.Helpers;
using Evvetia.Extension;

namespace FP.UrlManagement
{
    public class EgeUrlFileStorageManager : UrlManager
    {
        public override string GetFpMainUrl(Waves wave, int regionCode)
        {
            if (wave == Waves.None)
            {
                return string.Empty;
            }

            // The table is rebuilt from the resource on each call; any wave except User with no
            // category-0 line reaches the exception.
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
            return Properties.Resources.EgeFileStorageUrls.Split('\n').ToList();
        }
    }
}
