using System;
using Evvetia.DataTransfer;
using RegionService.Infrastructure.Enums;

namespace RegionService.Interfaces
{
    /// <summary>
    /// Package file record as reported back to a client; FileStatus carries the transfer state, and
    /// Hash, Length and Name describe the file itself.
    /// </summary>
    public class FileItemEntityDto
    {
        /// <summary>
        /// Хеш-ключ
        /// </summary>
        public string Hash { get; set; }

        /// <summary>
        /// Длина файла
        /// </summary>
        public long Length { get; set; }

        /// <summary>
        /// Имя файла
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Статус пакета
        /// </summary>
        public FileTransferStatus FileStatus { get; set; }

        /// <summary>
        /// Название принятого файла
        /// </summary>
        public string CommitedFileName { get; set; }

        /// <summary>
        /// Время последнего изменения
        /// </summary>
        public DateTime LastChange { get; set; }
    }
}
