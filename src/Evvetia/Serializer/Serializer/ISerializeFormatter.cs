using System;
using System.Runtime.Serialization;

namespace Evvetia.Serializer.Serializer
{
    /// <summary>
    /// Turns objects into bytes and back. The bytes name the object's type, so an object read as a
    /// base type comes back as the type it was written as.
    /// </summary>
    public interface ISerializeFormatter
    {
        byte[] Serialize(object obj);

        /// <summary>
        /// The object in the data, which must be of the type or derived from it. The binder finds the
        /// types the data names; null for the formatter's own lookup.
        /// </summary>
        object Deserialize(byte[] data, Type type, SerializationBinder binder);
    }
}
