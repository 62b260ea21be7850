/*
 * Reads Regions.txt through OgeDataFile into ScheduleRegion objects, parsing the code from the
 * first field and trimming the name from the second. The list is built at once, so a bad code
 * throws during the call.
 */
using System.Collections.Generic;
using System.Linq;
using Scheduler.Core;

namespace Scheduler.Oge
{
    /// <summary>
    /// Регионы ОГЭ из файла Regions.txt: "код;наименование".
    /// </summary>
    public class RegionSourceOge : IRegionSource
    {
        public IEnumerable<ScheduleRegion> GetRegions()
        {
            return OgeDataFile.ReadRecords("Regions.txt")
                .Select(r => new ScheduleRegion(int.Parse(r[0]), r[1].Trim()))
                .ToList();
        }
    }
}
