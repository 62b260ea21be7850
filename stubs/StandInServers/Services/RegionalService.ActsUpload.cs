// Stand-in for the regional centre's (РЦОИ) RegionService.svc: whether a station reported "all packages sent"
// for an exam date, which the acts upload page asks before offering the status of the packages.
using System;
using System.Linq;

namespace StandInServers.Services
{
    public partial class RegionalService
    {
        /// <summary>The moment РЦОИ learnt that all packages were sent, or null.</summary>
        public DateTime? GetClientCompleteState(Guid stationId, DateTime examDate)
        {
            return _standIn.Store.Read(s => s.StationCompletes.FirstOrDefault(c => c.StationId == stationId && c.ExamDate == examDate.Date)?.CompleteDate);
        }
    }
}
