using System.IO;
using System.Security.Cryptography;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.Interfaces.Entities;
using Evvetia.Crypto.Rsa.Entities;
using Evvetia.Crypto.Rsa.Helpers;

namespace Evvetia.Crypto.Rsa
{
    /// <summary>
    /// Checks an OGE token's password by opening its key, without loading the token.
    /// </summary>
    public class RsaCheckTokenService : ICheckTokenService
    {
        private readonly ICryptoHelper _cryptoHelper;

        public RsaCheckTokenService(ICryptoHelper cryptoHelper)
        {
            _cryptoHelper = cryptoHelper;
        }

        /// <summary>
        /// Ready when the password opens the token's key; WrongPassword when it does not; NotFound
        /// when there is no OGE token or it is damaged.
        /// </summary>
        public CheckTokenState Check(ICspProvider container, string password)
        {
            if (!(container is OgeTokenContainer token))
            {
                return CheckTokenState.NotFound;
            }
            try
            {
                using (_cryptoHelper.OpenKey(token.Certificate, token.Key, password))
                {
                    return CheckTokenState.Ready;
                }
            }
            catch (CryptographicException)
            {
                return CheckTokenState.WrongPassword;
            }
            catch (InvalidDataException)
            {
                return CheckTokenState.NotFound;
            }
        }
    }
}
