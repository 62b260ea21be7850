/*
 * Reads regions and subjects from the schedule manager once, in the constructor, and caches them
 * as local Region and DTO Subject objects. Later calls return fresh lists built from that cache,
 * so schedule-manager changes after construction are not seen. LoadSchedule initializes the
 * datasource with a copy of the cached regions.
 */
using StationClient.Core.Core;
using StationClient.Core.DatabaseEntities;
using System.Collections.Generic;
using System.Linq;

namespace StationClient.Core.DataInit
{
    public class ScheduleLoaderService : IScheduleLoaderService
    {
        private readonly IStationDatasourceService _datasource;
        private readonly Scheduler.Core.IScheduleManager _scheduleManager;
        private readonly List<Region> Regions;
        private readonly List<Evvetia.DataTransfer.Subject> Subjects;

        public ScheduleLoaderService(IStationDatasourceService datasource, Scheduler.Core.IScheduleManager scheduleManager)
        {
            _datasource = datasource;
            _scheduleManager = scheduleManager;
            Regions = _scheduleManager.GetRegions().Select(x => new Region(x.RegionCode, x.RegionName)).ToList();
            Subjects = _scheduleManager.GetSubjects().Select(x => new Evvetia.DataTransfer.Subject(x.SubjectCode, x.SubjectName, x.SubjectType)).ToList();
        }
        public void LoadSchedule(Scheduler.Core.IScheduleManager scheduleManager)
        {
            _datasource.Initialize(GetRegions());
        }
        public List<Region> GetRegions()
        {
            // Returns a new list, so callers can add or remove items without touching the cache;
            // the Region objects themselves are shared.
            return Regions.ToList();
        }
        public List<Evvetia.DataTransfer.Subject> GetSubjects()
        {
            // Sorted by Code on every call; the cached list keeps the order the schedule manager
            // returned.
            return Subjects.OrderBy(c => c.Code).ToList();
        }
    }
}
