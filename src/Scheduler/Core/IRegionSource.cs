/*
 * Supplies the list of schedule regions to users of the scheduler core.
 */
using System.Collections.Generic;

namespace Scheduler.Core
{
    public interface IRegionSource
    {
        IEnumerable<ScheduleRegion> GetRegions();
    }
}
