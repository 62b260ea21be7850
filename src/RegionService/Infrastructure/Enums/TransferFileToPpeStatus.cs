/*
 * Lists the states of a file transferred to ППЭ, each with a display text in its Description
 * attribute. Every named state is a single bit with its own value, though the enum carries no
 * Flags attribute.
 */
using System.ComponentModel;

namespace RegionService.Infrastructure.Enums
{
    /// <summary>
    /// A different enum from FileTransferStatus with its own numbering, so values cannot be cast
    /// between the two.
    /// </summary>
    public enum TransferFileToPpeStatus
    {
        [Description("")]
        Empty = 0,
        [Description("Передан в ППЭ")]
        Send = 1,
        [Description("Передача в ППЭ")]
        InProgress = 2,
        [Description("Приостановлен в ППЭ")]
        Stop = 4,
        [Description("Подготовлен в РЦОИ")]
        ReadyToDownload = 16,
        [Description("Приостановлен в РЦОИ")]
        StopRcoi = 32,
        [Description("Удален в РЦОИ")]
        DeletedRcoi = 64,
        [Description("Удален в ППЭ")]
        DeletedOnClient = 128,
        [Description("Сохранен в ППЭ")]
        SaveOk = 256,
        [Description("Ошибка сервиса")]
        ErrorOnServer = 2048,
        [Description("Ошибка клиента")]
        ErrorOnClient = 4096,
        /// <summary>
        /// These names are aliases sharing the numbers of the states above, so Paused == Stop is
        /// true and a switch cannot list both as separate cases.
        /// </summary>
        Normal = Empty, Supported = Send, Supports = Send, Loading = InProgress, Paused = Stop, BreakUserLoop = Stop, ForceStop = Stop, Force = StopRcoi,
        FileModified = ReadyToDownload, Deleted = DeletedOnClient, FileDelete = DeletedOnClient, SavedToStation = SaveOk,
        Broken = ErrorOnServer, Error_Get_File = ErrorOnClient, RenameError = ErrorOnClient
    }
}
