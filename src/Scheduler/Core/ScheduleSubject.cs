/*
 * Holds one subject entry: its numeric code, name and SubjectType. All three are set once by the
 * constructor and exposed through get-only properties, so the entry cannot change afterwards.
 */
using Scheduler.Core.Enums;

namespace Scheduler.Core
{
    /// <summary>
    /// Учебный предмет из справочника расписания.
    /// </summary>
    public class ScheduleSubject
    {
        public ScheduleSubject(int subjectCode, string subjectName, SubjectType subjectType)
        {
            SubjectCode = subjectCode;
            SubjectName = subjectName;
            SubjectType = subjectType;
        }

        public int SubjectCode { get; }

        public string SubjectName { get; }

        public SubjectType SubjectType { get; }
    }
}
