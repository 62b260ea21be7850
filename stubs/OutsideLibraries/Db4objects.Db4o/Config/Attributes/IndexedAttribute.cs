// Stand-in for db4o (Db4objects.Db4o.Config.Attributes, the db4o object database): the Indexed attribute. Not
// the real library.
using System;

namespace Db4objects.Db4o.Config.Attributes
{
    /// <summary>
    /// Marks a member whose field db4o indexes. The stand-in queries objects in memory, so it needs no index.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class IndexedAttribute : Attribute
    {
    }
}
