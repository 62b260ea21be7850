using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Evvetia.Serializer.Serializer.SerializeFormatters
{
    /// <summary>
    /// JSON in UTF-8 (Newtonsoft.Json). The object's type is written with it ($type), and with any
    /// member whose value is of a type other than the member's.
    /// </summary>
    public class SerializeFormatterOge : ISerializeFormatter
    {
        public byte[] Serialize(object obj)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new StreamWriter(stream, new UTF8Encoding(false)))
                {
                    JsonSerializer.Create(CreateSettings(null)).Serialize(writer, obj, typeof(object));
                }
                return stream.ToArray();
            }
        }

        public object Deserialize(byte[] data, Type type, SerializationBinder binder)
        {
            using (var reader = new StreamReader(new MemoryStream(data), Encoding.UTF8))
            {
                // Read as the asked type, so a $type naming anything not derived from it is refused.
                return JsonSerializer.Create(CreateSettings(binder)).Deserialize(reader, type);
            }
        }

        private static JsonSerializerSettings CreateSettings(SerializationBinder binder)
        {
            var settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };
            if (binder != null)
            {
                settings.SerializationBinder = new BinderAdapter(binder);
            }
            return settings;
        }

        private sealed class BinderAdapter : ISerializationBinder
        {
            private readonly SerializationBinder _binder;

            public BinderAdapter(SerializationBinder binder)
            {
                _binder = binder;
            }

            public Type BindToType(string assemblyName, string typeName)
            {
                return _binder.BindToType(assemblyName, typeName);
            }

            public void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                assemblyName = serializedType.Assembly.GetName().Name;
                typeName = serializedType.FullName;
            }
        }
    }
}
