using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Evvetia.Compress
{
    /// <summary>
    /// Zip archives: unpacking, with a password when the archive is encrypted (ZipCrypto or AES).
    /// </summary>
    public static class CompressFiles
    {
        /// <summary>
        /// Unpacks the source archive into the output directory, keeping the archive's folders and
        /// overwriting files already there. A wrong password or a damaged archive throws.
        /// </summary>
        public static void ZipDeCompress(DecompressArgument argument)
        {
            Directory.CreateDirectory(argument.OutputDirectory);
            var zip = new FastZip { Password = argument.Password };
            zip.ExtractZip(argument.Source.FileName, argument.OutputDirectory, null);
        }
    }
}
