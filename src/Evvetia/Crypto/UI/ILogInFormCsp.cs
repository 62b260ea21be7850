using System;

namespace Evvetia.Crypto.UI
{
    /// <summary>
    /// Runs the login to the token loaded in the crypto service: asks the password until it opens
    /// the token or the user cancels.
    /// </summary>
    public interface ILogInFormCsp
    {
        LogInResult ShowDialog(IntPtr owner);
    }
}
