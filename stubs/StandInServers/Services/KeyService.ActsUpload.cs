// Stand-in for the federal portal's KeyService.svc: the exam statuses a station sends and cancels, the acts,
// journals and protocols it sends and deletes, and what the acts upload page reads back.
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Extension;
using Evvetia.ProtocolEntities;
using Evvetia.ProtocolEntities.Acts;
using Evvetia.ProtocolEntities.Enums;

namespace StandInServers.Services
{
    public partial class KeyService
    {
        /// <summary>Status 2 closes the technical readiness control; main acts are refused after it.</summary>
        private const int ControlTechPrepareStatus = 2;

        /// <summary>The statuses of the exam point monitoring; each is its own bit.</summary>
        private static readonly ExamStatusEntities[] ExamStatuses =
        {
            new ExamStatusEntities { Id = 1, Status = "Техническая подготовка завершена" },
            new ExamStatusEntities { Id = ControlTechPrepareStatus, Status = "Контроль технической готовности завершён" },
            new ExamStatusEntities { Id = 4, Status = "Сканирование в ППЭ начато" },
            new ExamStatusEntities { Id = 8, Status = "Экзамены успешно начались" },
            new ExamStatusEntities { Id = 16, Status = "Экзамены завершены" },
            new ExamStatusEntities { Id = 32, Status = "Сканирование в ППЭ завершено" },
            new ExamStatusEntities { Id = 64, Status = "Все пакеты с ответами участников переданы в РЦОИ" },
            new ExamStatusEntities { Id = 128, Status = "Начат 4 тур устной части" }
        };

        public ExamStatusEntities[] GetExamStatuses() => ExamStatuses;

        private bool IsStation(State s, int regionCode, int stationCode) =>
            s.Station.RegionCode == regionCode && s.Station.StationCode == stationCode;

        private static bool Of(SentStatus x, int regionCode, int stationCode, DateTime examDate) =>
            x.RegionCode == regionCode && x.StationCode == stationCode && x.ExamDate == examDate.Date;

        private static bool Of(SentReport x, int regionCode, int stationCode, DateTime examDate) =>
            x.RegionCode == regionCode && x.StationCode == stationCode && x.ExamDate == examDate.Date;

        /// <summary>
        /// A status can be sent for an exam date of the seeded station once; sent again only after it is cancelled.
        /// </summary>
        public void SendExamStatus(int regionCode, int stationCode, DateTime examDate, int[] statuses, string fio)
        {
            _standIn.Store.Change(s =>
            {
                if (!IsStation(s, regionCode, stationCode) || !s.ExamDates.Contains(examDate.Date))
                {
                    throw new FaultException($"ППЭ {regionCode:00} {stationCode:0000} не проводит экзамен {examDate:dd.MM.yyyy}");
                }
                if (string.IsNullOrWhiteSpace(fio) || statuses == null || statuses.Length == 0)
                {
                    throw new FaultException("Не указаны статусы или ФИО передающего");
                }
                var sent = s.SentStatuses.Where(x => Of(x, regionCode, stationCode, examDate) && !x.IsCancel).Select(x => x.StatusId);
                var wrong = statuses.Where(id => ExamStatuses.All(x => x.Id != id) || sent.Contains(id)).ToArray();
                if (wrong.Any())
                {
                    throw new FaultException($"Статусы {string.Join(", ", wrong)} неизвестны или уже переданы");
                }
                var now = DateTime.Now;
                s.SentStatuses.AddRange(statuses.Distinct().Select(id => new SentStatus
                {
                    RegionCode = regionCode,
                    StationCode = stationCode,
                    ExamDate = examDate.Date,
                    StatusId = id,
                    Fio = fio,
                    Sent = now
                }));
            });
        }

        public void CancelLastStatus(int regionCode, int stationCode, DateTime examDate)
        {
            _standIn.Store.Change(s =>
            {
                var last = s.SentStatuses.LastOrDefault(x => Of(x, regionCode, stationCode, examDate) && !x.IsCancel);
                if (last == null)
                {
                    throw new FaultException<UserError>(new UserError("Нет переданных статусов для отмены"), "Нет переданных статусов для отмены");
                }
                last.IsCancel = true;
            });
        }

        public StatusHistory[] GetStatusHistory(int regionCode, int stationCode, DateTime examDate)
        {
            return _standIn.Store.Read(s => s.SentStatuses.Where(x => Of(x, regionCode, stationCode, examDate))
                .Select(x => new StatusHistory
                {
                    StatusName = ExamStatuses.FirstOrDefault(e => e.Id == x.StatusId)?.Status,
                    Fio = x.Fio,
                    CreateDate = x.Sent,
                    StartDateTime = x.Sent,
                    LastDateTime = x.Sent,
                    IsCancel = x.IsCancel
                }).ToArray());
        }

        /// <summary>
        /// Every status is available; those sent and not cancelled are disabled. The last status is the last one
        /// not cancelled. The ranges span the acts, and the journals and protocols, in the upload history.
        /// </summary>
        public UploadDataEntities GetUploadData(int regionCode, int stationCode, DateTime examDate)
        {
            return _standIn.Store.Read(s =>
            {
                var sent = s.SentStatuses.Where(x => Of(x, regionCode, stationCode, examDate) && !x.IsCancel).ToList();
                var reports = s.SentReports.Where(x => Of(x, regionCode, stationCode, examDate) && x.Deleted == null && !x.Replaced).ToList();
                var acts = reports.Where(x => x.IsAct).Select(x => x.Sent).ToList();
                var protocols = reports.Where(x => !x.IsAct).Select(x => x.Sent).ToList();
                return new UploadDataEntities
                {
                    ExamDate = examDate.Date,
                    Fio = sent.LastOrDefault()?.Fio,
                    AvalibleStatuses = ExamStatuses.Select(x => x.Id).ToArray(),
                    DisableStatuses = sent.Select(x => x.StatusId).Distinct().ToArray(),
                    LastStatuses = sent.LastOrDefault()?.StatusId,
                    UploadActsMin = acts.DefaultIfEmpty(DateTime.MinValue).Min(),
                    UploadActsMax = acts.DefaultIfEmpty(DateTime.MinValue).Max(),
                    UploadProtocolsMin = protocols.DefaultIfEmpty(DateTime.MinValue).Min(),
                    UploadProtocolsMax = protocols.DefaultIfEmpty(DateTime.MinValue).Max()
                };
            });
        }

        /// <summary>
        /// Kept when the checksum matches the bytes and the report is of the seeded station on one of its exam
        /// dates; otherwise false. A new act replaces the earlier acts of the same computer, kind and subject.
        /// </summary>
        public bool SendAct(BaseReport baseReportDto, string fileName, string decriptedHash, byte[] data)
        {
            var ok = true;
            _standIn.Store.Change(s =>
            {
                if (baseReportDto == null || data == null || data.GetMd5Hash() != decriptedHash
                    || !IsStation(s, baseReportDto.RegionCode, baseReportDto.StationCode) || !s.ExamDates.Contains(baseReportDto.ExamDate.Date))
                {
                    ok = false;
                    return;
                }
                var report = new SentReport
                {
                    Id = s.SentReports.Select(x => x.Id).DefaultIfEmpty().Max() + 1,
                    RegionCode = baseReportDto.RegionCode,
                    StationCode = baseReportDto.StationCode,
                    ExamDate = baseReportDto.ExamDate.Date,
                    ReportTypes = baseReportDto.ReportTypes,
                    IsAct = baseReportDto is ActReport,
                    SubjectCode = baseReportDto.SubjectCode,
                    SubjectName = baseReportDto.SubjectName,
                    AuditoryCode = baseReportDto.AuditoryCode,
                    PositionNumber = baseReportDto.PositionNumber,
                    IsReserve = baseReportDto.IsReserve,
                    ComputerUniqueHash = baseReportDto.ComputerUniqueHash,
                    Place = (baseReportDto as ActReport)?.Place,
                    FileName = fileName,
                    Hash = decriptedHash,
                    Sent = DateTime.Now
                };
                if (report.IsAct)
                {
                    foreach (var earlier in s.SentReports.Where(x => x.IsAct && x.Deleted == null && Of(x, report.RegionCode, report.StationCode, report.ExamDate)
                        && x.ComputerUniqueHash == report.ComputerUniqueHash && StationTypeOf(x.ReportTypes) == StationTypeOf(report.ReportTypes)
                        && x.SubjectCode == report.SubjectCode))
                    {
                        earlier.Replaced = true;
                    }
                }
                var folder = Path.Combine(_standIn.Store.Folder, "acts");
                Directory.CreateDirectory(folder);
                File.WriteAllBytes(Path.Combine(folder, report.Id + ".dat"), data);
                s.SentReports.Add(report);
            });
            return ok;
        }

        private static StationType StationTypeOf(ReportTypes reportTypes) => (StationType)reportTypes.GetCustom();

        /// <summary>Only a file the portal has not taken into monitoring yet can be deleted; all of them here.</summary>
        public void DeleteUploadData(int uploadDataId, string computerUniqueHash)
        {
            _standIn.Store.Change(s =>
            {
                var report = s.SentReports.FirstOrDefault(x => x.Id == uploadDataId && x.Deleted == null && !x.Replaced);
                if (report == null)
                {
                    throw new FaultException($"Файл {uploadDataId} не найден");
                }
                report.Deleted = DateTime.Now;
                report.DeletedBy = computerUniqueHash;
                File.Delete(Path.Combine(_standIn.Store.Folder, "acts", report.Id + ".dat"));
            });
        }

        /// <summary>MD5 of every file sent for the date, deleted and replaced ones included.</summary>
        public string[] GetUploadedBaseReport(int regionCode, int stationCode, DateTime examDate)
        {
            return _standIn.Store.Read(s => s.SentReports.Where(x => Of(x, regionCode, stationCode, examDate)).Select(x => x.Hash).ToArray());
        }

        /// <summary>
        /// One row per computer, kind of station, subject and reserve flag: its last act and its last journal or
        /// protocol. Only a row of no subject (a station of the whole exam point) counts as seated, the stand-in
        /// keeping no seating of auditoriums; a row has passed the readiness control when that status was sent and
        /// not cancelled.
        /// </summary>
        public UploadHistory[] GetUploadedHistory(int regionCode, int stationCode, DateTime examDate)
        {
            return _standIn.Store.Read(s =>
            {
                var controlComplete = s.SentStatuses.Any(x => Of(x, regionCode, stationCode, examDate) && !x.IsCancel && x.StatusId == ControlTechPrepareStatus);
                return s.SentReports.Where(x => Of(x, regionCode, stationCode, examDate) && x.Deleted == null && !x.Replaced)
                    .GroupBy(x => new { x.ComputerUniqueHash, StationType = StationTypeOf(x.ReportTypes), x.SubjectCode, x.IsReserve })
                    .Select(g =>
                    {
                        var act = g.LastOrDefault(x => x.IsAct);
                        var protocol = g.LastOrDefault(x => !x.IsAct);
                        var head = act ?? protocol;
                        return new UploadHistory
                        {
                            SubjectCode = head.SubjectCode,
                            SubjectName = head.SubjectName,
                            SeatingDate = head.ExamDate,
                            AuditoriumCode = head.AuditoryCode,
                            AuditoriumName = head.AuditoryCode.ToString("0000"),
                            IsSeating = head.SubjectCode == 0,
                            IsReserve = head.IsReserve,
                            StationType = g.Key.StationType,
                            PositionNumber = head.PositionNumber,
                            ComputerUniqueHash = head.ComputerUniqueHash,
                            Place = head.Place,
                            ExamDate = head.ExamDate,
                            IsControlTechPrepareComplete = controlComplete,
                            ActUploded = act?.Sent,
                            ActUploadedDataId = act?.Id,
                            ActUplodeState = act == null ? (UploadedDataStatus?)null : UploadedDataStatus.NotUploaded,
                            ProtocolUploded = protocol?.Sent,
                            ProtocolUploadedDataId = protocol?.Id,
                            ProtocolUplodeState = protocol == null ? (UploadedDataStatus?)null : UploadedDataStatus.NotUploaded
                        };
                    }).ToArray();
            });
        }

        public SoftVersionDto[] GetVersions() => _standIn.Store.Read(s => s.SoftVersions.ToArray());

        public CertificateInfo[] GetAppointedCertificates(int regionCode, int subjectCode, DateTime examDate, int stationCode)
        {
            return _standIn.Store.Read(s => s.AppointedCertificates
                .Where(x => x.RegionCode == regionCode && x.StationCode == stationCode && x.SubjectCode == subjectCode && x.ExamDate.Date == examDate.Date)
                .Select(x => new CertificateInfo { SerialNumber = x.SerialNumber, Thumbprint = x.Thumbprint, RegNumber = x.RegNumber })
                .ToArray());
        }

        /// <summary>The station's packages of the kind asked (FullPackages.svc's), of the date asked or of every date.</summary>
        public FullPackagesResult<FullPackageDto[]> GetFullPackageDto(FullPackageArgument argument)
        {
            return FullPackagesResult<FullPackageDto[]>.OK(FullPackagesService.All(_standIn.Store)
                .Where(x => x.RegionCode == argument.RegionCode && x.StationCode == argument.StationCode && x.Type == argument.FullPackageType
                    && (argument.ExamDate == null || x.ExamDate == argument.ExamDate.Value.Date))
                .Select(FullPackagesService.ToDto)
                .ToArray());
        }
    }
}
