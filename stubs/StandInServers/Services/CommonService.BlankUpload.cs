// Stand-in for the federal portal's CommonService.svc: the station's seating on an exam date.
using System;
using System.Linq;
using ClientConnectors.DataContracts.Federal;

namespace StandInServers.Services
{
    public partial class CommonService
    {
        /// <summary>
        /// Each auditorium of each exam held on that date at the seeded station; nothing for another station.
        /// </summary>
        public AuditoriumExamsDto[] GetAuditoriumExams(int regionCode, int stationCode, DateTime examDate)
        {
            return _standIn.Store.Read(s =>
                s.Station.RegionCode != regionCode || s.Station.StationCode != stationCode
                    ? new AuditoriumExamsDto[0]
                    : s.Exams.Where(e => e.Date.Date == examDate.Date)
                        .SelectMany(e => s.Seatings.Where(a => a.ExamGlobalId == e.GlobalId).Select(a => new AuditoriumExamsDto
                        {
                            RegionCode = regionCode,
                            StationCode = stationCode,
                            ExamGlobalID = e.GlobalId,
                            ExamDate = e.Date,
                            SubjectCode = e.SubjectCode,
                            SubjectName = e.SubjectName,
                            AuditoriumCode = a.AuditoriumCode,
                            AuditoriumName = a.AuditoriumCode.ToString("0000"),
                            ParticipantCount = a.ParticipantCount,
                            PlacesCount = a.PlacesCount
                        }))
                        .ToArray());
        }
    }
}
