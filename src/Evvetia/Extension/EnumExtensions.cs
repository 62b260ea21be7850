using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Evvetia.Common.Helpers;

namespace Evvetia.Extension
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The member's Description attribute, or its name without one. A combination of [Flags]
        /// members gives the descriptions of its single flags joined by separator.
        /// </summary>
        public static string GetDescription(this Enum value, string separator = ", ")
        {
            if (value == null)
                return string.Empty;
            var type = value.GetType();
            var name = Enum.GetName(type, value);
            if (name != null || !type.IsDefined(typeof(FlagsAttribute), false))
                return name != null ? Description(DescribedField(type, name, value)) : value.ToString();

            var bits = ToBits(value);
            var parts = new List<string>();
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var flag = ToBits((Enum)field.GetValue(null));
                // Only single-bit members, so a combined member does not repeat its parts.
                if (flag != 0 && (flag & (flag - 1)) == 0 && (bits & flag) == flag)
                {
                    parts.Add(Description(field));
                    bits &= ~flag;
                }
            }
            if (bits != 0)
                parts.Add(bits.ToString());
            return string.Join(separator, parts);
        }

        /// <summary>
        /// The value of the member's Custom attribute; null without one.
        /// </summary>
        public static object GetCustom(this Enum value)
        {
            var name = value == null ? null : Enum.GetName(value.GetType(), value);
            return name == null ? null : value.GetType().GetField(name).GetCustomAttribute<CustomAttribute>()?.Value;
        }

        /// <summary>
        /// The value of the member's Custom attribute as T (an enum T takes it by number); default
        /// without one.
        /// </summary>
        public static T GetCustom<T>(this Enum value)
        {
            var custom = value.GetCustom();
            if (custom == null)
                return default(T);
            if (custom is T typed)
                return typed;
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return type.IsEnum ? (T)Enum.ToObject(type, custom) : (T)Convert.ChangeType(custom, type);
        }

        /// <summary>
        /// Every member of an enum type with its number and description, in declaration order.
        /// </summary>
        public static List<EnumDescription> ToEnumList(this Type enumType)
        {
            return enumType.GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(f => new EnumDescription(Convert.ToInt32(f.GetValue(null)), Description(f)))
                .ToList();
        }

        /// <summary>
        /// Enum.GetName may name any of several members with one value (an alias such as Paused =
        /// Stop); the member of that value that has a Description is preferred.
        /// </summary>
        private static FieldInfo DescribedField(Type type, string name, Enum value)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Static)
                       .FirstOrDefault(f => f.IsDefined(typeof(DescriptionAttribute), false) && Equals(f.GetValue(null), value))
                   ?? type.GetField(name);
        }

        private static string Description(FieldInfo field)
        {
            return field.GetCustomAttribute<DescriptionAttribute>()?.Description ?? field.Name;
        }

        private static ulong ToBits(Enum value)
        {
            return unchecked((ulong)Convert.ToInt64(value));
        }
    }
}
