// Stand-in for db4o (Db4objects.Db4o, the db4o object database): only the members this program calls. Not the
// real library: the objects live in memory and the file holds them as JSON, written on commit.
using Db4objects.Db4o.Config;

namespace Db4objects.Db4o
{
    /// <summary>
    /// Opens embedded object containers on local files.
    /// </summary>
    public static class Db4oEmbedded
    {
        /// <summary>A new configuration with default settings.</summary>
        public static IEmbeddedConfiguration NewConfiguration()
        {
            return new EmbeddedConfiguration();
        }

        /// <summary>Opens the file with default settings, creating it when absent.</summary>
        public static IObjectContainer OpenFile(string databaseFileName)
        {
            return OpenFile(NewConfiguration(), databaseFileName);
        }

        /// <summary>Opens the file, creating it when absent, and loads the objects stored in it.</summary>
        public static IObjectContainer OpenFile(IEmbeddedConfiguration config, string databaseFileName)
        {
            return new FileObjectContainer(config ?? NewConfiguration(), databaseFileName);
        }
    }
}
