/*
 * Stores files in a per-station temp folder under the user's application data directory, one file
 * per Guid key named by the key's string form. The constructor calls CheckTempFolder, which sets
 * TempFolder; every other method builds its paths from it. Files are written from bytes or copied
 * from an existing path. GetLength and GetHash read the keyed file back and return 0 or an empty
 * string when it is missing. Delete hands any path to StationFileServiceDeleter.
 */
using Evvetia.Common.Entitis;
using Evvetia.Extension;
using StationClient.Core.Utils;
using System;
using System.IO;

namespace StationClient.Core.Core
{
    public class StationFileService : IStationFileService
    {
        private readonly IApp _app;
        private StationFileServiceDeleter _fileServiceDeleter;
        private Enviroment _enviroment;
        private string TempFolder { get; set; }

        public StationFileService(IApp app, Enviroment enviroment)
        {
            _app = app;
            _fileServiceDeleter = new StationFileServiceDeleter(_app);
            _enviroment = enviroment;
            CheckTempFolder();
        }

        public void SaveToTemp(byte[] file, Guid key)
        {
            using (FileStream filestream = new FileStream(Path.Combine(TempFolder, key.ToString()), FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                filestream.Write(file, 0, file.Length);
            }
        }

        public void SaveToTemp(string filePath, Guid key)
        {
            var fileinfo = new FileInfo(filePath);
            // A missing source file is silently ignored; CopyTo without the overwrite flag throws
            // IOException if a file for this key already exists.
            if (fileinfo.Exists)
                fileinfo.CopyTo(Path.Combine(TempFolder, key.ToString()));
        }

        public string GetPath(Guid key)
        {
            return Path.Combine(TempFolder, key.ToString());
        }

        public void Delete(string path)
        {
            _fileServiceDeleter.Delete(path);
        }

        public long GetLength(Guid key)
        {
            var path = GetPath(key);
            if (File.Exists(path))
            {
                FileInfo info = new FileInfo(path);
                return info.Length;
            }
            return 0;
        }

        public string GetHash(Guid key)
        {
            string hash;
            // When the keyed file is missing the result is an empty string; otherwise the hash
            // comes from the GetMd5Hash stream extension called with 0L.
            if (File.Exists(GetPath(key)))
            {
                using (FileStream filestream = new FileStream(Path.Combine(TempFolder, key.ToString()), FileMode.Open, FileAccess.Read))
                {
                    hash = filestream.GetMd5Hash(0L);
                }
            }

            else
                return string.Empty;

            return hash;
        }

        private void CheckTempFolder()
        {
            // For a station named S1 this gives ApplicationData/S1/, and the temp folder becomes
            // ApplicationData/S1/_Temp; both directories are created if absent.
            string path = string.Format("{0}/{1}/", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _enviroment.StationName);
            var dir = new DirectoryInfo(path);
            if (!dir.Exists)
                dir.Create();
            TempFolder = Path.Combine(dir.FullName, "_Temp");

            if (!Directory.Exists(TempFolder))
                Directory.CreateDirectory(TempFolder);
        }
    }
}
