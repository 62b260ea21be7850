// Stand-in for db4o (Db4objects.Db4o.Ext, the db4o object database): only the members this program calls. Not
// the real library.
using Db4objects.Db4o.Config;

namespace Db4objects.Db4o.Ext
{
    /// <summary>
    /// Extended functions of an object container.
    /// </summary>
    public interface IExtObjectContainer : IObjectContainer
    {
        /// <summary>Writes a copy of the committed database to path.</summary>
        void Backup(string path);

        /// <summary>True once the container is closed.</summary>
        bool IsClosed();

        /// <summary>The configuration of this open container.</summary>
        IConfiguration Configure();
    }
}
