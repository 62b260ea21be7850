// Stand-in for the federal portal and regional centre (РЦОИ) servers: their storage, a data folder
// holding state.json (seeded from seed.json on first start) and the federal-main.down switch.
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace StandInServers
{
    /// <summary>
    /// Holds the State of one data folder; reads go through Read, changes through Change, which
    /// saves state.json at once. Files that are not JSON (packages, uploads) go under Folder.
    /// </summary>
    public class Store
    {
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            DateTimeZoneHandling = DateTimeZoneHandling.Unspecified,
            Converters = { new StringEnumConverter() }
        };

        private readonly object _locker = new object();
        private readonly State _state;

        /// <summary>
        /// Opens the folder, creating it and its state.json from the seed file when there is none.
        /// </summary>
        public Store(string folder, string seedFile)
        {
            Folder = folder;
            Directory.CreateDirectory(folder);
            var stateFile = Path.Combine(folder, "state.json");
            _state = JsonConvert.DeserializeObject<State>(File.ReadAllText(File.Exists(stateFile) ? stateFile : seedFile), JsonSettings);
            Save();
        }

        public string Folder { get; }

        public T Read<T>(Func<State, T> read)
        {
            lock (_locker)
            {
                return read(_state);
            }
        }

        public void Change(Action<State> change)
        {
            lock (_locker)
            {
                change(_state);
                Save();
            }
        }

        private void Save()
        {
            var stateFile = Path.Combine(Folder, "state.json");
            File.WriteAllText(stateFile + ".tmp", JsonConvert.SerializeObject(_state, JsonSettings));
            if (File.Exists(stateFile)) File.Delete(stateFile);
            File.Move(stateFile + ".tmp", stateFile);
        }
    }
}
