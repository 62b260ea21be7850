using System.Linq;
using System.Reflection;
using Evvetia.Common.Attributes;

namespace Evvetia.Common
{
    /// <summary>
    /// Version strings of an assembly (the entry assembly when null is passed).
    /// </summary>
    public static class VersionHelper
    {
        /// <summary>
        /// Four-part version, for example "2.5.0.17".
        /// </summary>
        public static string ApplicationVersionFull(Assembly assembly)
        {
            var version = (assembly ?? DefaultAssembly).GetName().Version;
            return $"{version.Major}.{version.Minor}.{version.Build}.{version.Revision}";
        }

        /// <summary>
        /// Name of the local database: assembly name and the DataBaseVersion attribute's version, or the
        /// full assembly version without that attribute, for example "StationClientOge_2.5.0.17".
        /// </summary>
        public static string ApplicationVersionForDBFull(Assembly assembly)
        {
            assembly = assembly ?? DefaultAssembly;
            var dbVersion = assembly.GetCustomAttributes(typeof(DataBaseVersion), false).OfType<DataBaseVersion>().FirstOrDefault();
            return $"{assembly.GetName().Name}_{dbVersion?.Version ?? ApplicationVersionFull(assembly)}";
        }

        private static Assembly DefaultAssembly => Assembly.GetEntryAssembly() ?? typeof(VersionHelper).Assembly;
    }
}
