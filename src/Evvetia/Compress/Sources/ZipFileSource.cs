namespace Evvetia.Compress.Sources
{
    /// <summary>
    /// A zip archive on disk.
    /// </summary>
    public class ZipFileSource
    {
        public ZipFileSource(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }
    }
}
