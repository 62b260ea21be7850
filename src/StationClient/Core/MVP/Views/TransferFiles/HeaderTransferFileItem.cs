using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Evvetia.Common.Extensions;
using Evvetia.Extension;
using RegionService.Infrastructure.Dto;
using StationClient.Core.Utils;

namespace StationClient.Core.MVP.Views.TransferFiles
{
    /// <summary>
    /// Строка таблицы файлов, переданных из РЦОИ.
    /// </summary>
    public class HeaderTransferFileItem : INotifyPropertyChanged
    {
        readonly Control _control;
        HeaderTransferFileDto _header;
        long _lastUploadChunk;

        /// <summary>
        /// When lastUploadChunk is omitted, progress resumes from the size of the local copy, which
        /// is named by the file's hash in DownloadFolder; a missing copy counts as 0 bytes.
        /// </summary>
        public HeaderTransferFileItem(HeaderTransferFileDto header, Control control, Enviroment enviroment, long? lastUploadChunk = null)
        {
            _header = header;
            _control = control;

            if (!lastUploadChunk.HasValue)
            {
                var file = Path.Combine(enviroment.DownloadFolder, Path.GetFileName(header.Hash));
                lastUploadChunk = File.Exists(file) ? new FileInfo(file).Length : 0;
            }

            _lastUploadChunk = lastUploadChunk.Value;
        }

        public HeaderTransferFileDto Header => _header;

        public int TransferKey => _header.TransferKey;

        public string FileName => Path.GetFileName(_header.FilePath);

        /// <summary>
        /// Bytes to MiB, so 1572864 gives 1.5.
        /// </summary>
        public decimal FileSize => (decimal) _header.Length / 1024 / 1024;

        public DateTime CreateDate => _header.CreateDate;

        public string Status => _header.TransferStatus.GetDescription(", ");

        public decimal UploadedProcent
        {
            get
            {
                // A zero length becomes 1 so the division below cannot fail.
                var length = _header.Length == 0 ? 1 : _header.Length;

                return (decimal) _lastUploadChunk / length * 100;
            }
        }

        public DateTime LastChange => _header.LastChange;

        public DateTime? LastSave => _header.LastSave;

        public string CommentRCOI => _header.CommentRCOI;

        /// <summary>
        /// A null lastUploadChunk keeps the previous progress.
        /// </summary>
        public void Update(HeaderTransferFileDto header, long? lastUploadChunk = null)
        {
            _header = header;
            if (lastUploadChunk.HasValue)
                _lastUploadChunk = lastUploadChunk.Value;

            _control.DoInvoke(() =>
            {
                OnPropertyChanged(nameof(Status));
                OnPropertyChanged(nameof(UploadedProcent));
                OnPropertyChanged(nameof(LastChange));
                OnPropertyChanged(nameof(LastSave));
            });
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
