/*
 * Plain argument object, not a data contract, grouping what a reserve key request needs: exam
 * date, region, station, subject, auditorium and position codes, the request type and two counts.
 */
using Evvetia.Common.Infrastructure.Enums;

namespace ClientConnectors.Entities
{
    public class ReserveKeyArgs
    {
        public int SubjectCode { get; set; }

        public int AuditoriumCode { get; set; }

        public int PositionCode { get; set; }

        public int IKCount { get; set; }

        public KeyRequestType RequestType { get; set; }

        public int Dbo2Count { get; set; }

        public System.DateTime ExamDate { get; set; }

        public int RegionCode { get; set; }

        public int StationCode { get; set; }
    }
}
