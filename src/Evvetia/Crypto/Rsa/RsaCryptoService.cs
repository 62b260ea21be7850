/*
 * Holds at most one OGE token, with its certificate. The token is loaded either without a
 * password, which gives the certificate only, or with one, which gives a certificate bound to the
 * private key through ICryptoHelper.OpenKey; signing needs the second. Token and certificate are
 * swapped together under _sync, so readers never see one token's container paired with another's
 * certificate. Parsing and opening errors are rethrown as CryptoServiceException.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.Interfaces.Exceptions;
using Evvetia.Crypto.Rsa.Entities;
using Evvetia.Crypto.Rsa.Helpers;

namespace Evvetia.Crypto.Rsa
{
    /// <summary>
    /// Crypto service over the OGE token (OgeTokenContainer): one token at a time, its certificate
    /// from the start and its private key once opened with the password.
    /// </summary>
    public class RsaCryptoService : ICryptoService
    {
        private readonly ICryptoHelper _cryptoHelper;
        private readonly object _sync = new object();
        private OgeTokenContainer _container;
        private X509Certificate2 _certificate;

        public RsaCryptoService(ICryptoHelper cryptoHelper)
        {
            _cryptoHelper = cryptoHelper;
        }

        public bool IsContainerLoaded
        {
            get
            {
                lock (_sync)
                {
                    return _container != null;
                }
            }
        }

        public IEnumerable<ICspProvider> GetContainerNames()
        {
            lock (_sync)
            {
                // Returns an empty array, or a one-element array holding the current token.
                return _container == null ? new ICspProvider[0] : new ICspProvider[] { _container };
            }
        }

        public void LoadContainer(ICspProvider container)
        {
            OgeTokenContainer token = null;
            X509Certificate2 certificate = null;
            if (container != null)
            {
                // A null container clears both fields. A token without certificate bytes loads
                // with a null certificate, which SignData then refuses.
                token = AsToken(container);
                try
                {
                    certificate = token.Certificate == null ? null : new X509Certificate2(token.Certificate);
                }
                catch (CryptographicException ex)
                {
                    throw new CryptoServiceException("Сертификат токена ОГЭ повреждён", ex);
                }
            }
            // Parsing is done before the lock and the pair is assigned only after it succeeds, so
            // a failed load keeps the previous token.
            lock (_sync)
            {
                _container = token;
                _certificate = certificate;
            }
        }

        public void LoadContainer(ICspProvider container, string password)
        {
            var token = AsToken(container);
            X509Certificate2 certificate;
            try
            {
                // A MAC mismatch arrives as CryptographicException and is reported as a wrong
                // password. A damaged token keeps the helper's message after the prefix.
                certificate = _cryptoHelper.OpenKey(token.Certificate, token.Key, password);
            }
            catch (CryptographicException ex)
            {
                throw new CryptoServiceException("Пароль к токену указан неверно", ex);
            }
            catch (InvalidDataException ex)
            {
                throw new CryptoServiceException("Токен ОГЭ повреждён: " + ex.Message, ex);
            }
            lock (_sync)
            {
                _container = token;
                _certificate = certificate;
            }
        }

        public X509Certificate2 GetCertificate()
        {
            lock (_sync)
            {
                return _certificate;
            }
        }

        public byte[] SignData(byte[] data)
        {
            var certificate = GetCertificate();
            // A certificate loaded without the password has no private key, so the password
            // overload of LoadContainer must be called first.
            if (certificate == null || !certificate.HasPrivateKey)
            {
                throw new CryptoServiceException("Ключ токена ОГЭ не открыт паролем");
            }
            return _cryptoHelper.SignData(certificate, data);
        }

        public bool VerifyData(byte[] data, byte[] signature, X509Certificate2 certificate)
        {
            // Uses the certificate passed in rather than the loaded one, so verifying works with
            // no token loaded.
            return _cryptoHelper.VerifyData(certificate, data, signature);
        }

        private static OgeTokenContainer AsToken(ICspProvider container)
        {
            if (container == null)
            {
                throw new CryptoServiceException("Токен ОГЭ не загружен");
            }
            var token = container as OgeTokenContainer;
            if (token == null)
            {
                throw new CryptoServiceException("Контейнер не является токеном ОГЭ");
            }
            return token;
        }
    }
}
