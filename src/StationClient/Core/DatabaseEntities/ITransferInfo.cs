using System;

using Evvetia.Common.Infrastructure.Enums;

using RegionService.Infrastructure.Enums;

namespace StationClient.Core.DatabaseEntities
{
    /// <summary>
    /// Интерфейс для регистрации информации о данных на передачу
    /// </summary>
    public interface ITransferInfo
    {
        /// <summary>
        /// OnStatusChange passes no arguments. Read the status properties in the handler.
        /// </summary>
        event Action OnStatusChange;

        event Action<string> OnCommentChange;        

        /// <summary>
        /// Ключ передачи
        /// </summary>
        Guid Key { get; }

        /// <summary>
        /// TransferKey is separate from Key, so the two are not interchangeable.
        /// </summary>
        Guid TransferKey { get; }

        /// <summary>
        /// Статус передачи файлов
        /// </summary>
        FileTransferStatus TransferStatus { get; }

        /// <summary>
        /// Статус системы
        /// </summary>
        FileSystemStatus SystemStatus { get; }

        /// <summary>
        /// Название файла
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Последний проведенный блок
        /// </summary>
        long LastBlockUploaded { get; }

        /// <summary>
        /// Размер передаваемого файла
        /// </summary>
        long Length { get; }

        /// <summary>
        /// TransferStatus and SystemStatus are get-only, so through this interface these setters
        /// are the only way to change them.
        /// </summary>
        void SetTransferStatus(FileTransferStatus status);

        void SetSystemStatus(FileSystemStatus status);

        TypeFile TypeFile { get; }

        bool FileExist { get; }

        DateTime LastChange { get; }

        DateTime ExamDate { get; }

        int SubjectCode { get; }

        /// <summary>
        /// Mетод реализует получение кода статуса передачи документа, (принято, не принято, с ошибкой)
        /// </summary>
        string CommentPPE { get; }

        /// <summary>
        /// Mетод реализует получение кода статуса передачи документа, (принято, не принято, с ошибкой)
        /// </summary>        
        string CommentRCOI { get; }

        /// <summary>
        /// Процент загрузки файла
        /// </summary>
        decimal UploadedProcent { get; }

        /// <summary>
        /// IsBold is the only settable property here. Other state goes through the status setters.
        /// </summary>
        bool IsBold { get; set; }
    }
}
