using System.IO;

namespace Data.Transfer.Enities
{
    /// <summary>
    /// Reads package files (.bnk, .kbnk) that station programs produce.
    /// </summary>
    public interface IDataPackageSerialiser
    {
        /// <summary>
        /// The package's metadata, read from the stream's current position; a stream that is not a
        /// package throws.
        /// </summary>
        DataPackage ReadDataPackageMetadata(Stream stream);

        /// <summary>
        /// Whether the payload's MD5 equals the one in the metadata.
        /// </summary>
        bool CheckHash(Stream stream);
    }
}
