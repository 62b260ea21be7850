/*
 * Supplies the list of schedule subjects to users of the scheduler core.
 */
using System.Collections.Generic;

namespace Scheduler.Core
{
    public interface ISubjectSource
    {
        IEnumerable<ScheduleSubject> GetSubjects();
    }
}
