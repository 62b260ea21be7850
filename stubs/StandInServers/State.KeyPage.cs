// Stand-in for the federal portal: what it keeps for the key page (station seats, reserve packs, keys
// given out), in the state.json of the data folder.
using System;
using System.Collections.Generic;
using System.Linq;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.ProtocolEntities.Enums;

namespace StandInServers
{
    public partial class State
    {
        /// <summary>
        /// Seats of the station's exams (GetPositionExams). A state without them gets, on first use,
        /// two auditoriums per exam, each with a print station at seat 1 and a reserve one at seat 2.
        /// </summary>
        public List<Seat> Seats { get; set; }

        /// <summary>Reserve packs left by exam date and subject; made with the seats, three each.</summary>
        public List<ReservePacks> ReservePacks { get; set; }

        /// <summary>The most individual kits (ИК) one reserve key request may ask for.</summary>
        public int MaxReserveIk { get; set; } = 5;

        /// <summary>Access keys given out: the main key of a date and the reserve keys.</summary>
        public List<IssuedKey> IssuedKeys { get; set; } = new List<IssuedKey>();

        public void EnsureSeats()
        {
            if (Seats != null && ReservePacks != null)
            {
                return;
            }
            Seats = Exams.SelectMany(e => new[] { 1, 2 }.SelectMany(auditorium => new[]
            {
                new Seat { ExamDate = e.Date, SubjectCode = e.SubjectCode, SubjectName = e.SubjectName, AuditoriumCode = auditorium, PositionNumber = 1, DataType = ReportTypes.ActPrintStation },
                new Seat { ExamDate = e.Date, SubjectCode = e.SubjectCode, SubjectName = e.SubjectName, AuditoriumCode = auditorium, PositionNumber = 2, IsReserve = true, DataType = ReportTypes.ReserveStation }
            })).ToList();
            ReservePacks = Exams.Select(e => new ReservePacks { ExamDate = e.Date, SubjectCode = e.SubjectCode, Count = 3 }).ToList();
        }

        /// <summary>
        /// Subjects a seat holds a key for: every print station once the main key of its date was
        /// given, and a seat given a reserve key.
        /// </summary>
        public int[] KeysOf(Seat seat)
        {
            return IssuedKeys
                .Where(k => k.ExamDate == seat.ExamDate)
                .Where(k => k.Kind == IssuedKey.Main ? !seat.IsReserve && k.SubjectCodes.Contains(seat.SubjectCode)
                    : k.AuditoriumCode == seat.AuditoriumCode && k.PositionNumber == seat.PositionNumber)
                .SelectMany(k => k.SubjectCodes)
                .Distinct()
                .ToArray();
        }
    }

    public class Seat
    {
        public DateTime ExamDate { get; set; }

        public int SubjectCode { get; set; }

        public string SubjectName { get; set; }

        public int AuditoriumCode { get; set; }

        public int PositionNumber { get; set; }

        public bool IsReserve { get; set; }

        /// <summary>ActPrintStation for a print station, ReserveStation or KegeReserveStation for reserve ones.</summary>
        public ReportTypes DataType { get; set; }

        /// <summary>The station computer: the same at a seat for every subject of the date.</summary>
        public string Hash => $"{ExamDate:yyyyMMdd}-{AuditoriumCode:0000}-{PositionNumber:00}";
    }

    public class ReservePacks
    {
        public DateTime ExamDate { get; set; }

        public int SubjectCode { get; set; }

        public int Count { get; set; }
    }

    public class IssuedKey
    {
        public const string Main = "main";
        public const string Reserve = "reserve";

        public string Kind { get; set; }

        public DateTime ExamDate { get; set; }

        public int[] SubjectCodes { get; set; }

        public int AuditoriumCode { get; set; }

        public int PositionNumber { get; set; }

        public KeyRequestType RequestType { get; set; }

        public int IkCount { get; set; }

        public int Dbo2Count { get; set; }

        public string Name { get; set; }

        /// <summary>The key file the station saves (.dat).</summary>
        public byte[] Data { get; set; }

        public DateTime Issued { get; set; }
    }
}
