/*
 * Wraps one full package for display in a bound WinForms list, with download progress taken from
 * the size of its single local file. The constructor measures that file unless a byte count is
 * supplied. UploadedProcent and FileSize derive display figures from the package's FileLength.
 * Update replaces the package and raises Status and UploadedProcent notifications through the
 * control's DoInvoke.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;
using Evvetia.Extension;
using StationClient.Core.Utils;

namespace StationClient.Core.MVP.Views.DownloadFullPackages
{
    public class FullPackageItem : INotifyPropertyChanged
    {
        readonly Control _control;
        FullPackageDto _fullPackage;
        long _lastUploadChunk;

        public FullPackageItem(FullPackageDto fullPackage, Control control, Enviroment enviroment, long? lastUploadChunk=null)
        {
            _fullPackage = fullPackage;
            _control = control;

            // The file sits in the folder the environment gives for this package type and is named
            // by the package number; a missing file counts as 0 bytes.
            if (!lastUploadChunk.HasValue)
            {
                var root = enviroment.Folder(fullPackage.FullPackageType);
                var file = Path.Combine(root, fullPackage.Number.ToString());
                lastUploadChunk = File.Exists(file) ? new FileInfo(file).Length : 0;
            }

            _lastUploadChunk = lastUploadChunk.Value;
        }

        public FullPackageDto FullPackage => _fullPackage;

        public FullPackageType FullPackageType => _fullPackage.FullPackageType;

        public int Number => _fullPackage.Number;

        public DateTime ExamDate => _fullPackage.ExamDate;

        public string PackagePath => _fullPackage.PackagePath;
        
        public string Subject => string.Format("{0:00} - {1}", _fullPackage.SubjectCode, _fullPackage.SubjectName);

        public string Status => _fullPackage.Status.GetDescription(", ");

        public DateTime CreateDate => _fullPackage.CreateDate;

        public DateTime? LastModifydDate => _fullPackage.LastModifydDate;

        public decimal? UploadedProcent
        {
            get
            {
                // Errored packages report no progress.
                if (_fullPackage.Status == FullPackageStatuses.Error)
                    return null;

                // A zero FileLength becomes 1 to avoid dividing by zero; otherwise 1,000 of 4,000
                // bytes gives 25.
                var length = _fullPackage.FileLength == 0 ? 1 : _fullPackage.FileLength;

                return (decimal) _lastUploadChunk/length*100;
            }
        }

        /// <summary>
        /// Length in mebibytes, for example 3,145,728 bytes gives 3145728/1024/1024 = 3.
        /// </summary>
        public decimal? FileSize => (decimal) _fullPackage.FileLength / 1024 / 1024;

        public void Update(FullPackageDto fullPackage, long? lastUploadChunk=null)
        {
            _fullPackage = fullPackage;
            if (lastUploadChunk.HasValue)
                _lastUploadChunk = lastUploadChunk.Value;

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
