/*
 * Serialize lets the formatter produce the payload and writes the header and payload block into
 * one memory stream. It then signs the bytes written so far and appends the certificate and
 * signature blocks. Deserialize walks the same layout and remembers where the signed part ends. It
 * verifies that part only when a certificate block is present, then hands the payload back to the
 * formatter. Every failure while reading surfaces as a SerializationException.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Evvetia.Crypto.Interfaces;

namespace Evvetia.Serializer.Serializer
{
    /// <summary>
    /// Objects in a small container around the formatter's bytes. When the crypto service holds a
    /// token opened with its password, the container is signed by it and carries its certificate;
    /// a signed container is checked on reading (against the certificate it carries).
    /// Layout (little-endian): "EVSZ", format version (byte, 1), time written (UTC ticks, int64),
    /// then three length-prefixed (int32) blocks: the formatter's bytes, the signer's certificate
    /// (DER) and the signature of everything before the certificate; the last two are empty when
    /// unsigned. The time makes each writing of the same object different bytes.
    /// </summary>
    public class CryptoSerializer : IBSerializer
    {
        private const byte Version = 1;
        private static readonly byte[] Magic = Encoding.ASCII.GetBytes("EVSZ");

        private readonly ISerializeFormatter _formatter;
        private readonly ICryptoService _cryptoService;

        public CryptoSerializer(ISerializeFormatter formatter, ICryptoService cryptoService)
        {
            _formatter = formatter;
            _cryptoService = cryptoService;
        }

        public byte[] Serialize(object obj)
        {
            var payload = _formatter.Serialize(obj);
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(Magic);
                writer.Write(Version);
                writer.Write(DateTime.UtcNow.Ticks);
                WriteBlock(writer, payload);
                // Flushing before ToArray makes the signed bytes include everything the writer
                // buffered: magic, version, ticks and the payload block.
                writer.Flush();

                var certificate = _cryptoService?.GetCertificate();
                // Signing needs a certificate with a private key; without one, both blocks are
                // written with length 0, which the reader takes as unsigned.
                if (certificate != null && certificate.HasPrivateKey)
                {
                    // The signature covers the stream as it is now, so the signed range ends right
                    // before the certificate's length prefix; Deserialize relies on that boundary.
                    var signature = _cryptoService.SignData(stream.ToArray());
                    WriteBlock(writer, certificate.RawData);
                    WriteBlock(writer, signature);
                }
                else
                {
                    WriteBlock(writer, new byte[0]);
                    WriteBlock(writer, new byte[0]);
                }
                writer.Flush();
                return stream.ToArray();
            }
        }

        public Task<byte[]> SerializeAsync(object obj)
        {
            // Runs the synchronous Serialize on a thread-pool thread; its exceptions surface
            // through the returned task.
            return Task.Run(() => Serialize(obj));
        }

        public T Deserialize<T>(Stream stream, SerializationBinder binder = null)
        {
            using (var memory = new MemoryStream())
            {
                // The stream is read from its current position to the end into memory, since the
                // byte overload needs the complete array.
                stream.CopyTo(memory);
                return Deserialize<T>(memory.ToArray(), binder);
            }
        }

        public T Deserialize<T>(byte[] data, SerializationBinder binder = null)
        {
            byte[] payload;
            try
            {
                using (var reader = new BinaryReader(new MemoryStream(data)))
                {
                    var magic = reader.ReadBytes(Magic.Length);
                    if (magic.Length != Magic.Length || Encoding.ASCII.GetString(magic) != "EVSZ")
                    {
                        throw new SerializationException("Данные не являются сохранённым объектом");
                    }
                    if (reader.ReadByte() != Version)
                    {
                        throw new SerializationException("Неизвестная версия формата данных");
                    }
                    // The write time is read past and not checked against anything.
                    reader.ReadInt64();
                    payload = ReadBlock(reader);
                    // The position after the payload block is the length of the signed prefix:
                    // magic 4, version 1, ticks 8 and a 100-byte payload with its 4-byte prefix
                    // give 117.
                    var signedLength = (int)reader.BaseStream.Position;
                    var certificate = ReadBlock(reader);
                    var signature = ReadBlock(reader);
                    // An empty certificate block means unsigned data, which is read without
                    // verification; a certificate with an empty signature still goes to
                    // VerifyData.
                    if (certificate.Length > 0 && !IsSigned(data, signedLength, certificate, signature))
                    {
                        throw new SerializationException("Подпись данных не верна: данные повреждены или изменены");
                    }
                }
                var obj = _formatter.Deserialize(payload, typeof(T), binder);
                // A null result gives default(T); any other object that is not a T fails the cast
                // and is wrapped below.
                return obj == null ? default(T) : (T)obj;
            }
            catch (SerializationException)
            {
                // SerializationException is rethrown unchanged so the messages above are not
                // wrapped again.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, such as reading past the end or a formatter error, becomes a
                // SerializationException naming T, with the original as inner exception.
                throw new SerializationException("Данные повреждены или не являются объектом " + typeof(T).Name, ex);
            }
        }

        private bool IsSigned(byte[] data, int signedLength, byte[] certificate, byte[] signature)
        {
            // Copies the first signedLength bytes, the exact range Serialize signed, and builds
            // the certificate from the DER bytes carried in the data.
            var signed = new byte[signedLength];
            Array.Copy(data, signed, signedLength);
            return _cryptoService.VerifyData(signed, signature, new X509Certificate2(certificate));
        }

        private static void WriteBlock(BinaryWriter writer, byte[] block)
        {
            // The length goes first as a 4-byte little-endian int; an empty array writes just that
            // prefix.
            writer.Write(block.Length);
            writer.Write(block);
        }

        private static byte[] ReadBlock(BinaryReader reader)
        {
            var length = reader.ReadInt32();
            // Rejects negative lengths and lengths beyond what remains, so a corrupt prefix fails
            // here instead of ReadBytes quietly returning fewer bytes.
            if (length < 0 || length > reader.BaseStream.Length - reader.BaseStream.Position)
            {
                throw new SerializationException("Данные обрезаны или повреждены");
            }
            return reader.ReadBytes(length);
        }
    }
}
