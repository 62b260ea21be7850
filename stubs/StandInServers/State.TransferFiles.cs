// Stand-in for the regional centre (РЦОИ) servers: the files РЦОИ sends to stations (transfer files page).
using System;
using System.Collections.Generic;
using RegionService.Infrastructure.Enums;

namespace StandInServers
{
    public partial class State
    {
        /// <summary>
        /// Files РЦОИ sends to stations, one entry per file found in the data folder's
        /// transfer/&lt;station code&gt;/ folder.
        /// </summary>
        public List<TransferFile> TransferFiles { get; set; } = new List<TransferFile>();
    }

    public class TransferFile
    {
        public int TransferKey { get; set; }

        public int StationCode { get; set; }

        public string FileName { get; set; }

        public long Length { get; set; }

        /// <summary>MD5 of the content, 32 lower-case hex digits.</summary>
        public string Hash { get; set; }

        /// <summary>The file's last write time when it was taken in; a newer one means it was replaced.</summary>
        public DateTime WriteTime { get; set; }

        public DateTime CreateDate { get; set; }

        public DateTime LastChange { get; set; }

        public DateTime? LastSave { get; set; }

        public TransferFileToPpeStatus Status { get; set; }

        public string Comment { get; set; }
    }
}
