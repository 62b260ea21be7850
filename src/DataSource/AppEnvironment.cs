/*
 * Extension methods on Assembly that build version strings. One joins the assembly title with a
 * database version read from a custom attribute. The other formats the assembly's own version
 * number.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Web.Hosting;
using Evvetia.Common.Attributes;
using Evvetia.Common.Infrastructure;

namespace DataSource
{
	public static class AppEnvironment
	{
		public static string VersionDB(this Assembly assembly)
		{
			var versionAttribute = assembly.GetCustomAttributes(typeof(DataBaseVersion), false).First() as DataBaseVersion;
			if (versionAttribute == null)
			{
				throw new Exception("Ошибка во время определения версии базы данных");
			}
			var version = versionAttribute.Version.Split(new char[]{'.'});
			if(version == null || version.Length == 0 || version.Length == 1) { throw new Exception("Ошибка во время разбора версии базы данных"); }
			var title = assembly.GetCustomAttribute<AssemblyTitleAttribute>().Title;
			// The second and third version parts are joined without a dot. Example: title "App"
			// with version "1.2.3" gives "App_1.23".
			return title + "_" + version[0] + "." + version[1] + version[2];
		}

		public static string ApplicationVersion(this Assembly assembly)
		{
			// No entry assembly (a test runner's domain) gives null: the version is then this program's.
			var version = (assembly ?? typeof(AppEnvironment).Assembly).GetName().Version;
			// Build is added only when positive, and revision is never shown. Example: 2.5.0 gives
			// "2.5", while 2.5.7 gives "2.5.7".
			return $"{version.Major}.{version.Minor}{(version.Build > 0 ? "." + version.Build : "")}";
		}
	}
}
