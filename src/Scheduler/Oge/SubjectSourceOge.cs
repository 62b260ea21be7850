using System;
using System.Collections.Generic;
using System.Linq;
using Scheduler.Core;
using Scheduler.Core.Enums;

namespace Scheduler.Oge
{
    /// <summary>
    /// Предметы ОГЭ из файла Subjects.txt: "код;наименование;тип", where the type is a
    /// SubjectType member name.
    /// </summary>
    public class SubjectSourceOge : ISubjectSource
    {
        public IEnumerable<ScheduleSubject> GetSubjects()
        {
            return OgeDataFile.ReadRecords("Subjects.txt")
                .Select(r => new ScheduleSubject(int.Parse(r[0]), r[1].Trim(),
                    (SubjectType)Enum.Parse(typeof(SubjectType), r[2].Trim())))
                .ToList();
        }
    }
}
