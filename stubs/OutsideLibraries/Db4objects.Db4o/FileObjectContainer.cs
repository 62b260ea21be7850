// Stand-in for db4o (Db4objects.Db4o, the db4o object database): the container behind Db4oEmbedded.OpenFile.
// Not the real library: the stored objects are kept in memory, with the same instances handed back until the
// file is reopened, and the file holds them as JSON (Newtonsoft.Json, type names included), written on commit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Db4objects.Db4o.Config;
using Db4objects.Db4o.Ext;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Db4objects.Db4o
{
    internal sealed class FileObjectContainer : IExtObjectContainer
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.All,
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            ContractResolver = new FieldContractResolver()
        };

        private readonly object _sync = new object();
        private readonly IEmbeddedConfiguration _config;
        private readonly string _file;
        // Stored objects in storing order; _stored holds the same objects for identity look-up.
        private readonly List<object> _objects = new List<object>();
        private readonly HashSet<object> _stored = new HashSet<object>(ReferenceComparer.Instance);
        private bool _closed;

        public FileObjectContainer(IEmbeddedConfiguration config, string file)
        {
            _config = config;
            _file = Path.GetFullPath(file);
            if (File.Exists(_file))
            {
                var text = File.ReadAllText(_file);
                var objects = string.IsNullOrWhiteSpace(text) ? null : JsonConvert.DeserializeObject<List<object>>(text, Settings);
                foreach (var obj in objects ?? new List<object>())
                {
                    if (obj != null && _stored.Add(obj))
                    {
                        _objects.Add(obj);
                    }
                }
            }
            else
            {
                Write(_file);
            }
        }

        public void Store(object obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }
            lock (_sync)
            {
                CheckOpen();
                Reach(obj, new HashSet<object>(ReferenceComparer.Instance));
            }
        }

        public void Delete(object obj)
        {
            lock (_sync)
            {
                CheckOpen();
                if (obj != null && _stored.Remove(obj))
                {
                    _objects.Remove(obj);
                }
            }
        }

        public void Commit()
        {
            lock (_sync)
            {
                CheckOpen();
                Write(_file);
            }
        }

        public bool Close()
        {
            lock (_sync)
            {
                if (_closed)
                {
                    return false;
                }
                Write(_file);
                _closed = true;
                return true;
            }
        }

        public void Dispose()
        {
            Close();
        }

        public IList<T> Query<T>()
        {
            return Query<T>(x => true);
        }

        public IList<T> Query<T>(Predicate<T> match)
        {
            lock (_sync)
            {
                CheckOpen();
                return _objects.OfType<T>().Where(x => match(x)).ToList();
            }
        }

        public IExtObjectContainer Ext()
        {
            return this;
        }

        /// <summary>Copies the last committed state of the file to path, replacing a file there.</summary>
        public void Backup(string path)
        {
            lock (_sync)
            {
                CheckOpen();
                File.Copy(_file, path, true);
            }
        }

        public bool IsClosed()
        {
            return _closed;
        }

        public IConfiguration Configure()
        {
            return (IConfiguration)_config;
        }

        private void CheckOpen()
        {
            if (_closed)
            {
                throw new ObjectDisposedException(_file, "The object container is closed.");
            }
        }

        /// <summary>
        /// Walks the object graph as it is written: class instances become stored objects, collections are
        /// walked through, strings and values written as plain JSON values end the walk.
        /// </summary>
        private void Reach(object obj, HashSet<object> visited)
        {
            if (obj == null || !visited.Add(obj))
            {
                return;
            }
            var contract = Settings.ContractResolver.ResolveContract(obj.GetType());
            if (contract.Converter != null)
            {
                return;
            }
            if (contract is JsonObjectContract objectContract)
            {
                if (!obj.GetType().IsValueType && _stored.Add(obj))
                {
                    _objects.Add(obj);
                }
                foreach (var property in objectContract.Properties)
                {
                    Reach(property.ValueProvider.GetValue(obj), visited);
                }
            }
            else if (contract is JsonArrayContract || contract is JsonDictionaryContract)
            {
                foreach (var item in (IEnumerable)obj)
                {
                    Reach(item, visited);
                }
            }
        }

        /// <summary>
        /// Writes all stored objects to a temporary file of its own beside the target, then puts it in place;
        /// another container open on the same file (the program reopens its store by a static path) may write at once.
        /// </summary>
        private void Write(string file)
        {
            var temp = file + "." + Guid.NewGuid().ToString("N") + ".tmp";
            using (var writer = new StreamWriter(temp))
            {
                JsonSerializer.Create(Settings).Serialize(writer, _objects);
            }
            if (File.Exists(file))
            {
                File.Replace(temp, file, null);
            }
            else
            {
                File.Move(temp, file);
            }
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y) => ReferenceEquals(x, y);

            public int GetHashCode(object obj) => RuntimeHelpers.GetHashCode(obj);
        }
    }
}
