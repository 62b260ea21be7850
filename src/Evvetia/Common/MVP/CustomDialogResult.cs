using System;

namespace Evvetia.Common.MVP
{
    /// <summary>
    /// Кнопки окна DialogWindow и нажатая кнопка. None: closed by code, by its timer or by the
    /// title bar. More: a wait window with no buttons.
    /// </summary>
    [Flags]
    public enum CustomDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2,
        OkCancel = Ok | Cancel,
        Close = 4,
        More = 8
    }
}
