using System;
using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums
{
    /// <summary>
    /// Kind of an uploaded package, read from its metadata. Flags: callers test a set of kinds
    /// with HasFlag.
    /// </summary>
    [Flags]
    public enum TypeFile
    {
        [Description("Бланки")]
        Blank = 1,
        [Description("Аудитория")]
        Auditory = 2,
        [Description("Приложения ППС")]
        ApplicationPps = 4,
        [Description("Приложения ППЭ")]
        ApplicationPpe = 8,
        [Description("Обратная связь")]
        Dialback = 16,
        /// <summary>
        /// A comment only; it does not count as data to send.
        /// </summary>
        [Description("Комментарий")]
        BlankComment = 32,
        [Description("КЕГЭ")]
        Kege = 64,
        [Description("Прочие файлы")]
        OtherFiles = 128
    }
}
