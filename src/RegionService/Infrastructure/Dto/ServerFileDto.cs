/*
 * Data contract describing a server file: its path, size and hash, whether it is a package, and
 * flags for size validity and overall validity.
 */
using System.Runtime.Serialization;

namespace RegionService.Infrastructure.Dto
{
    [DataContract]
    public class ServerFileDto
    {
        [DataMember]
        public bool IsPackage { get; set; }
        [DataMember]
        public string FullPath { get; set; }
        [DataMember]
        public long FileSize { get; set; }
        [DataMember]
        public string Hash { get; set; }
        [DataMember]
        public bool ValidFileSize { get; set; }
        [DataMember]
        public bool IsValid { get; set; }
    }
}
