using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace Evvetia.Serializer.Serializer
{
    /// <summary>
    /// Reads data written by any version of the writing program: a type the data names is looked up
    /// by its full name in the assembly of T first, whatever assembly name and version the writer
    /// recorded; other types by name, without the recorded version.
    /// </summary>
    public class VersionDeserialiser<T> : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            var type = typeof(T).Assembly.GetType(typeName) ?? Type.GetType(typeName);
            if (type == null && assemblyName != null)
            {
                type = Type.GetType($"{typeName}, {new AssemblyName(assemblyName).Name}");
            }
            return type ?? throw new SerializationException($"Тип {typeName} не найден");
        }
    }
}
