using System;

namespace Evvetia.Common.Attributes
{
    /// <summary>
    /// Version of the local database format an assembly uses.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class DataBaseVersion : Attribute
    {
        public DataBaseVersion(string version)
        {
            Version = version;
        }

        public string Version { get; }
    }
}
