using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Evvetia.Extension
{
    public static class StreamExtensions
    {
        /// <summary>
        /// The rest of the stream as bytes; with fromStart a seekable stream is read from its beginning.
        /// </summary>
        public static byte[] ReadFully(this Stream stream, bool fromStart = false)
        {
            if (fromStart && stream.CanSeek)
                stream.Position = 0;
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        /// <summary>
        /// MD5 of a seekable stream's whole content, as 32 lower-case hex digits.
        /// </summary>
        public static string GetMd5Hash(this Stream stream)
        {
            return stream.GetMd5Hash(0L);
        }

        /// <summary>
        /// MD5 of the stream from offset to its end, as 32 lower-case hex digits.
        /// </summary>
        public static string GetMd5Hash(this Stream stream, long offset)
        {
            if (stream.CanSeek)
                stream.Position = offset;
            using (var md5 = MD5.Create())
                return ToHex(md5.ComputeHash(stream));
        }

        /// <summary>
        /// MD5 of the bytes, as 32 lower-case hex digits.
        /// </summary>
        public static string GetMd5Hash(this byte[] data)
        {
            using (var md5 = MD5.Create())
                return ToHex(md5.ComputeHash(data));
        }

        private static string ToHex(byte[] hash)
        {
            var text = new StringBuilder(hash.Length * 2);
            foreach (var b in hash)
                text.Append(b.ToString("x2"));
            return text.ToString();
        }
    }
}
