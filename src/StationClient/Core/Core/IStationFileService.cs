/*
 * Contract for temporary files looked up by Guid key: save from a path or from bytes, then read
 * the path, length or hash.
 */
using System;

namespace StationClient.Core.Core
{
    public interface IStationFileService
    {
        void SaveToTemp(string filePath, Guid key);

        void SaveToTemp(byte[] file, Guid key);

        string GetPath(Guid key);

        long GetLength(Guid key);

        string GetHash(Guid key);

        void Delete(string path);
    }
}
