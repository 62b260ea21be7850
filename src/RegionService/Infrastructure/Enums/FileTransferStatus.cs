/*
 * Lists file transfer states as bit flags, each with a Russian display text in its Description
 * attribute, plus alias names that reuse the same values.
 */
using System;
using System.ComponentModel;

namespace RegionService.Infrastructure.Enums
{
    /// <summary>
    /// Flag values; 32, 64, 128, 512 and 4096-adjacent 8192 are unused bits.
    /// </summary>
    [Flags]
    public enum FileTransferStatus
    {
        /// <summary>
        /// Also returned by GroupState when children disagree or there are none.
        /// </summary>
        [Description("")]
        Empty         = 0,
        [Description("Передан")]
        Send          = 1,
        [Description("Передача")]
        InProgress    = 2,
        [Description("В очереди")]
        Wait          = 4,
        [Description("Приостановлен")]
        Stop          = 8,
        [Description("Повторно")]
        NeedRepeat    = 16,
        [Description("Отклонен")]
        RefuseRegion  = 256,
        [Description("Сохранен")]
        SaveOk        = 1024,
        [Description("Ошибка сервиса")]
        ErrorOnServer = 2048,
        [Description("Ошибка клиента")]
        ErrorOnClient = 4096,
        [Description("Подтвержден")]
        RegionConfirm = 16384,
        /// <summary>
        /// Aliases add no new values, so Sending, Transfers and Transfering cannot be told apart
        /// from InProgress, and HasFlag(Undefined) is true for any value because Undefined is zero.
        /// </summary>
        Undefined = Empty, Loaded = Wait, Sending = InProgress, Transfers = InProgress, Transfering = InProgress, Stopped = Stop, Pause = Stop,
        /// <summary>
        /// Ready and Duplicated both equal NeedRepeat, so a value of 16 matches any of the three
        /// names.
        /// </summary>
        Uploaded = Send, Success = SaveOk, Accepted = RegionConfirm, Ready = NeedRepeat, Duplicated = NeedRepeat
    }
}
