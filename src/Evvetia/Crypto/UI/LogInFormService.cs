using System;

namespace Evvetia.Crypto.UI
{
    /// <summary>
    /// Asks the password of the token loaded in the crypto service, in a dialog owned by a window.
    /// </summary>
    public class LogInFormService
    {
        private readonly ILogInFormCsp _logInForm;

        public LogInFormService(ILogInFormCsp logInForm)
        {
            _logInForm = logInForm;
        }

        /// <summary>
        /// State is Registered when the password opened the token and the crypto service now holds
        /// it with its key; Canceled, NotFound or WrongPassword otherwise.
        /// </summary>
        public LogInResult ShowDialog(IntPtr owner)
        {
            return _logInForm.ShowDialog(owner);
        }
    }
}
