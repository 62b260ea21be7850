using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Evvetia.Crypto.Interfaces
{
    /// <summary>
    /// Works with one loaded key container: its certificate, and signing once the container was
    /// opened with its password.
    /// </summary>
    public interface ICryptoService
    {
        /// <summary>
        /// Containers that can be opened; the loaded one, if any.
        /// </summary>
        IEnumerable<ICspProvider> GetContainerNames();

        /// <summary>
        /// Makes the container the current one without opening its private key; null unloads.
        /// </summary>
        void LoadContainer(ICspProvider container);

        /// <summary>
        /// Makes the container the current one and opens its private key with the password.
        /// A wrong password throws CryptoServiceException and leaves the current container as it was.
        /// </summary>
        void LoadContainer(ICspProvider container, string password);

        /// <summary>
        /// Certificate of the current container, with its private key once opened with the password;
        /// null when no container is loaded.
        /// </summary>
        X509Certificate2 GetCertificate();

        /// <summary>
        /// Signature of the data by the opened private key.
        /// </summary>
        byte[] SignData(byte[] data);

        /// <summary>
        /// True when the signature of the data was made by the certificate's key.
        /// </summary>
        bool VerifyData(byte[] data, byte[] signature, X509Certificate2 certificate);
    }
}
