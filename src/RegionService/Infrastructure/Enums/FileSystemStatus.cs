/*
 * Flags enum of file deletion and error states on the service and client sides. Values are powers
 * of two, so they combine; for example DeleteService | ErrorOnServer is 9.
 */
using System;
using System.ComponentModel;

namespace RegionService.Infrastructure.Enums
{
    [Flags]
    public enum FileSystemStatus
    {
        [Description("")]
        Empty       = 0,
        [Description("Удален в РЦОИ")]
        DeleteService = 1,
        [Description("Удален в ППЭ")]
        DeleteClient = 2,
        [Description("Файл удален или перемещен")]
        FileNotFound = 4,
        [Description("Ошибка сервиса")]
        ErrorOnServer = 8,
        [Description("Ошибка клиента")]
        ErrorOnClient = 16,
        /// <summary>
        /// Delete, Locked and LockByTransfer all equal DeleteClient (2), and DeleteOnService equals
        /// DeleteService (1), so these names cannot be told apart at runtime.
        /// </summary>
        DeleteOnService = DeleteService, Delete = DeleteClient, Locked = DeleteClient, LockByTransfer = DeleteClient
    }
}
