using System.Collections.Generic;

namespace Scheduler.Core
{
    /// <summary>
    /// The schedule's reference lists: regions and subjects.
    /// </summary>
    public interface IScheduleManager
    {
        List<ScheduleRegion> GetRegions();

        List<ScheduleSubject> GetSubjects();
    }
}
