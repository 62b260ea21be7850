using StationClient.Core.DatabaseEntities;
using System;

namespace StationClient.Core.Core.Upload
{
    /// <summary>
    /// Интерфейс для загрузки файлов
    /// </summary>
    public interface IFileUploaderQueue
    {
        event Action<float> SpeedUpload;

        event Action<FileTransferInfo> OnFileInfoChange;

        /// <summary>
        /// Загрузить файл
        /// </summary>
        /// <param name="task">Задача на загрузку</param>
        void Upload(FileTransferInfo task);


        /// <summary>
        /// DeleteTask, StopTask and RunTask act on a task previously queued through Upload.
        /// </summary>
        void DeleteTask(FileTransferInfo task);

        void StopTask(FileTransferInfo task);

        void RunTask(FileTransferInfo task);

        /// <summary>
        /// Number of queued tasks.
        /// </summary>
        int TasksCount { get; }
    }
}
