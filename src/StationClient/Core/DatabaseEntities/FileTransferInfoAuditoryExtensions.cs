/*
 * Converts auditory data in two directions. FileTransferInfoAuditory is mapped to
 * HeaderAuditoryDto, where ExpectedParticipants becomes ParticipantsCount. Package objects are
 * mapped to FileTransferInfoAuditory by dispatching on their runtime type: paper packages get
 * counts of scanned documents by barcode type, while voice and KEGE packages only carry WorksCount
 * and participant count. Both collection overloads use Select, so results are computed lazily each
 * time they are enumerated.
 */
using Data.Transfer.Enities;
using Evvetia.Common.Infrastructure.Enums;
using RegionService.Infrastructure.Dto;
using System.Collections.Generic;
using System.Linq;

namespace StationClient.Core.DatabaseEntities
{
    public static class FileTransferInfoAuditoryExtensions
    {
        public static IEnumerable<HeaderAuditoryDto> ToDto(this IEnumerable<FileTransferInfoAuditory> items)
        {
            return items.Select(x => x.ToDto());
        }

        public static HeaderAuditoryDto ToDto(this FileTransferInfoAuditory item)
        {
            return new HeaderAuditoryDto
            {
                AuditoryCode = item.AuditoryCode,
                AuditoryName = item.AuditoryName,
                RegistrationBlanks = item.RegistrationBlanks,
                Blank1Count = item.Blank1Count,
                Blank2Sh1Count = item.Blank2Sh1Count,
                Blank2Sh2Count = item.Blank2Sh2Count,
                DopCount = item.DopCount,
                VedomostCount = item.VedomostCount,
                FormsCount = item.FormsCount,
                BadFormatCount = item.BadFormatCount,
                ParticipantsCount = item.ExpectedParticipants,
                ParticipantsCountCorrection = item.ExpectedParticipantsCorrection,
                Absent = item.Absent,
                Violation = item.Violation,
                Aborted = item.Aborted,
                Comment = item.Comment,
            };
        }

        public static IEnumerable<FileTransferInfoAuditory> ToDto(this IEnumerable<IAuditoryPackage> items, List<AuditoriumExam> auditoriumExams)
        {
            return items.Select(x =>
            {
                // Takes the first exam whose AuditoriumCode equals the package's code, or null if
                // none matches.
                var auditoriumExam = auditoriumExams.FirstOrDefault(a => a.AuditoriumCode == x.AuditoryCode);

                switch (x)
                {
                    case AuditoryPackage a:
                        return a.ToDto(auditoriumExam);

                    case VoiceAuditoryPackage v:
                        return v.ToDto(auditoriumExam);

                    case KegeAuditoryPackage k:
                        return k.ToDto(auditoriumExam);

                    // Package types other than the three handled ones produce a null element, so
                    // consumers of this sequence must expect nulls.
                    default:
                        return null;
                }
            });
        }

        public static FileTransferInfoAuditory ToDto(this AuditoryPackage item, AuditoriumExam auditoriumExam = null)
        {
            return new FileTransferInfoAuditory
            {
                AuditoryCode = item.AuditoryCode,
                AuditoryName = item.AuditoryCode == 7777 ? "Штаб" : item.AuditoryCode.ToString("0000"),
                RegistrationBlanks = item.ScanDocuments.Count(z => z.DocType.HasFlag(BlankBarcodeType.RegistrationBlank) || z.DocType.HasFlag(BlankBarcodeType.EVVETIARegistration)),
                Blank1Count = item.ScanDocuments.Count(z => z.DocType.HasFlag(BlankBarcodeType.Blank1)),
                Blank2Sh1Count = item.ScanDocuments.Count(z => z.DocType.HasFlag(BlankBarcodeType.Blank2Sh1)),
                Blank2Sh2Count = item.ScanDocuments.Count(z => z.DocType.HasFlag(BlankBarcodeType.Blank2Sh2)),
                DopCount = item.ScanDocuments.Count(z => z.DocType.HasFlag(BlankBarcodeType.DopList)),
                VedomostCount = item.ScanDocuments.Count(z => z.DocType.HasFlag(BlankBarcodeType.Vedomost)),
                FormsCount = item.ScanDocuments.Count(z => BlankBarcodeType.FormsMask.HasFlag(z.DocType & ~BlankBarcodeType.BadFormat)),
                BadFormatCount = item.ScanDocuments.Count(z => z.DocType.HasFlag(BlankBarcodeType.BadFormat)),
                ExpectedParticipants = item.ParticipantCount,
                Absent = item.Absence <= 0 ? (int?)null : item.Absence,
                Violation = item.Deleted <= 0 ? (int?)null : item.Deleted,
                Aborted = item.Aborted <= 0 ? (int?)null : item.Aborted
            };
        }

        public static FileTransferInfoAuditory ToDto(this KegeAuditoryPackage item, AuditoriumExam auditoriumExam = null)
        {
            return new FileTransferInfoAuditory
            {
                AuditoryCode = item.AuditoryCode,
                AuditoryName = item.AuditoryCode.ToString("0000"),
                RegistrationBlanks = item.WorksCount,
                ExpectedParticipants = item.ParticipantCount.GetValueOrDefault(0),
            };
        }

        public static FileTransferInfoAuditory ToDto(this VoiceAuditoryPackage item, AuditoriumExam auditoriumExam = null)
        {
            return new FileTransferInfoAuditory
            {
                AuditoryCode = item.AuditoryCode,
                AuditoryName = item.AuditoryCode.ToString("0000"),
                RegistrationBlanks = item.WorksCount,
                ExpectedParticipants = item.ParticipantCount.GetValueOrDefault(0),
            };
        }
    }
}
