/*
 * Data contracts for file results: SaveFileInfo, returned by CheckStatusSaveOnDiskFile, gives a
 * save's status and path, and RemoteFileItem carries a file name and length.
 */
using System.Runtime.Serialization;

namespace RegionService.Interfaces
{
    [DataContract]
    public class SaveFileInfo
    {
        [DataMember]
        public TaskParamsStatus Staus;

        [DataMember]
        public string Path;
    }

    [DataContract]
    public class RemoteFileItem
    {
        [DataMember]
        public string FileName;

        [DataMember]
        public long Length;
    }

    public enum TaskParamsStatus
    {
            NoAction = 1,
            Error = 2,
            Done = 4
    }
}
