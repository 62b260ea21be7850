// Stand-in for the federal portal's InvocePackages.svc: the operations of the download EM page.
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.ServiceInterfaces;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;
using Evvetia.Entities.Packages;
using Evvetia.Extension;
using RegionService.Infrastructure.Dto;
using RegionService.Infrastructure.Enums;

namespace StandInServers.Services
{
    /// <summary>
    /// Package requests: a new one gets its package files at once (one reserve pack, or the asked
    /// numbers of packages of 5 and 15 kits) under invoices/&lt;number&gt;/&lt;package id&gt; in
    /// the data folder; its status is then what the station reports. A file invoice-&lt;number&gt;.cancel
    /// in the data folder is the operator's cancellation of that request.
    /// </summary>
    public partial class InvoicePackagesService
    {
        public const int PackageLength = 200 * 1024;

        public const int ChunkLength = 64 * 1024;

        public FullPackagesResult<InvoiceDto[]> GetInvoices(ClientConnectors.ServiceInterfaces.InvoicesArg arg)
        {
            ApplyCancellations();
            return _standIn.Store.Read(s =>
            {
                if (!IsStation(s, arg.RegionCode, arg.StationCode))
                {
                    return FullPackagesResult<InvoiceDto[]>.Error(FullPackageResult.UnknownStationCode);
                }
                return FullPackagesResult<InvoiceDto[]>.OK(s.Invoices
                    .Where(x => x.RegionCode == arg.RegionCode && x.StationCode == arg.StationCode)
                    .Where(x => arg.InvoiceStatus == null || x.Status == arg.InvoiceStatus)
                    .Select(x => ToDto(s, x))
                    .Where(x => arg.ExamDate == null || x.Exam.ExamDate == arg.ExamDate.Value.Date)
                    .ToArray());
            });
        }

        public FullPackageResult ChangeInvoiceSatatus(int invoceId, InvoiceInfoStatuses status)
        {
            ApplyCancellations();
            var changed = false;
            _standIn.Store.Change(s =>
            {
                // A canceled request keeps its status whatever the station reports.
                var invoice = s.Invoices.FirstOrDefault(x => x.Number == invoceId);
                if (invoice != null && invoice.Status != InvoiceInfoStatuses.Canceled)
                {
                    invoice.Status = status;
                    changed = true;
                }
            });
            return changed ? FullPackageResult.Ok : default(FullPackageResult);
        }

        /// <summary>
        /// Up to ChunkLength bytes of the package file from lastDownloadedChunk, the length the
        /// station has; null for a package it cannot have (unknown or canceled request).
        /// </summary>
        public TransferChunkDto GetFileChunk(int invoiceNumber, int packageNumber, int lastDownloadedChunk)
        {
            ApplyCancellations();
            var known = _standIn.Store.Read(s => s.Invoices.Any(x => x.Number == invoiceNumber && x.Status != InvoiceInfoStatuses.Canceled
                                                                     && x.Packages.Any(p => p.Id == packageNumber)));
            var file = PackageFile(invoiceNumber, packageNumber);
            if (!known || !File.Exists(file))
            {
                return null;
            }
            var length = new FileInfo(file).Length;
            var offset = Math.Max(0, Math.Min(lastDownloadedChunk, length));
            var data = StandIn.ReadChunk(file, offset, ChunkLength);
            return new TransferChunkDto
            {
                TransferData = data,
                State = offset + data.Length >= length ? TransferFileToPpeStatus.Send : TransferFileToPpeStatus.InProgress
            };
        }

        /// <summary>
        /// The number of the new request; an unknown station is refused, an unknown exam is a
        /// fault.
        /// </summary>
        public FullPackagesResult<int> CreateInvoice(InvoiceDto invoiceDto)
        {
            var result = FullPackagesResult<int>.Error(FullPackageResult.UnknownStationCode);
            _standIn.Store.Change(s =>
            {
                if (!IsStation(s, invoiceDto.RegionCode, invoiceDto.StationCode))
                {
                    return;
                }
                if (invoiceDto.Exam == null || s.Exams.All(x => x.GlobalId != invoiceDto.Exam.ExamGlobalID))
                {
                    throw new FaultException("Экзамен не найден");
                }
                var invoice = new Invoice
                {
                    Number = s.Invoices.Select(x => x.Number).DefaultIfEmpty().Max() + 1,
                    RegionCode = invoiceDto.RegionCode,
                    StationCode = invoiceDto.StationCode,
                    ExamGlobalId = invoiceDto.Exam.ExamGlobalID,
                    PackageType = invoiceDto.PackageType,
                    Package5Count = invoiceDto.Package5Count,
                    Package15Count = invoiceDto.Package15Count,
                    StationPhone = invoiceDto.StationPhone,
                    StationEmail = invoiceDto.StationEmail,
                    Comment = invoiceDto.Comment,
                    Status = InvoiceInfoStatuses.New,
                    CreateDateUtc = DateTime.UtcNow
                };
                var kits = invoice.PackageType == PackageType.Package5
                    ? Enumerable.Repeat((int?)5, invoice.Package5Count ?? 0).Concat(Enumerable.Repeat((int?)15, invoice.Package15Count ?? 0))
                    : new int?[] { null };
                var id = s.Invoices.SelectMany(x => x.Packages).Select(x => x.Id).DefaultIfEmpty().Max();
                foreach (var count in kits)
                {
                    invoice.Packages.Add(MakePackage(invoice, ++id, count));
                }
                s.Invoices.Add(invoice);
                result = FullPackagesResult<int>.OK(invoice.Number);
            });
            return result;
        }

        private static bool IsStation(State s, int? regionCode, int? stationCode)
        {
            return s.Station.RegionCode == regionCode && s.Station.StationCode == stationCode;
        }

        /// <summary>
        /// Writes the package file: a line naming the package, then bytes that vary with its id.
        /// </summary>
        private InvoicePackage MakePackage(Invoice invoice, int id, int? numberCount)
        {
            var package = new InvoicePackage
            {
                Id = id,
                Number = $"{invoice.RegionCode:00}{invoice.StationCode:0000}{id:000000}",
                NumberCount = numberCount
            };
            var data = new byte[PackageLength];
            new Random(id).NextBytes(data);
            var head = Encoding.UTF8.GetBytes($"Пакет с ЭМ {package.Number}, заявка {invoice.Number}\n");
            Array.Copy(head, data, head.Length);
            var file = PackageFile(invoice.Number, id);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, data);
            package.Length = data.Length;
            package.Hash = data.GetMd5Hash();
            return package;
        }

        private string PackageFile(int invoiceNumber, int packageId)
        {
            return Path.Combine(_standIn.Store.Folder, "invoices", invoiceNumber.ToString(), packageId.ToString());
        }

        /// <summary>
        /// Cancels each request named by an invoice-&lt;number&gt;.cancel file and removes the file.
        /// </summary>
        private void ApplyCancellations()
        {
            foreach (var file in Directory.GetFiles(_standIn.Store.Folder, "invoice-*.cancel"))
            {
                var name = Path.GetFileNameWithoutExtension(file).Substring("invoice-".Length);
                if (int.TryParse(name, out var number))
                {
                    _standIn.Store.Change(s =>
                    {
                        var invoice = s.Invoices.FirstOrDefault(x => x.Number == number);
                        if (invoice != null)
                        {
                            invoice.Status = InvoiceInfoStatuses.Canceled;
                        }
                    });
                }
                File.Delete(file);
            }
        }

        /// <summary>
        /// The station gets the exam as the portal has it and each package's path as
        /// invoices/&lt;number&gt;/&lt;package id&gt;, whose file name names its local copy too.
        /// </summary>
        private static InvoiceDto ToDto(State s, Invoice invoice)
        {
            var exam = s.Exams.First(x => x.GlobalId == invoice.ExamGlobalId);
            return new InvoiceDto
            {
                Number = invoice.Number,
                RegionCode = invoice.RegionCode,
                RegionName = s.Region.Code == invoice.RegionCode ? s.Region.Name : null,
                StationCode = invoice.StationCode,
                Exam = KeyService.ToDto(s, exam),
                PackageType = invoice.PackageType,
                Package5Count = invoice.Package5Count,
                Package15Count = invoice.Package15Count,
                StationPhone = invoice.StationPhone,
                StationEmail = invoice.StationEmail,
                Comment = invoice.Comment,
                Status = invoice.Status,
                CreateDateUtc = invoice.CreateDateUtc,
                Packages = invoice.Packages.Select(p => new InvoicePackagesDto
                {
                    InvoicePackageId = p.Id,
                    PackageNumber = p.Number,
                    NumberCount = p.NumberCount,
                    RegionCode = invoice.RegionCode,
                    PackagePath = $"invoices/{invoice.Number}/{p.Id}",
                    FileName = p.Id.ToString(),
                    FileLength = p.Length,
                    PackageHash = p.Hash
                }).ToArray()
            };
        }
    }
}
