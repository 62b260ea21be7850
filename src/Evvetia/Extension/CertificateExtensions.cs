using System.Security.Cryptography.X509Certificates;

namespace Evvetia.Extension
{
    public static class CertificateExtensions
    {
        /// <summary>
        /// The certificate subject's common name (CN).
        /// </summary>
        public static string CN(this X509Certificate2 certificate)
        {
            return certificate.GetNameInfo(X509NameType.SimpleName, false);
        }
    }
}
