// Stand-in for the federal portal (KeyService.svc): what it keeps for the DBO No. 2 page, the additional
// answer sheets it issues numbers for and the stations' print verdicts.
using System;
using System.Collections.Generic;
using Evvetia.Common.Infrastructure.Enums.Common;
using Scheduler.Core.Enums;

namespace StandInServers
{
    public partial class State
    {
        /// <summary>
        /// Wave of the sheets issued: 0 issuing suspended, 1 recognition sheets of a new wave,
        /// 2 additional answer sheets.
        /// </summary>
        public int DboWave { get; set; } = 2;

        /// <summary>Whether Chinese-language sheets are issued.</summary>
        public bool DboActiveChina { get; set; } = true;

        /// <summary>Whether physics sheets are issued.</summary>
        public bool DboActivePhysics { get; set; } = true;

        /// <summary>Exam type of the sheets (GetExamType).</summary>
        public ExamType DboExamType { get; set; } = ExamType.OGE2;

        /// <summary>Every issue of numbers, in order.</summary>
        public List<DboIssue> DboIssues { get; set; } = new List<DboIssue>();
    }

    /// <summary>One issue of sheet numbers to a station and the station's verdict on its print.</summary>
    public class DboIssue
    {
        public int Id { get; set; }

        public int RegionCode { get; set; }

        public int StationCode { get; set; }

        public DateTime RequestDate { get; set; }

        public BlankKind BlankType { get; set; }

        public List<string> Numbers { get; set; } = new List<string>();

        public DboStatisticsStatus PrintStatus { get; set; }
    }
}
