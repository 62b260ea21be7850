using System;

namespace Evvetia.Common.Helpers
{
    /// <summary>
    /// An extra value attached to an enum member; read with GetCustom.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class CustomAttribute : Attribute
    {
        public CustomAttribute(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }
}
