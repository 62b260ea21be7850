// Stand-in for db4o (Db4objects.Db4o, the db4o object database): only the members this program calls. Not the
// real library.
using System;
using System.Collections.Generic;
using Db4objects.Db4o.Ext;

namespace Db4objects.Db4o
{
    /// <summary>
    /// An open database: stores, queries and deletes objects in one transaction at a time.
    /// </summary>
    public interface IObjectContainer : IDisposable
    {
        /// <summary>
        /// Stores a new object, or updates one already stored, together with the new objects it reaches.
        /// </summary>
        void Store(object obj);

        /// <summary>Deletes a stored object; objects it references stay stored.</summary>
        void Delete(object obj);

        /// <summary>Makes the changes since the last commit durable.</summary>
        void Commit();

        /// <summary>Commits and closes; false when already closed.</summary>
        bool Close();

        /// <summary>All stored objects of type T (subtypes included), in storing order.</summary>
        IList<T> Query<T>();

        /// <summary>The stored objects of type T that match.</summary>
        IList<T> Query<T>(Predicate<T> match);

        /// <summary>The extended interface of this container.</summary>
        IExtObjectContainer Ext();
    }
}
