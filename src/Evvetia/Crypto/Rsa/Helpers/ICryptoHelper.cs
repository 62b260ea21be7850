using System.Security.Cryptography.X509Certificates;

namespace Evvetia.Crypto.Rsa.Helpers
{
    /// <summary>
    /// RSA operations on a token's certificate and key.
    /// </summary>
    public interface ICryptoHelper
    {
        /// <summary>
        /// The certificate (DER) with its private key, opened from the password-protected key
        /// (see CryptoHelper.ProtectKey). A wrong password throws CryptographicException; a damaged
        /// key, or one not of this certificate, InvalidDataException.
        /// </summary>
        X509Certificate2 OpenKey(byte[] certificate, byte[] protectedKey, string password);

        /// <summary>
        /// SHA-256 RSA (PKCS #1 v1.5) signature by the certificate's private key.
        /// </summary>
        byte[] SignData(X509Certificate2 certificate, byte[] data);

        /// <summary>
        /// True when the signature was made by the certificate's key over the data.
        /// </summary>
        bool VerifyData(X509Certificate2 certificate, byte[] data, byte[] signature);
    }
}
