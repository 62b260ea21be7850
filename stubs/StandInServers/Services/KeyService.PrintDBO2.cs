// Stand-in for the federal portal's KeyService.svc: the DBO No. 2 operations (sheet numbers, the portal's
// information, statistics and print verdicts), answered from the stand-in's state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common.Infrastructure.Enums.Common;
using Scheduler.Core.Enums;

namespace StandInServers.Services
{
    public partial class KeyService
    {
        /// <summary>
        /// Issues blankCount EAN-13 numbers of the kind: "23", the region code, the kind's code
        /// (000 standard, 014 Chinese, 003 physics), a serial running per region and kind, and the
        /// check digit. Gives the wave and the issue's id; while issuing is suspended, or for a kind
        /// that is not issued, gives no numbers and no issue.
        /// </summary>
        public IEnumerable<string> GetDboNumbers(int regionCode, int stationCode, int blankCount, BlankKind blankType, ref int blankTypeWave, ref int dboStatisticId)
        {
            CheckStation(regionCode, stationCode);
            var numbers = new List<string>();
            int wave = 0, id = 0;
            _standIn.Store.Change(s =>
            {
                wave = s.DboWave;
                var active = blankType == BlankKind.China ? s.DboActiveChina : blankType == BlankKind.Phys ? s.DboActivePhysics : true;
                if (wave == 0 || !active || blankCount <= 0)
                    return;
                var issued = s.DboIssues.Where(i => i.RegionCode == regionCode && i.BlankType == blankType).Sum(i => i.Numbers.Count);
                if (issued + blankCount > 99999)
                    throw new FaultException("Номера ДБО№2 этого вида для региона исчерпаны.");
                for (var serial = issued + 1; serial <= issued + blankCount; serial++)
                    numbers.Add(Ean13($"23{regionCode:00}{KindCode(blankType):000}{serial:00000}"));
                id = s.DboIssues.Select(i => i.Id).DefaultIfEmpty().Max() + 1;
                s.DboIssues.Add(new DboIssue
                {
                    Id = id,
                    RegionCode = regionCode,
                    StationCode = stationCode,
                    RequestDate = DateTime.Now,
                    BlankType = blankType,
                    Numbers = numbers
                });
            });
            blankTypeWave = wave;
            dboStatisticId = id;
            return numbers;
        }

        /// <summary>
        /// Whether issuing goes on and what the station has been issued; the Chinese and physics
        /// kinds as the state has them.
        /// </summary>
        public string GetDboInformation(int regionCode, int stationCode, ref bool activeChina, ref bool activePhysics)
        {
            CheckStation(regionCode, stationCode);
            bool china = false, physics = false;
            var text = _standIn.Store.Read(s =>
            {
                china = s.DboActiveChina;
                physics = s.DboActivePhysics;
                var issues = StationIssues(s, regionCode, stationCode).ToList();
                int Count(DboStatisticsStatus status) => issues.Where(i => i.PrintStatus == status).Sum(i => i.Numbers.Count);
                return (s.DboWave == 0 ? "Выдача номеров ДБО№2 приостановлена." : "Выдача номеров ДБО№2 открыта.")
                       + $" Получено станцией номеров: {issues.Sum(i => i.Numbers.Count)} (напечатано: {Count(DboStatisticsStatus.Printed)},"
                       + $" брак: {Count(DboStatisticsStatus.Discarded)}, без отметки: {Count(DboStatisticsStatus.None)}).";
            });
            activeChina = china;
            activePhysics = physics;
            return text;
        }

        /// <summary>The station's issues, the latest first.</summary>
        public IEnumerable<DboBlankStatisticItem> GetDboStatistics(int regionCode, int stationCode)
        {
            CheckStation(regionCode, stationCode);
            return _standIn.Store.Read(s => StationIssues(s, regionCode, stationCode)
                .OrderByDescending(i => i.Id)
                .Select(i => new DboBlankStatisticItem
                {
                    DboBlankStatisticId = i.Id,
                    RequestDate = i.RequestDate,
                    BlankCount = i.Numbers.Count,
                    Numbers = string.Join(", ", i.Numbers),
                    BlankType = i.BlankType,
                    PrintStatus = i.PrintStatus
                })
                .ToList());
        }

        public void SetDboStatisticStatus(int dboStatisticId, DboStatisticsStatus status)
        {
            _standIn.Store.Change(s =>
            {
                var issue = s.DboIssues.FirstOrDefault(i => i.Id == dboStatisticId)
                            ?? throw new FaultException($"Выдача номеров ДБО№2 с Id = {dboStatisticId} не найдена.");
                issue.PrintStatus = status;
            });
        }

        public ExamType GetExamType() => _standIn.Store.Read(s => s.DboExamType);

        private static IEnumerable<DboIssue> StationIssues(State s, int regionCode, int stationCode)
        {
            return s.DboIssues.Where(i => i.RegionCode == regionCode && i.StationCode == stationCode);
        }

        private static int KindCode(BlankKind kind) => kind == BlankKind.China ? 14 : kind == BlankKind.Phys ? 3 : 0;

        /// <summary>The twelve digits with the EAN-13 check digit added.</summary>
        private static string Ean13(string digits)
        {
            var sum = digits.Select((c, i) => (c - '0') * (i % 2 == 0 ? 1 : 3)).Sum();
            return digits + (10 - sum % 10) % 10;
        }
    }
}
