// Stand-in for the federal portal and regional centre (РЦОИ) servers: what the blank upload page leaves
// there and reads back (seating, the files stations sent, confirmations); "all packages sent" is
// StationCompletes (State.ActsUpload.cs).
using System;
using System.Collections.Generic;
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common.Infrastructure.Enums;
using RegionService.Infrastructure.Dto;
using RegionService.Infrastructure.Enums;

namespace StandInServers
{
    public partial class State
    {
        /// <summary>Рассадка: the station's auditoriums of each exam.</summary>
        public List<Seating> Seatings { get; set; } = new List<Seating>();

        /// <summary>Files stations sent to РЦОИ; what arrived of each is uploads/&lt;Key&gt; in the data folder.</summary>
        public List<UploadedFile> Uploads { get; set; } = new List<UploadedFile>();

        /// <summary>Confirmations of sent blanks that reached the federal portal.</summary>
        public List<LogUploadConfirmationDto> UploadConfirmations { get; set; } = new List<LogUploadConfirmationDto>();
    }

    public class Seating
    {
        public int ExamGlobalId { get; set; }

        public int AuditoriumCode { get; set; }

        public int ParticipantCount { get; set; }

        public int PlacesCount { get; set; }
    }

    /// <summary>
    /// One file a station sends: its header, how many bytes arrived, and РЦОИ's state of it.
    /// </summary>
    public class UploadedFile
    {
        public Guid Key { get; set; }

        public Guid StationId { get; set; }

        public int StationCode { get; set; }

        public string Name { get; set; }

        public string Hash { get; set; }

        public long Length { get; set; }

        public long Received { get; set; }

        public DateTime ExamDate { get; set; }

        public TypeFile TypeFile { get; set; }

        public int SubjectCode { get; set; }

        public string SubjectName { get; set; }

        public HeaderAuditoryDto[] Auditories { get; set; }

        public string CommentPpe { get; set; }

        public string CommentRcoi { get; set; }

        public FileTransferStatus State { get; set; }

        public FileSystemStatus SystemStatus { get; set; }

        public DateTime LastChange { get; set; }
    }
}
