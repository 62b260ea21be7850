using System.Collections.Generic;
using System.Linq;

namespace Scheduler.Core
{
    /// <summary>
    /// Gives the lists its sources hold, in the sources' order; each call reads the sources again.
    /// </summary>
    public class ScheduleManager : IScheduleManager
    {
        private readonly IRegionSource _regionSource;
        private readonly ISubjectSource _subjectSource;

        public ScheduleManager(IRegionSource regionSource, ISubjectSource subjectSource)
        {
            _regionSource = regionSource;
            _subjectSource = subjectSource;
        }

        public List<ScheduleRegion> GetRegions()
        {
            return _regionSource.GetRegions().ToList();
        }

        public List<ScheduleSubject> GetSubjects()
        {
            return _subjectSource.GetSubjects().ToList();
        }
    }
}
