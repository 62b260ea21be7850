using System;
using System.Collections.Generic;

namespace Evvetia.Common.Services
{
    /// <summary>
    /// Local object store of DatasourceEnity records.
    /// </summary>
    public interface IDatasourceService
    {
        IList<T> GetAll<T>() where T : DatasourceEnity;
        IList<T> GetAll<T>(Predicate<T> match) where T : DatasourceEnity;
        T Get<T>() where T : DatasourceEnity;
        T Get<T>(Predicate<T> match) where T : DatasourceEnity;
        void Save<T>(T item) where T : DatasourceEnity;
        void SaveCollection<T>(IEnumerable<T> item) where T : DatasourceEnity;
        /// <summary>Stores item as the only record of its type.</summary>
        void SaveSingle<T>(T item) where T : DatasourceEnity;
        void Remove<T>(Predicate<T> match) where T : DatasourceEnity;
        void Delete<T>(T item) where T : DatasourceEnity;
        void SaveJournal(ILoggerLournal item);
        /// <summary>Copies the store to path, then calls onComplete with it.</summary>
        void Backup(string path, Action<string> onComplete);
        /// <summary>Commits pending changes.</summary>
        void Flush();
    }
}
