using System;

namespace Evvetia.Crypto.UI
{
    /// <summary>
    /// Shows token errors to the user.
    /// </summary>
    public interface ICspMessage
    {
        void ShowError(IntPtr owner, string message);
    }
}
