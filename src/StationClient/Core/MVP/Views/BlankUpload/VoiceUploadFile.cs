using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Data.Transfer.Enities;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.MVP.Views;
using Evvetia.Common.Services;
using Evvetia.Extension;
using Evvetia.Serializer.Serializer;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Interfaces.BlankUpload;
using StationClient.Core.Utils;

namespace StationClient.Core.MVP.Views.BlankUpload
{
    /// <summary>
    /// Выбор пакетов с аудиозаписями ответов (*.bnk от станции записи): the blanks selector's checks,
    /// and the chosen packages handed over already prepared for sending.
    /// </summary>
    public class VoiceUploadFile : BaseUserControl, IVoiceUploadFile
    {
        private readonly BlankUploadFileSelector _selector;
        private readonly IDatasourceService _datasource;
        private readonly IDataPackageSerialiser _dataPackageSerialiser;
        private List<FileTransferInfo> _files;

        public VoiceUploadFile(IDatasourceService datasource, ISelectedExamHelper selectedExamHelper, IBSerializer serializer,
            IDataPackageSerialiser dataPackageSerialiser)
        {
            _datasource = datasource;
            _dataPackageSerialiser = dataPackageSerialiser;
            _selector = new BlankUploadFileSelector(datasource, selectedExamHelper, serializer)
            {
                Dock = DockStyle.Fill,
                ValidTypes = new[] { TypeFile.Blank }
            };
            Size = _selector.Size;
            Controls.Add(_selector);
        }

        /// <summary>
        /// The first read after the dialog prepares the chosen packages: each one's content is kept
        /// in the station's store and saved as a FileTransferInfo, which replaces an earlier record of
        /// the same content. Later reads give the same items until Clear.
        /// </summary>
        public IEnumerable<FileTransferInfo> Files => _files ?? (_files = _selector.FileNames.Select(Prepare).ToList());

        public string Comment => _selector.Comment;

        public void Clear()
        {
            _files = null;
            _selector.Clear();
        }

        private FileTransferInfo Prepare(string file)
        {
            var content = File.ReadAllBytes(file);
            DataPackage metaData;
            using (var input = new MemoryStream(content))
            {
                metaData = _dataPackageSerialiser.ReadDataPackageMetadata(input);
            }
            var hash = content.GetMd5Hash();
            var existing = _datasource.Get<FileTransferInfo>(x => x.Hash == hash);
            if (existing != null)
            {
                _datasource.Delete(existing);
            }
            var info = new FileTransferInfo(hash)
            {
                File = file,
                CommentPPE = Comment,
                TypeFile = metaData.File,
                CreateDate = metaData.CreateDate,
                ExamDate = DateTime.ParseExact(metaData.ExamDate, "dd.MM.yyyy", CultureInfo.InvariantCulture),
                SubjectCode = metaData.SubjectCode,
                SubjectName = metaData.SubjectName,
                RegionCode = metaData.RegionCode,
                MsuCode = metaData.MsuCode,
                StationCode = metaData.StationCode,
                Auditory = metaData.Auditorium?.ToDto(new List<AuditoriumExam>()).ToList() ?? new List<FileTransferInfoAuditory>()
            };
            info.LoadFile(content);
            _datasource.Save(info);
            return info;
        }
    }
}
