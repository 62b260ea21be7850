/*
 * Contract for filling a schedule manager and for reading the lists of regions and subjects.
 */
using System.Collections.Generic;
using Scheduler.Core;
using Evvetia.DataTransfer;
using StationClient.Core.DatabaseEntities;

namespace StationClient.Core.DataInit
{
    public interface IScheduleLoaderService
    {
        void LoadSchedule(IScheduleManager scheduleManager);

        List<Region> GetRegions();

        List<Subject> GetSubjects();
    }
}
