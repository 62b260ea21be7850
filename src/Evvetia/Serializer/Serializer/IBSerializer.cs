using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Evvetia.Serializer.Serializer
{
    /// <summary>
    /// Objects (reports, tokens) as bytes for files and back. Damaged or foreign data throws
    /// SerializationException.
    /// </summary>
    public interface IBSerializer
    {
        byte[] Serialize(object obj);

        Task<byte[]> SerializeAsync(object obj);

        /// <summary>
        /// The object in the data, of type T or derived from it; the binder finds the types the
        /// data names (VersionDeserialiser for data written by another version of the writer).
        /// </summary>
        T Deserialize<T>(byte[] data, SerializationBinder binder = null);

        /// <summary>
        /// As the byte overload, for the rest of the stream.
        /// </summary>
        T Deserialize<T>(Stream stream, SerializationBinder binder = null);
    }
}
