using System;

namespace Evvetia.Crypto.Interfaces.Exceptions
{
    /// <summary>
    /// A token could not be used: wrong password, damaged or unsupported container, no private key.
    /// The message is shown to the user.
    /// </summary>
    public class CryptoServiceException : Exception
    {
        public CryptoServiceException(string message)
            : base(message)
        {
        }

        public CryptoServiceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
