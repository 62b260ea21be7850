using System.Collections.Generic;
using Evvetia.Common.MVP.Interfaces;
using StationClient.Core.DatabaseEntities;

namespace StationClient.Core.MVP.Interfaces.BlankUpload
{
    /// <summary>
    /// Представление выбора файлов для добавления в задачу на отправку
    /// </summary>
    public interface IVoiceUploadFile : IView
    {
        /// <summary>
        /// Выбранные файлы к отправке
        /// </summary>
        IEnumerable<FileTransferInfo> Files { get; }

        /// <summary>
        /// Комментарий
        /// </summary>
        string Comment { get; }

        /// <summary>
        /// Unlike the other selectors, this one yields prepared FileTransferInfo items instead of
        /// file names.
        /// </summary>
        void Clear();
    }
}
