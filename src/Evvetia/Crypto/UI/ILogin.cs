using System;

namespace Evvetia.Crypto.UI
{
    /// <summary>
    /// The token password dialog; one instance is shown once.
    /// </summary>
    public interface ILogin : IDisposable
    {
        /// <summary>
        /// The entered password, or null when the user cancelled.
        /// </summary>
        string AskPassword(IntPtr owner, string tokenName);
    }
}
