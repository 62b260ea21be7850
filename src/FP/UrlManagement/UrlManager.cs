/*
 * Base for the managers: each subclass supplies raw lines through GetUrls, and
 * InternalGetAllowedWaves filters them by category into a wave-to-address table, re-reading and
 * re-parsing the lines on every call.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Evvetia.Serializer;
using Evvetia.Extension;

namespace FP.UrlManagement
{
    public abstract class UrlManager : IUrlManager
    {
        /// <summary>
        /// A one-digit wave, a one-digit category and the address; for example "3;1;x" maps
        /// AfterMain to x in category 1.
        /// </summary>
        protected const string Pattern = @"^(?<wave>\d{1})\;(?<category>\d{1})\;(?<url>.*)";

        public abstract string GetFpMainUrl(Waves wave, int regionCode);

        public abstract List<Waves> GetAllowedWaves(int regionCode);

        public abstract bool IsSecuredNetwork(int regionCode);

        protected abstract List<string> GetUrls();

        protected Dictionary<Waves, string> InternalGetAllowedWaves(int category)
        {
            var urls = this.GetUrls();
            var regex = new Regex(Pattern);
            var retVal = new Dictionary<Waves, string>();
            foreach (var url in urls)
            {
                var regexRes = regex.Match(url);
                // Non-matching lines, such as blank ones, are skipped, undefined wave digits are
                // dropped, and a later line for a wave overwrites an earlier one.
                if (regexRes.Success)
                {
                    var fileCategory = int.Parse(regexRes.Groups["category"].Value);
                    if (fileCategory == category)
                    {
                        var fileWave = int.Parse(regexRes.Groups["wave"].Value);
                        if (Enum.IsDefined(typeof(Waves), fileWave))
                        {
                            retVal[(Waves)fileWave] = regexRes.Groups["url"].Value.Trim();
                        }
                    }
                }
            }

            // Guarantees User is always an allowed wave, even with no address.
            if (!retVal.ContainsKey(Waves.User))
            {
                retVal.Add(Waves.User, string.Empty);
            }

            return retVal;
        }
    }
}
