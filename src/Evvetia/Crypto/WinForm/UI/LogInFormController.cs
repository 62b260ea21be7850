/*
 * Runs the log-in dialog loop for the first token container the crypto service lists. Each round
 * asks a password through a fresh ILogin and checks it with ICheckTokenService. The container is
 * loaded into the crypto service only after the check reports Ready. Errors reach the user through
 * ICspMessage, and every way out returns a LogInResult carrying a CheckTokenState.
 */
using System;
using System.Linq;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.Interfaces.Entities;
using Evvetia.Crypto.Interfaces.Exceptions;
using Evvetia.Crypto.UI;
using Evvetia.Extension;

namespace Evvetia.Crypto.WinForm.UI
{
    /// <summary>
    /// Asks the password of the token loaded in the crypto service, again after a wrong one, and
    /// on success loads the token with its key.
    /// </summary>
    public class LogInFormController : ILogInFormCsp
    {
        private readonly Func<ILogin> _loginFactory;
        private readonly ICryptoService _cryptoService;
        private readonly ICheckTokenService _checkTokenService;
        private readonly ICspMessage _message;

        public LogInFormController(Func<ILogin> loginFactory, ICryptoService cryptoService,
            ICheckTokenService checkTokenService, ICspMessage message)
        {
            _loginFactory = loginFactory;
            _cryptoService = cryptoService;
            _checkTokenService = checkTokenService;
            _message = message;
        }

        public LogInResult ShowDialog(IntPtr owner)
        {
            // Only the first container name is used; when none is listed, the user sees the
            // NotFound description and no password is asked.
            var container = _cryptoService.GetContainerNames().FirstOrDefault();
            if (container == null)
            {
                _message.ShowError(owner, CheckTokenState.NotFound.GetDescription());
                return new LogInResult(CheckTokenState.NotFound);
            }
            while (true)
            {
                string password;
                // Each round builds and disposes its own ILogin, so the dialog is gone before the
                // token is checked or an error box appears.
                using (var login = _loginFactory())
                {
                    password = login.AskPassword(owner, container.Name);
                }
                // A null password means the dialog was dismissed; an empty string is still
                // checked.
                if (password == null)
                {
                    return new LogInResult(CheckTokenState.Canceled);
                }
                var state = _checkTokenService.Check(container, password);
                if (state == CheckTokenState.Ready)
                {
                    try
                    {
                        // LoadContainer runs only after Check said Ready; a CryptoServiceException
                        // it throws is shown to the user and reported as NotFound.
                        _cryptoService.LoadContainer(container, password);
                        return new LogInResult(CheckTokenState.Registered);
                    }
                    catch (CryptoServiceException ex)
                    {
                        _message.ShowError(owner, ex.Message);
                        return new LogInResult(CheckTokenState.NotFound);
                    }
                }
                _message.ShowError(owner, state.GetDescription());
                // Only WrongPassword loops back to ask again, after its description was shown;
                // every other state ends the dialog with that state.
                if (state != CheckTokenState.WrongPassword)
                {
                    return new LogInResult(state);
                }
            }
        }
    }
}
