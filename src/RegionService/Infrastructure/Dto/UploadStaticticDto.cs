/*
 * Holds one file upload from a station as a data-contract record: sizes, timestamps, transfer and
 * file-system states, comments, subject and auditory headers. Progress is derived from Uploaded
 * against FileSize rather than stored. Two records are treated as the same upload when Key,
 * StationCode, Name and FileType match, and the hash code combines exactly those four fields, so
 * sets and dictionaries stay consistent with Equals.
 */
using RegionService.Infrastructure.Enums;
using System;
using System.Runtime.Serialization;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Extension;
using Newtonsoft.Json;


namespace RegionService.Infrastructure.Dto
{
// ReSharper disable once InconsistentNaming
    [Serializable]
    [DataContract]
    public class UploadStaticticDto
    {
        [DataMember] public Guid Key { get; set; }
        [DataMember] public int StationCode { get; set; }
        [DataMember] public DateTime StartUpload { get; set; }
        [DataMember] public DateTime? BeginUpload { get; set; }
        [DataMember] public DateTime? UploadCompleted { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public long FileSize { get; set; }
        [DataMember] public string CommentPPE { get; set; }
        [DataMember] public string CommentRCOI { get; set; }
        [DataMember] public DateTime ExamDate { get; set; }
        [DataMember] public FileTransferStatus State { get; set; }
        [DataMember] public FileSystemStatus SystemStatus { get; set; }
        [DataMember] public DateTime LastChange { get; set; }
        [DataMember] public DateTime? StationCompleteDate { get; set; }
        [DataMember] public Guid StationId { get; set; }

        [DataMember] public int? NoteId { get; set; }
        [DataMember] public string NoteValue { get; set; }
        [DataMember] public long Uploaded { get; set; }
        /// <summary>
        /// True only when the byte count matches exactly, so a zero-size file with nothing sent
        /// counts as uploaded.
        /// </summary>
        public bool IsUploaded => Uploaded == FileSize;

        /// <summary>
        /// Percentage of FileSize sent so far, e.g. Uploaded 512 of FileSize 2048 gives 25. A zero-byte
        /// file counts as uploaded, as in IsUploaded, and gives 100.
        /// </summary>
        public decimal UploadedProcent =>
            FileSize == 0 ? 100m : Uploaded * 100m / FileSize;

        [DataMember]
        public int SubjectCode { get; set; }
        [DataMember]
        public string SubjectName { get; set; }
        [DataMember]
        public TypeFile FileType { get; set; }
        [DataMember]
        public HeaderAuditoryDto[] HeaderAuditories { get; set; }

        /// <summary>
        /// Without DataMember, data-contract serialization leaves this value out.
        /// </summary>
        public int StationInfoEntityId { get; set; }
        public override bool Equals(object obj)
        {
            // A non-matching type or null gives null here, which the typed overload rejects.
            return Equals(obj as UploadStaticticDto);
        }

        protected bool Equals(UploadStaticticDto other)
        {
            if (other == null)
                return false;
            // Static string.Equals lets two null names compare equal without throwing.
            return Key.Equals(other.Key) && StationCode == other.StationCode && string.Equals(Name, other.Name) && FileType == other.FileType;
        }

        public override int GetHashCode()
        {
            // Multiplying by 397 can overflow; unchecked makes it wrap instead of throwing.
            unchecked
            {
                var hashCode = Key.GetHashCode();
                hashCode = (hashCode * 397) ^ StationCode;
                // A null Name hashes to 0, matching Equals treating two null names as equal.
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int)FileType;
                return hashCode;
            }
        }
    }
}
