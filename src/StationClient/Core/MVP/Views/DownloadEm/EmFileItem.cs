/*
 * Wraps one invoice for display in a bound WinForms list and tracks how many of its package bytes
 * are already on disk. The constructor estimates that byte count from local files unless a caller
 * supplies one. UploadedProcent turns the count into a percentage of the packages' total length,
 * and PackageNumbers formats the package numbers as text. Update swaps in a fresh invoice and
 * raises Status and UploadedProcent notifications through DoInvoke on the given control.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;
using Evvetia.Entities.Packages;
using Evvetia.Extension;
using StationClient.Core.Utils;

namespace StationClient.Core.MVP.Views.DownloadEm
{
    public class PackageNumber
    {
        public string Number { get; set; }
    }

    public class EmFileItem : INotifyPropertyChanged
    {
        readonly Control _control;
        InvoiceDto _invoice;
        string _state;
        /// <summary>
        /// Bytes counted as downloaded so far; compared with the sum of the packages' FileLength
        /// values to get progress.
        /// </summary>
        long _lastUploadChunk;

        static string GetStatusDescription(InvoiceInfoStatuses status)
        {
            return status.GetDescription(", ");
        }

        public EmFileItem(InvoiceDto invoice, Control control, Enviroment enviroment, long? lastUploadChunk=null)
        {
            _invoice = invoice;
            _control = control;

            // With no count passed, the count is the combined size of the package files already
            // present under PackagesFolder, in a subfolder named by the invoice number, each file
            // named by its InvoicePackageId; absent files add 0, and an invoice without packages
            // starts at 0.
            if (!lastUploadChunk.HasValue)
            {
                lastUploadChunk = 0;
                if (_invoice.Packages != null && _invoice.Packages.Any())
                {
                    lastUploadChunk = _invoice.Packages.Select(x => Path.Combine(enviroment.PackagesFolder, invoice.Number.ToString(), x.InvoicePackageId.ToString()))
                        .Sum(x => File.Exists(x) ? new FileInfo(x).Length : 0);
                }
            }

            _lastUploadChunk = lastUploadChunk.Value;
        }

        public InvoiceDto Invoice => _invoice;

        public int Number => _invoice.Number;
        
        public string PackageType => _invoice.PackageType.GetDescription(", ");

        public DateTime ExamDate => _invoice.Exam.ExamDate;

        public string Subject => string.Format("{0:00} - {1}", _invoice.Exam.SubjectCode, _invoice.Exam.SubjectName);

        public int Package5Count => _invoice.Package5Count ?? 0;

        public int Package15Count => _invoice.Package15Count ?? 0;

        public string Status => GetStatusDescription(_invoice.Status);

        public decimal? UploadedProcent
        {
            get
            {
                // Error and Exemption invoices report no progress, so null is returned.
                if (_invoice.Status == InvoiceInfoStatuses.Error || _invoice.Status == InvoiceInfoStatuses.Exemption)
                    return null;

                // Progress is measured against the total length of all packages. A zero total, or
                // no package list, becomes 1 to avoid dividing by zero.
                var length = _invoice.Packages?.Sum(x => (long)x.FileLength) ?? 0;
                if (length == 0)
                    length = 1;

                // For example, 512 bytes counted against a total of 2048 gives 512/2048*100 = 25.
                return (decimal) _lastUploadChunk/length*100;
            }
        }

        public string PackageNumbers
        {
            get
            {
                // The early return on an empty list matters because the seedless Aggregate calls
                // below throw on an empty sequence.
                if (_invoice == null || _invoice.Packages == null || _invoice.Packages.Length == 0)
                    return string.Empty;

                // Package5 invoices are grouped by NumberCount, and each group becomes one line
                // that starts with its count, or the literal marker when the count is null, then
                // lists its numbers separated by "; "; the lines are joined with
                // Environment.NewLine. Other types give a single "; "-separated line.
                if (_invoice.PackageType == Evvetia.Entities.Packages.PackageType.Package5)
                {
                    return _invoice.Packages.GroupBy(x => x.NumberCount)
                        .Select(x => string.Format("по {0}: {1}", x.Key == null ? "н/д" : x.Key.Value.ToString(),
                            x.Select(y => y.PackageNumber).Aggregate((f, n) => f + "; " + n)))
                        .Aggregate((f, n) => f + Environment.NewLine + n);
                }

                return _invoice.Packages.Select(y => y.PackageNumber)
                    .Aggregate((f, n) => f + "; " + n);
            }
        }

        public void Update(InvoiceDto invoice, long? lastUploadChunk=null)
        {
            _invoice = invoice;
            if (lastUploadChunk.HasValue)
                _lastUploadChunk = lastUploadChunk.Value;

            // Only Status and UploadedProcent are raised here, though every property now reads
            // from the new invoice.
            _control.DoInvoke(() =>
            {
                OnPropertyChanged(nameof(Status));
                OnPropertyChanged(nameof(UploadedProcent));
            });
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
