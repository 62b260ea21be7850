using Evvetia.Crypto.Interfaces.Entities;

namespace Evvetia.Crypto.UI
{
    /// <summary>
    /// How the token login dialog ended.
    /// </summary>
    public class LogInResult
    {
        public LogInResult(CheckTokenState state)
        {
            State = state;
        }

        /// <summary>
        /// Registered when the token was opened with the entered password and is loaded with its key.
        /// </summary>
        public CheckTokenState State { get; }
    }
}
