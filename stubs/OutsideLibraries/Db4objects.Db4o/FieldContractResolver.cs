// Stand-in for db4o (Db4objects.Db4o, the db4o object database): how the stand-in writes objects. Not the real
// library. Like db4o it stores an object's fields (private and inherited ones included, delegates and
// [NonSerialized] fields left out) and creates objects on loading without running a constructor.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Db4objects.Db4o
{
    internal sealed class FieldContractResolver : DefaultContractResolver
    {
        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            var contract = base.CreateObjectContract(objectType);
            contract.DefaultCreator = () => FormatterServices.GetUninitializedObject(objectType);
            contract.DefaultCreatorNonPublic = false;
            return contract;
        }

        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            var properties = new List<JsonProperty>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsNotSerialized || typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        continue;
                    }
                    var property = CreateProperty(field, memberSerialization);
                    // A base class's private field may share a name with a field of the subclass.
                    property.PropertyName = properties.Any(p => p.PropertyName == field.Name) ? t.FullName + "." + field.Name : field.Name;
                    property.ValueProvider = new ReflectionValueProvider(field);
                    property.Readable = true;
                    property.Writable = true;
                    property.Ignored = false;
                    properties.Add(property);
                }
            }
            return properties;
        }
    }
}
