/*
 * Maps an image state to a relative image path, and returns the result of the CN extension for a
 * certificate.
 */
using System.Security.Cryptography.X509Certificates;
using Evvetia.Extension;
using StationClient.Core.Core;

namespace StationClient.Core.Utils
{
    internal  static class EnviromentServices
    {
        public static string GetImg(ImgState img)
        {
            switch (img)
            {
                case ImgState.Sign:
                    return "Images/flaut_ok.png";
                case ImgState.Error:
                    return "Images/flaut-delete.png";
                case ImgState.NotSert:
                    return "Images/not_cert.png";
                case ImgState.Warning:
                    return "Images/alert.png";
            }

            // Any state without a matching case yields an empty string instead of a path.
            return string.Empty;
        }

        public static string GetUser(X509Certificate2 certificate2)
        {
            return certificate2.CN();
        }
    }
}
