// Stand-in for the federal portal's FullPackages.svc: the full packages page's operations (list, chunks,
// statuses, the PDF archive's password) over the packages of State.FullPackages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;
using Evvetia.Extension;
using ICSharpCode.SharpZipLib.Zip;
using iTextSharp.text;
using iTextSharp.text.pdf;
using RegionService.Infrastructure.Dto;
using RegionService.Infrastructure.Enums;

namespace StandInServers.Services
{
    /// <summary>
    /// A package the portal has (Loaded) is sent in chunks; the station reports Download, then
    /// OnClient, then Saved. A chunk asked for a package in any other state is the station asking for
    /// it again: it waits (WaitingLoad, no chunk), is listed so once, and is ready again (Loaded) by the
    /// next listing.
    /// </summary>
    public partial class FullPackagesService
    {
        public const string FolderName = "fullpackages";

        public const int ChunkSize = 64 * 1024;

        public FullPackagesResult<FullPackageDto[]>[] GetPackageDto(FullPackageArgument argument)
        {
            if (!IsStation(argument))
            {
                return new[] { FullPackagesResult<FullPackageDto[]>.Error(FullPackageResult.PaperIdNotFound) };
            }
            FullPackageDto[] packages = null;
            _standIn.Store.Change(state =>
            {
                var own = Packages(state, _standIn.Store.Folder).Where(x => x.RegionCode == argument.RegionCode && x.StationCode == argument.StationCode
                                                     && (argument.ExamDate == null || x.ExamDate == argument.ExamDate.Value.Date)).ToList();
                packages = own.Select(ToDto).ToArray();
                foreach (var package in own.Where(x => x.Status == FullPackageStatuses.WaitingLoad))
                {
                    package.Status = FullPackageStatuses.Loaded;
                    package.LastModifydDate = DateTime.Now;
                }
            });
            // One answer per exam date.
            return packages.GroupBy(x => x.ExamDate).OrderBy(x => x.Key)
                .Select(x => FullPackagesResult<FullPackageDto[]>.OK(x.ToArray())).ToArray();
        }

        /// <summary>
        /// The bytes from lastDownloadedChunk on, at most ChunkSize; none when it is past the end or
        /// below zero (the station has it all). Null for an unknown package or one not sent now.
        /// </summary>
        public TransferChunkDto GetFileChunk(FullPackageArgument argument, long lastDownloadedChunk)
        {
            var package = Find(argument);
            if (package == null)
            {
                return null;
            }
            if (package.Status != FullPackageStatuses.Loaded && package.Status != FullPackageStatuses.Downloading)
            {
                Change(argument, FullPackageStatuses.WaitingLoad);
                return null;
            }
            var data = new byte[0];
            if (lastDownloadedChunk >= 0 && lastDownloadedChunk < package.Length)
            {
                data = StandIn.ReadChunk(FilePath(package), lastDownloadedChunk, ChunkSize);
            }
            var last = lastDownloadedChunk < 0 || lastDownloadedChunk + data.Length >= package.Length;
            return new TransferChunkDto
            {
                TransferData = data,
                State = last ? TransferFileToPpeStatus.Send : TransferFileToPpeStatus.InProgress
            };
        }

        public FullPackageResult ChangeStatus(FullPackageArgument argument, FullPackageStatuses status)
        {
            if (!IsStation(argument))
            {
                return FullPackageResult.UnknownStationCode;
            }
            if (Find(argument) == null)
            {
                throw new FaultException($"Пакет {argument.FullPackageNumber} не найден");
            }
            Change(argument, status);
            return FullPackageResult.Success;
        }

        public PdfArchivesDto GetPdfArchivesDto(int packageId)
        {
            var package = All(_standIn.Store).FirstOrDefault(x => x.Number == packageId && x.Type == FullPackageType.Pdf);
            if (package == null)
            {
                throw new FaultException($"Архив {packageId} не найден");
            }
            return new PdfArchivesDto { FileName = package.FileName, Password = package.Password };
        }

        private bool IsStation(FullPackageArgument argument)
        {
            return _standIn.Store.Read(state => state.Station != null && state.Station.RegionCode == argument.RegionCode
                                                && state.Station.StationCode == argument.StationCode);
        }

        /// <summary>The station's package of that number, or null.</summary>
        private FullPackage Find(FullPackageArgument argument)
        {
            return All(_standIn.Store).FirstOrDefault(x => x.Number == argument.FullPackageNumber
                && x.RegionCode == argument.RegionCode && x.StationCode == argument.StationCode);
        }

        private void Change(FullPackageArgument argument, FullPackageStatuses status)
        {
            _standIn.Store.Change(state =>
            {
                var package = Packages(state, _standIn.Store.Folder).Single(x => x.Number == argument.FullPackageNumber);
                package.Status = status;
                package.LastModifydDate = DateTime.Now;
            });
        }

        private string FilePath(FullPackage package) => Path.Combine(_standIn.Store.Folder, FolderName, package.FileName);

        /// <summary>The packages of the store (seeded on first use), as a list of their own.</summary>
        public static List<FullPackage> All(Store store)
        {
            if (store.Read(state => state.FullPackages == null))
            {
                store.Change(state => Packages(state, store.Folder));
            }
            return store.Read(state => state.FullPackages.ToList());
        }

        internal static FullPackageDto ToDto(FullPackage package)
        {
            return new FullPackageDto
            {
                FullPackageType = package.Type,
                Number = package.Number,
                RegionCode = package.RegionCode,
                StationCode = package.StationCode,
                ExamDate = package.ExamDate,
                SubjectCode = package.SubjectCode,
                SubjectName = package.SubjectName,
                PackageCount = 1,
                PackageHash = package.Hash,
                PackagePath = FolderName + "/" + package.FileName,
                FileLength = package.Length,
                Status = package.Status,
                CreateDate = package.CreateDate,
                LastModifydDate = package.LastModifydDate
            };
        }

        /// <summary>
        /// The packages, seeded on first use: for each exam of the seeded station an internet package
        /// (a zip of the exam's materials) and a reserve PDF archive (a zip with AES-256 and its own
        /// password holding a small PDF), their files written to fullpackages/.
        /// </summary>
        private static List<FullPackage> Packages(State state, string dataFolder)
        {
            if (state.FullPackages != null)
            {
                return state.FullPackages;
            }
            var folder = Directory.CreateDirectory(Path.Combine(dataFolder, FolderName)).FullName;
            var packages = new List<FullPackage>();
            var number = 100;
            foreach (var exam in state.Exams.OrderBy(x => x.Date).ThenBy(x => x.GlobalId))
            {
                var name = $"{state.Station.RegionCode}_{state.Station.StationCode}_{exam.Date:yyyyMMdd}_{exam.SubjectCode:00}";
                foreach (var type in new[] { FullPackageType.Ipem, FullPackageType.Pdf })
                {
                    var package = new FullPackage
                    {
                        Number = ++number,
                        Type = type,
                        RegionCode = state.Station.RegionCode,
                        StationCode = state.Station.StationCode,
                        ExamDate = exam.Date.Date,
                        SubjectCode = exam.SubjectCode,
                        SubjectName = exam.SubjectName,
                        FileName = (type == FullPackageType.Pdf ? "PDF_" : "IP_") + name + ".zip",
                        Password = type == FullPackageType.Pdf ? Guid.NewGuid().ToString("N").Substring(0, 12) : null,
                        Status = FullPackageStatuses.Loaded,
                        CreateDate = DateTime.Now
                    };
                    var bytes = type == FullPackageType.Pdf
                        ? PdfArchive(package.Password, $"{exam.SubjectCode:00}_{exam.Date:yyyyMMdd}.pdf", Pdf(state, exam))
                        : InternetPackage(package.Number, exam);
                    File.WriteAllBytes(Path.Combine(folder, package.FileName), bytes);
                    package.Length = bytes.Length;
                    package.Hash = bytes.GetMd5Hash();
                    packages.Add(package);
                }
            }
            state.FullPackages = packages;
            return packages;
        }

        /// <summary>A zip of the exam's materials: a description and 200-400 KB of data.</summary>
        private static byte[] InternetPackage(int number, Exam exam)
        {
            var random = new Random(number);
            var data = new byte[200 * 1024 + random.Next(200 * 1024)];
            random.NextBytes(data);
            return Zip(null, new Dictionary<string, byte[]>
            {
                { "package.txt", Encoding.UTF8.GetBytes($"Интернет-пакет с ЭМ {number}: {exam.SubjectCode:00} {exam.SubjectName}, {exam.Date:dd.MM.yyyy}") },
                { $"em_{exam.SubjectCode:00}.bin", data }
            });
        }

        private static byte[] PdfArchive(string password, string name, byte[] pdf)
        {
            return Zip(password, new Dictionary<string, byte[]> { { name, pdf } });
        }

        private static byte[] Zip(string password, Dictionary<string, byte[]> files)
        {
            using (var memory = new MemoryStream())
            {
                using (var zip = new ZipOutputStream(memory))
                {
                    zip.Password = password;
                    foreach (var file in files)
                    {
                        zip.PutNextEntry(new ZipEntry(file.Key) { AESKeySize = password == null ? 0 : 256, DateTime = DateTime.Now });
                        zip.Write(file.Value, 0, file.Value.Length);
                        zip.CloseEntry();
                    }
                }
                return memory.ToArray();
            }
        }

        /// <summary>One page naming the station and the exam (Latin letters: the built-in font has no Cyrillic).</summary>
        private static byte[] Pdf(State state, Exam exam)
        {
            using (var memory = new MemoryStream())
            {
                var document = new Document(PageSize.A4);
                PdfWriter.GetInstance(document, memory);
                document.Open();
                document.Add(new Paragraph("OGE reserve exam materials", new Font(Font.HELVETICA, 18, Font.BOLD)));
                document.Add(new Paragraph($"Region {state.Station.RegionCode}, station {state.Station.StationCode}"));
                document.Add(new Paragraph($"Exam {exam.Date:dd.MM.yyyy}, subject {exam.SubjectCode:00}"));
                document.Close();
                return memory.ToArray();
            }
        }
    }
}
