using Evvetia.Compress.Sources;

namespace Evvetia.Compress
{
    /// <summary>
    /// What to unpack, where to, and the archive's password (null or empty for none).
    /// </summary>
    public class DecompressArgument
    {
        public ZipFileSource Source { get; set; }

        public string OutputDirectory { get; set; }

        public string Password { get; set; }
    }
}
