using Evvetia.Crypto.Interfaces;

namespace Evvetia.Crypto.Rsa.Entities
{
    /// <summary>
    /// The OGE token of a station, as read from its .tkn file and kept in the station settings:
    /// the certificate the federal side issued for the station, and the station's RSA private key,
    /// protected by the token password.
    /// </summary>
    public class OgeTokenContainer : ICspProvider
    {
        public int RegionCode { get; set; }

        public int StationCode { get; set; }

        /// <summary>
        /// The station's X.509 certificate (DER), readable without the password.
        /// </summary>
        public byte[] Certificate { get; set; }

        /// <summary>
        /// The certificate's private key under the token password (CryptoHelper.ProtectKey).
        /// </summary>
        public byte[] Key { get; set; }

        public string Name => $"Токен ОГЭ: регион {RegionCode:00}, ППЭ {StationCode}";

        public override string ToString()
        {
            return Name;
        }
    }
}
