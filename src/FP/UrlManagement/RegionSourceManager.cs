/*
 * Holds per-region settings parsed from semicolon-separated rows in the RegionSources app setting,
 * and writes them back with ToCsv. RegionSourceManager loads the rows on the first lookup into a
 * static dictionary shared by all callers. Later lookups of unlisted regions add default entries,
 * so the table only grows for the process lifetime.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Evvetia.Serializer.SimpleDecrypt;

namespace FP.UrlManagement
{
    public class RegionSource
    {
        public RegionSource()
        {
        }

        /// <summary>
        /// Fields 1 and 2 are integers where any nonzero value means true. Field 3 defaults to
        /// category 0, and field 4 to false, with only the exact text "1" enabling it. Example:
        /// "77;1;0" gives region 77, ValidatePackage true, InternetTransfer false, category 0. A
        /// row with fewer than three fields or non-numeric text throws.
        /// </summary>
        public RegionSource(string csv)
        {
            var splitted = csv.Split(';');
            RegionCode = Convert.ToInt32(splitted[0]);
            ValidatePackage = Convert.ToBoolean(Convert.ToInt32(splitted[1]));
            InternetTransfer = Convert.ToBoolean(Convert.ToInt32(splitted[2]));
            UrlCategory = splitted.Length >= 4 ? Convert.ToInt32(splitted[3]) : 0;
            UseVoiceStation = splitted.Length >= 5 ? splitted[4] == "1" : false;
        }

        public RegionSource(int regionCode)
        {
            RegionCode = regionCode;
        }


        /// <summary>
        /// Код региона
        /// </summary>
        public int RegionCode { get; set; }

        /// <summary>
        /// Признак необходимости верификации.
        /// </summary>
        public bool ValidatePackage { get; set; }

        /// <summary>
        /// Признак отправки пакета по интернету.
        /// </summary>
        public bool InternetTransfer { get; set; }

        /// <summary>
        /// Категория сертификата для доступа к порталам апробации
        /// </summary>
        public int UrlCategory { get; set; }

        /// <summary>
        /// Использовать голосование из 3-х человек
        /// </summary>
        public bool UseVoiceStation { get; set; }
    }

    public static class RegionSourceExtension
    {
        /// <summary>
        /// Each row ends with a semicolon, which adds an empty sixth field that the CSV constructor
        /// ignores. Rows are joined by newlines, matching the reader's split, so the output parses
        /// back to the same values.
        /// </summary>
        public static string ToCsv(this IEnumerable<RegionSource> items)
        {
            var builder = new List<string>();

            foreach (var item in items)
            {
                builder.Add(
                $"{item.RegionCode};" +
                $"{(item.ValidatePackage ? 1 : 0)};" +
                $"{(item.InternetTransfer ? 1 : 0)};" +
                $"{item.UrlCategory};" +
                $"{(item.UseVoiceStation ? 1 : 0)};");
            }

            return string.Join("\n", builder);
        }
    }

    public class RegionSourceManager
    {
        private static Dictionary<int, RegionSource> _regionSources;

        private static Dictionary<int, RegionSource> ReadFromString(string source)
        {
            var dict = new Dictionary<int, RegionSource>();
            foreach (var csvString in source.Split('\n'))
            {
                var row = new RegionSource(csvString);
                // Add throws on a repeated region code, so each region may appear only once.
                dict.Add(row.RegionCode, row);
            }

            return dict;
        }

        public static RegionSource GetSourceByRegion(int regionCode)
        {
            if (_regionSources == null)
            {
                // A missing "RegionSources" setting gives an empty table, so every region gets the
                // defaults below.
                var setting = ConfigurationManager.AppSettings["RegionSources"];
                _regionSources = setting == null ? new Dictionary<int, RegionSource>() : ReadFromString(setting.DecryptAsUnicode());
            }

            if (_regionSources.TryGetValue(regionCode, out var res))
            {
                return res;
            }
            else
            {
                res = new RegionSource(regionCode);
                _regionSources.Add(regionCode, res);
                return res;
            }
        }
    }
}
