// Stand-in for db4o (Db4objects.Db4o.Config, the db4o object database): only the members this program calls.
// Not the real library.
namespace Db4objects.Db4o.Config
{
    /// <summary>Configuration for opening an embedded container.</summary>
    public interface IEmbeddedConfiguration
    {
        /// <summary>Settings shared by all kinds of container.</summary>
        ICommonConfiguration Common { get; }
    }

    /// <summary>Common settings.</summary>
    public interface ICommonConfiguration
    {
        /// <summary>Adds a configuration item, such as transparent activation.</summary>
        void Add(IConfigurationItem configurationItem);

        /// <summary>How many levels of member objects an update of a stored object stores again.</summary>
        int UpdateDepth { get; set; }
    }

    /// <summary>A configuration item added through <see cref="ICommonConfiguration.Add"/>.</summary>
    public interface IConfigurationItem
    {
    }

    /// <summary>The configuration of an open container.</summary>
    public interface IConfiguration
    {
        /// <summary>Settings for one class, given as a Type or a class name.</summary>
        IObjectClass ObjectClass(object clazz);
    }

    /// <summary>Settings for one class.</summary>
    public interface IObjectClass
    {
        /// <summary>Settings for one field of the class.</summary>
        IObjectField ObjectField(string fieldName);
    }

    /// <summary>Settings for one field.</summary>
    public interface IObjectField
    {
        /// <summary>Turns the field index on or off.</summary>
        void Indexed(bool flag);
    }

    /// <summary>
    /// The stand-in's configuration. Objects are always fully in memory and the whole graph is written on
    /// commit, so activation items, update depth and field indexes are accepted but change nothing.
    /// </summary>
    internal sealed class EmbeddedConfiguration : IEmbeddedConfiguration, ICommonConfiguration, IConfiguration
    {
        public ICommonConfiguration Common => this;

        public int UpdateDepth { get; set; }

        public void Add(IConfigurationItem configurationItem)
        {
        }

        public IObjectClass ObjectClass(object clazz)
        {
            return new ObjectClassConfiguration();
        }

        private sealed class ObjectClassConfiguration : IObjectClass, IObjectField
        {
            public IObjectField ObjectField(string fieldName) => this;

            public void Indexed(bool flag)
            {
            }
        }
    }
}
