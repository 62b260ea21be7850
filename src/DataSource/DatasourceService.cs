/*
 * Wraps an embedded db4o object container behind generic query, store and delete operations. The
 * constructor resolves the file path, configures and opens the container, and then registers field
 * indexes. Virtual hooks let subclasses change the path, run code before and after opening, and
 * name indexes. Reads pass through a wrapper that, on failure, reopens the container and returns a
 * default value. Some writes go through a wrapper that logs and rethrows, and the rest call the
 * container directly. Dispose commits pending work before closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Db4objects.Db4o.Config;
using Db4objects.Db4o.TA;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using System.Web.Hosting;
using Evvetia.Common.Attributes;

namespace DataSource
{
	public class DatasourceService : IDatasourceService, IDisposable
	{
		protected static string _dbFile = string.Empty;
		protected readonly ILogger _logger;
		protected Db4objects.Db4o.IObjectContainer db;

		/// <summary>
		/// Конструктор
		/// </summary>
		public DatasourceService()
		{ }
		/// <summary>
		/// Конструктор
		/// </summary>
		public DatasourceService(string version, ILogger logger)
			: this(version, logger, null)
		{ }


		/// <summary>
		/// Конструктор
		/// </summary>
		public DatasourceService(string version, ILogger logger, string stationName)
		{
			this._logger = logger;
			try
			{
				// The path is kept in a static field shared by every instance, so DbFile reports
				// the path from the most recent construction.
				if (stationName == null)
				_dbFile = InitializeDbFile(version);
				else
					_dbFile = InitializeDbFile(version, stationName);
				var configuration = Db4objects.Db4o.Db4oEmbedded.NewConfiguration();
				// With transparent activation, stored objects load their members as they are
				// accessed.
				configuration.Common.Add(new TransparentActivationSupport());
				// Store updates members down to depth 3 from the stored object.
				configuration.Common.UpdateDepth = 3;
				// PreInitialize runs before the file is opened and Initialize runs after it, so a
				// subclass can prepare files first and seed data second.
				PreInitialize();
				if (File.Exists(_dbFile))
					db = Db4objects.Db4o.Db4oEmbedded.OpenFile(configuration, _dbFile);
				else
					db = Db4objects.Db4o.Db4oEmbedded.OpenFile(configuration, _dbFile);
				Initialize();
				var indexes = Indexes();
				if (indexes != null)
				{
					foreach (var index in indexes)
					{
						// Indexes are set through Ext().Configure() on the container that is
						// already open.
						db.Ext().Configure().ObjectClass(index.Key).ObjectField(index.Value).Indexed(true);
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error(ex, true);
				throw ex;
			}
		}

		protected virtual KeyValuePair<Type, string>[] Indexes()
		{
			return null;
		}

		public static string DbFile	=>	_dbFile;

		public virtual string InitializeDbFile(string version)
		{
			// The version string is the file name. Example: "App_1.23" gives the App_Data folder
			// under the application root, file App_1.23.
			return Path.Combine(HostingEnvironment.ApplicationPhysicalPath, "App_Data", version);
		}
		public virtual string InitializeDbFile(string version, string stationName)
		{
			// stationName does not affect the path here, so only an override can use it.
			return Path.Combine(HostingEnvironment.ApplicationPhysicalPath, "App_Data", version);
		}

		public virtual void Initialize()
		{ }
		public virtual void PreInitialize()
		{ }

		public void Initialize<T>(IEnumerable<T> items) where T : DatasourceEnity
		{
			// An item is skipped when it equals a stored one by Equals, so repeated seeding adds
			// no duplicates. Everything is committed once.
			var storedItems = GetAll<T>().ToList();
			foreach (var item in items)
			{
				if (!storedItems.Contains(item))
				{
					db.Store(item);
				}
			}
			db.Commit();
		}

		public IList<T> GetAll<T>() where T : DatasourceEnity
		{
			return MutexAction(() =>
			{
				return db.Query<T>().ToList();
			});
		}
		public IList<T> GetAll<T>(Predicate<T> match) where T : DatasourceEnity
		{
			return MutexAction(() =>
			 {
				 return db.Query<T>(match).ToList();
			 });
		}
		public void Remove<T>(Predicate<T> match) where T : DatasourceEnity
		{
			MutexAction(() =>
			 {
				 foreach (T obj in db.Query<T>(match))
				 {
					 db.Delete(obj);
				 }
				 db.Commit();
			 }
			);
		}
		public void Save<T>(T item) where T : DatasourceEnity
		{
			MutexAction(() =>
			{
				db.Store(item);
				db.Commit();
			});
		}

		public void SaveCollection<T>(IEnumerable<T> item) where T : DatasourceEnity
		{
			// The enumerable itself is passed to Store as a single object.
			db.Store(item);
			db.Commit();
		}

		public T Get<T>(Predicate<T> match) where T : DatasourceEnity
		{
			return MutexAction(() =>
			{
				return db.Query<T>(match).FirstOrDefault();
			});
		}
		public T Get<T>() where T : DatasourceEnity
		{
			return MutexAction(() => { return db.Query<T>().FirstOrDefault(); });
		}

		public void Backup(string path, Action<string> onComplete)
		{
			db.Ext().Backup(path);
			onComplete?.Invoke(path);
		}
		public void Delete<T>(T item) where T : DatasourceEnity
		{
			db.Delete(item);
			db.Commit();
		}

		public void SaveSingle<T>(T item) where T : DatasourceEnity
		{
			// Each stored T is deleted, with its own commit, before the new item is stored, so
			// that only the new item remains.
			var storedItems = GetAll<T>();
			if (storedItems.Any())
			{
				foreach (var storedItem in storedItems)
				{
					Delete(storedItem);
				}
			}
			db.Store(item);
			db.Commit();
		}

		public void SaveJournal(ILoggerLournal item)
		{
			db.Store(item);
			db.Commit();
		}

		public void Flush()
		{
			db.Commit();
		}

		/// <summary>
		/// Exceptions are logged and passed on, so callers see that the change was not made.
		/// </summary>
		private void MutexAction(Action action)
		{
			try
			{
				action.Invoke();
			}
			catch (Exception ex)
			{
				_logger?.Error(ex, true);
				throw;
			}
		}
		/// <summary>
		/// On failure, this logs the error, then disposes and reopens the container from the same
		/// path with a default configuration. It returns default(T), which is null for lists and
		/// entities, instead of throwing.
		/// </summary>
		private T MutexAction<T>(Func<T> action)
		{
			try
			{
				return action.Invoke();
			}
			catch (Exception ex)
			{
				_logger?.Error(ex, true);
				db.Dispose();
				db = Db4objects.Db4o.Db4oEmbedded.OpenFile(_dbFile);
			}
			return default(T);
		}

		public void Dispose()
		{
			// The IsClosed check means a second Dispose call does nothing.
			if (db != null && (!db.Ext().IsClosed()))
			{
				Flush();
				db.Dispose();
			}
		}
	}
}
