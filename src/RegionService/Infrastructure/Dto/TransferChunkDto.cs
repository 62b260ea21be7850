/*
 * Data contract for one chunk of bytes sent to a station, along with its transfer status.
 */
using System.Runtime.Serialization;
using RegionService.Infrastructure.Enums;

namespace RegionService.Infrastructure.Dto
{
    [DataContract]
    public class TransferChunkDto
    {
        [DataMember]
        public byte[] TransferData { get; set; }
        [DataMember]
        public TransferFileToPpeStatus State { get; set; }
    }
}
