using System;
using System.IO;
using System.Linq;
using System.Text;
using Evvetia.Extension;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Data.Transfer.Enities
{
    /// <summary>
    /// A package file is: the metadata's length in bytes (4 bytes, little-endian), the metadata
    /// (DataPackage as UTF-8 JSON, enums as numbers, each auditorium with "$type" naming its class:
    /// AuditoryPackage, KegeAuditoryPackage or VoiceAuditoryPackage), then the payload to the end
    /// of the file. The metadata's Hash is the MD5 of the payload.
    /// </summary>
    public class DataPackageSerialiser : IDataPackageSerialiser
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            MetadataPropertyHandling = MetadataPropertyHandling.ReadAhead,
            SerializationBinder = new AuditoryTypes()
        };

        public DataPackage ReadDataPackageMetadata(Stream stream)
        {
            var length = new BinaryReader(stream).ReadInt32();
            if (length <= 0 || length > stream.Length - stream.Position)
                throw new InvalidDataException("Неверная длина метаданных пакета");

            var data = new byte[length];
            if (stream.Read(data, 0, length) != length)
                throw new InvalidDataException("Метаданные пакета прочитаны не полностью");

            return JsonConvert.DeserializeObject<DataPackage>(Encoding.UTF8.GetString(data), Settings)
                   ?? throw new InvalidDataException("Пустые метаданные пакета");
        }

        public bool CheckHash(Stream stream)
        {
            var package = ReadDataPackageMetadata(stream);
            return string.Equals(package.Hash, stream.GetMd5Hash(stream.Position), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// "$type" is the bare class name, and only the auditorium classes are accepted.
        /// </summary>
        private class AuditoryTypes : ISerializationBinder
        {
            private static readonly Type[] Known = { typeof(AuditoryPackage), typeof(KegeAuditoryPackage), typeof(VoiceAuditoryPackage) };

            public Type BindToType(string assemblyName, string typeName)
            {
                return Known.FirstOrDefault(t => t.Name == typeName)
                       ?? throw new JsonSerializationException("Неизвестный тип аудитории пакета: " + typeName);
            }

            public void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                assemblyName = null;
                typeName = serializedType.Name;
            }
        }
    }
}
