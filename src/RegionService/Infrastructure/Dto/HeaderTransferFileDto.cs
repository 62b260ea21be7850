/*
 * Data contract for a file being transferred to a station. It holds a key, the path, the length,
 * the last uploaded chunk, a hash, a comment, timestamps and a transfer status.
 */
using System;
using System.Runtime.Serialization;
using RegionService.Infrastructure.Enums;

namespace RegionService.Infrastructure.Dto
{
    [DataContract]
    public class HeaderTransferFileDto
    {
        /// <summary>
        /// Reads DateTime.Now once, so all three timestamps start as the same local time. LastSave
        /// stays null until it is set.
        /// </summary>
        public HeaderTransferFileDto()
        {
            var date = DateTime.Now;
            LastChange = date;
            LastUpload = date;
            CreateDate = date;
        }

        [DataMember]
        public int TransferKey { get; set; }
        [DataMember]
        public int StationCode { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        [DataMember]
        public long Length { get; set; }
        /// <summary>
        /// A long, so it matches Length in range.
        /// </summary>
        [DataMember]
        public long LastUploadedChank { get; set; }
        [DataMember]
        public string CommentRCOI { get; set; }
        [DataMember]
        public string Hash { get; set; }
        [DataMember]
        public DateTime LastChange { get; set; }
        [DataMember]
        public DateTime LastUpload { get; set; }
        [DataMember]
        public DateTime? LastSave { get; set; }
        [DataMember]
        public DateTime CreateDate { get; set; }
        [DataMember]
        public TransferFileToPpeStatus TransferStatus { get; set; }
    }
}
