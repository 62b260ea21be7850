// Stand-in for the federal side's issuing of OGE tokens; not the real issuer. A self-signed "federal" CA is
// made once and kept in a folder (ca.pfx, and ca.cer for whoever checks station certificates); each token is
// the .tkn file the station client loads: an OgeTokenContainer with the station's certificate, issued by that
// CA for the station code (subject CN names the station), and the station's RSA key under the token password
// (CryptoHelper.ProtectKey), written by the client's own serializer. Each certificate issued is also kept in
// the folder (issued/<serial number>.cer), as a CA keeps what it issued, for the stand-in portal to look up.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Evvetia.Crypto.Rsa.Entities;
using Evvetia.Crypto.Rsa.Helpers;
using Evvetia.Serializer.Serializer;
using Evvetia.Serializer.Serializer.SerializeFormatters;

namespace TokenIssuer
{
    public class FederalTokenIssuer
    {
        private const string CaFile = "ca.pfx";
        private const string CaCertificateFile = "ca.cer";
        // The CA's key file is only as safe as its folder; the stand-in keeps it under no password.
        private const string CaPassword = "";
        private const string IssuedFolder = "issued";

        private readonly X509Certificate2 _ca;
        private readonly string _caFolder;

        private FederalTokenIssuer(X509Certificate2 ca, string caFolder)
        {
            _ca = ca;
            _caFolder = caFolder;
        }

        public X509Certificate2 Ca => _ca;

        /// <summary>
        /// The CA kept in the folder, made there first when the folder holds none, or one without its key:
        /// under Mono a certificate does not take a new key one of whose numbers (D, DP) begins with a
        /// zero byte, and the .pfx is then written without it; such a CA is made anew.
        /// </summary>
        public static FederalTokenIssuer Open(string caFolder)
        {
            var file = Path.Combine(caFolder, CaFile);
            while (!File.Exists(file) || !Load(file).HasPrivateKey)
            {
                Directory.CreateDirectory(caFolder);
                using (var key = new RSACryptoServiceProvider(2048))
                {
                    var name = Name("Удостоверяющий центр ОГЭ (заглушка)", "Федеральный портал");
                    var now = DateTime.UtcNow.Date;
                    var der = CreateCertificate(name, name, key, key, now.AddDays(-1), now.AddYears(20), true);
                    var ca = new X509Certificate2(der).CopyWithPrivateKey(key);
                    File.WriteAllBytes(file, ca.Export(X509ContentType.Pfx, CaPassword));
                    File.WriteAllBytes(Path.Combine(caFolder, CaCertificateFile), ca.RawData);
                }
            }
            return new FederalTokenIssuer(Load(file), caFolder);
        }

        private static X509Certificate2 Load(string file) => new X509Certificate2(file, CaPassword, X509KeyStorageFlags.Exportable);

        /// <summary>
        /// The .tkn file of a station: its certificate from this CA and its new key under the password.
        /// </summary>
        public byte[] IssueToken(int regionCode, int stationCode, string password)
        {
            using (var key = new RSACryptoServiceProvider(2048))
            using (var caKey = _ca.GetRSAPrivateKey())
            {
                var now = DateTime.UtcNow.Date;
                var der = CreateCertificate(Issuer(_ca), Name($"ППЭ {stationCode}", $"Регион {regionCode:00}"),
                    key, caKey, now.AddDays(-1), now.AddYears(2), false);
                var issued = Path.Combine(_caFolder, IssuedFolder);
                Directory.CreateDirectory(issued);
                File.WriteAllBytes(Path.Combine(issued, new X509Certificate2(der).SerialNumber + ".cer"), der);
                var token = new OgeTokenContainer
                {
                    RegionCode = regionCode,
                    StationCode = stationCode,
                    Certificate = der,
                    Key = new CryptoHelper().ProtectKey(key, password)
                };
                // Unsigned: the protected key carries its own integrity check under the password.
                return new CryptoSerializer(new SerializeFormatterOge(), null).Serialize(token);
            }
        }

        private static byte[] Issuer(X509Certificate2 ca)
        {
            // The issuer name is the CA's subject exactly as encoded in its certificate.
            return ca.SubjectName.RawData;
        }

        private static byte[] Name(string commonName, string organization)
        {
            return Der.Sequence(
                Der.Set(Der.Sequence(Der.Oid("2.5.4.6"), Der.PrintableString("RU"))),
                Der.Set(Der.Sequence(Der.Oid("2.5.4.10"), Der.Utf8String(organization))),
                Der.Set(Der.Sequence(Der.Oid("2.5.4.3"), Der.Utf8String(commonName))));
        }

        private static byte[] CreateCertificate(byte[] issuer, byte[] subject, RSA subjectKey, RSA issuerKey,
            DateTime notBefore, DateTime notAfter, bool isCa)
        {
            var publicKey = subjectKey.ExportParameters(false);
            var serial = new byte[16];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(serial);
            }
            serial[0] = (byte)((serial[0] & 0x7F) | 0x01);
            var sha256WithRsa = Der.Sequence(Der.Oid("1.2.840.113549.1.1.11"), Der.Null());
            var basicConstraints = Der.Sequence(Der.Oid("2.5.29.19"), Der.Boolean(true),
                Der.OctetString(isCa ? Der.Sequence(Der.Boolean(true)) : Der.Sequence()));
            var tbs = Der.Sequence(
                Der.Explicit(0, Der.Integer(2)),
                Der.Integer(serial),
                sha256WithRsa,
                issuer,
                Der.Sequence(Der.UtcTime(notBefore), Der.UtcTime(notAfter)),
                subject,
                Der.Sequence(
                    Der.Sequence(Der.Oid("1.2.840.113549.1.1.1"), Der.Null()),
                    Der.BitString(Der.Sequence(Der.Integer(publicKey.Modulus), Der.Integer(publicKey.Exponent)))),
                Der.Explicit(3, Der.Sequence(basicConstraints)));
            var signature = issuerKey.SignData(tbs, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            return Der.Sequence(tbs, sha256WithRsa, Der.BitString(signature));
        }
    }
}
