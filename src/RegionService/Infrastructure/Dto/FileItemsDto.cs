/*
 * Data contract naming one file by hash and name, with its length held as a long.
 */
using System.Runtime.Serialization;

namespace RegionService.Infrastructure.Dto
{
    [DataContract]
    public class FileItemsDto
    {
        [DataMember]
        public string Hash { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public long Length { get; set; }
    }
}
