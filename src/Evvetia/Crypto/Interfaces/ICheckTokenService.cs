using Evvetia.Crypto.Interfaces.Entities;

namespace Evvetia.Crypto.Interfaces
{
    /// <summary>
    /// Checks that a token opens with a password, without loading it.
    /// </summary>
    public interface ICheckTokenService
    {
        /// <summary>
        /// Ready when the container opens with the password.
        /// </summary>
        CheckTokenState Check(ICspProvider container, string password);
    }
}
