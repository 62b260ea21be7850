/*
 * Stores a token's RSA private key under a password, opens it again, and signs and verifies with
 * the certificate's key. ProtectKey and OpenKey are inverses: both take the same 64 bytes from
 * DeriveKeys and authenticate the same byte sequence through Mac. Any change to the layout, the
 * encoding or the derivation must therefore be made in both. OpenKey checks the MAC before it
 * decrypts, so a wrong password surfaces as CryptographicException and damaged data as
 * InvalidDataException.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Evvetia.Crypto.Rsa.Helpers
{
    /// <summary>
    /// A protected key is the RSA private key (its XML form, UTF-8) encrypted under the password:
    /// salt (16 bytes), PBKDF2 iterations (int32, little-endian), IV (16), HMAC-SHA256 (32) of all
    /// the rest, then the AES-256-CBC ciphertext. PBKDF2-HMAC-SHA256 of the password (UTF-8) gives
    /// 64 bytes: the AES key, then the HMAC key. Not PKCS #12, whose import under Mono refuses
    /// passwords outside ASCII.
    /// </summary>
    public class CryptoHelper : ICryptoHelper
    {
        private const int SaltSize = 16;
        private const int IvSize = 16;
        private const int MacSize = 32;
        /// <summary>
        /// HeaderSize is 16 + 4 + 16 + 32 = 68 bytes.
        /// </summary>
        private const int HeaderSize = SaltSize + 4 + IvSize + MacSize;
        private const int Iterations = 20000;

        public X509Certificate2 OpenKey(byte[] certificate, byte[] protectedKey, string password)
        {
            // A protected key of exactly 68 bytes would hold no ciphertext, so it is rejected
            // together with shorter input.
            if (certificate == null || protectedKey == null || protectedKey.Length <= HeaderSize)
            {
                throw new InvalidDataException("Токен не содержит сертификата или ключа");
            }
            var salt = protectedKey.Take(SaltSize).ToArray();
            // ProtectKey writes the count with BitConverter.GetBytes, so both sides use the same
            // machine byte order.
            var iterations = BitConverter.ToInt32(protectedKey, SaltSize);
            var iv = protectedKey.Skip(SaltSize + 4).Take(IvSize).ToArray();
            var mac = protectedKey.Skip(SaltSize + 4 + IvSize).Take(MacSize).ToArray();
            var cipher = protectedKey.Skip(HeaderSize).ToArray();
            // The count comes from the stored bytes. Bounding it to 1..10,000,000 stops a damaged
            // header from passing zero or a negative count to PBKDF2, or from making the
            // derivation run for a very long time.
            if (iterations <= 0 || iterations > 10000000)
            {
                throw new InvalidDataException("Ключ токена повреждён");
            }
            var keys = DeriveKeys(password, salt, iterations);
            // The MAC covers the salt, count, IV and ciphertext. A wrong password, or a change to
            // any of those bytes, fails here before decryption, so no padding error or garbled XML
            // is reached.
            if (!SameBytes(Mac(keys, salt, iterations, iv, cipher), mac))
            {
                throw new CryptographicException("Неверный пароль к ключу токена");
            }

            string xml;
            using (var aes = Aes.Create())
            using (var decryptor = aes.CreateDecryptor(keys.Take(32).ToArray(), iv))
            {
                // Only the first 32 derived bytes form the AES-256 key. The default CBC mode and
                // PKCS7 padding of Aes.Create match the defaults ProtectKey encrypts with.
                xml = Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
            var rsa = new RSACryptoServiceProvider();
            // This loads the full key, including the private parameters that ToXmlString(true)
            // wrote.
            rsa.FromXmlString(xml);
            X509Certificate2 result;
            try
            {
                result = new X509Certificate2(certificate);
            }
            catch (CryptographicException ex)
            {
                throw new InvalidDataException("Сертификат токена повреждён", ex);
            }
            using (var publicKey = result.GetRSAPublicKey())
            {
                // Comparing moduli ties the decrypted key to this certificate. A key that opens
                // correctly but belongs to another certificate is refused.
                if (publicKey == null || !publicKey.ExportParameters(false).Modulus.SequenceEqual(rsa.ExportParameters(false).Modulus))
                {
                    throw new InvalidDataException("Ключ токена не соответствует его сертификату");
                }
            }
            // CopyWithPrivateKey returns a new certificate object bound to the key, and result
            // itself stays public-only.
            return result.CopyWithPrivateKey(rsa);
        }

        /// <summary>
        /// The private key protected by the password, as OpenKey reads it; made by the side that
        /// issues tokens.
        /// </summary>
        public byte[] ProtectKey(RSA key, string password)
        {
            // A fresh random salt and IV on every call make two protections of the same key with
            // the same password differ.
            var salt = new byte[SaltSize];
            var iv = new byte[IvSize];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(salt);
                random.GetBytes(iv);
            }
            var keys = DeriveKeys(password, salt, Iterations);
            byte[] cipher;
            using (var aes = Aes.Create())
            using (var encryptor = aes.CreateEncryptor(keys.Take(32).ToArray(), iv))
            {
                var plain = Encoding.UTF8.GetBytes(key.ToXmlString(true));
                cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
            }
            // For example, a 1000-byte XML key pads to 1008 bytes of ciphertext, so the whole
            // protected key is 68 + 1008 = 1076 bytes.
            return salt.Concat(BitConverter.GetBytes(Iterations)).Concat(iv)
                .Concat(Mac(keys, salt, Iterations, iv, cipher)).Concat(cipher).ToArray();
        }

        public byte[] SignData(X509Certificate2 certificate, byte[] data)
        {
            using (var rsa = certificate.GetRSAPrivateKey())
            {
                // The signature is PKCS #1 v1.5 over SHA-256, the same pair VerifyData checks
                // with.
                return rsa.SignData(data, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            }
        }

        public bool VerifyData(X509Certificate2 certificate, byte[] data, byte[] signature)
        {
            using (var rsa = certificate.GetRSAPublicKey())
            {
                // A certificate without an RSA public key verifies as false instead of throwing.
                return rsa != null && rsa.VerifyData(data, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            }
        }

        private static byte[] DeriveKeys(string password, byte[] salt, int iterations)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(password ?? string.Empty), salt, iterations, HashAlgorithmName.SHA256))
            {
                // Bytes 0–31 are the AES key and bytes 32–63 the HMAC key. A null password is
                // treated as an empty one, so both directions derive alike.
                return pbkdf2.GetBytes(64);
            }
        }

        private static byte[] Mac(byte[] keys, byte[] salt, int iterations, byte[] iv, byte[] cipher)
        {
            using (var hmac = new HMACSHA256(keys.Skip(32).ToArray()))
            {
                // The count is hashed in its 4-byte form, so a changed count in the header also
                // fails the check.
                return hmac.ComputeHash(salt.Concat(BitConverter.GetBytes(iterations)).Concat(iv).Concat(cipher).ToArray());
            }
        }

        private static bool SameBytes(byte[] first, byte[] second)
        {
            // Seeding with the length difference means arrays of unequal length never compare
            // equal. Every byte pair is folded in with no early exit, so the time taken does not
            // depend on where the first difference lies.
            var difference = first.Length ^ second.Length;
            for (var i = 0; i < Math.Min(first.Length, second.Length); i++)
            {
                difference |= first[i] ^ second[i];
            }
            return difference == 0;
        }
    }
}
