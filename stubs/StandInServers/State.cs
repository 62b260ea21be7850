// Stand-in for the federal portal and regional centre (РЦОИ) servers: what they keep, as plain classes
// saved to state.json in the data folder.
using System;
using System.Collections.Generic;
using Scheduler.Core.Enums;

namespace StandInServers
{
    /// <summary>
    /// Everything the stand-in servers know. Seeded from seed.json; operations that change it go
    /// through Store.Change, which saves it. Page operations add their lists in a partial part.
    /// </summary>
    public partial class State
    {
        public Region Region { get; set; }

        public Station Station { get; set; }

        /// <summary>Exam type the portal serves; the client refuses a portal of another type.</summary>
        public ExamType PortalType { get; set; }

        public bool OldVersionMode { get; set; }

        /// <summary>Failed checks of the main address after which the client tries the reserve one.</summary>
        public int ReconnectAttemptCount { get; set; }

        public List<DateTime> ExamDates { get; set; } = new List<DateTime>();

        public List<Exam> Exams { get; set; } = new List<Exam>();

        /// <summary>Reserve address checks the stations reported (LogCheckReserveConnection).</summary>
        public List<ReserveCheck> ReserveChecks { get; set; } = new List<ReserveCheck>();
    }

    public class Region
    {
        public int Code { get; set; }

        public string Name { get; set; }
    }

    public class Station
    {
        public int RegionCode { get; set; }

        public int StationCode { get; set; }

        public string Name { get; set; }

        public int ComputerCount { get; set; }
    }

    public class Exam
    {
        public int GlobalId { get; set; }

        public int SubjectCode { get; set; }

        public string SubjectName { get; set; }

        public DateTime Date { get; set; }
    }

    public class ReserveCheck
    {
        public string Uri { get; set; }

        public int RegionCode { get; set; }

        public int StationCode { get; set; }

        public DateTime CheckDateTime { get; set; }
    }
}
