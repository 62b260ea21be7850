/*
 * Describes a header by id, together with the state of each item in it: the item's id and hash, a
 * transfer status and the uploaded chunk ranges.
 */
using System;
using System.Runtime.Serialization;

namespace RegionService.Infrastructure.Dto
{
    [DataContract]
    public class HeaderRequestDto
    {
        [DataMember]
        public Guid HeaderIdId { get; set; }
        [DataMember]
        public HeaderItemRequestDto[] HeaderItems { get; set; }
    }

    [DataContract]
    public class HeaderItemRequestDto
    {
        [DataMember]
        public Guid ItemId { get; set; }
        [DataMember]
        public string ItemHash { get; set; }
        /// <summary>
        /// Qualified with Enums because this file has no using for that namespace; the name
        /// resolves through the enclosing RegionService.Infrastructure namespace.
        /// </summary>
        [DataMember]
        public Enums.FileTransferStatus FileStatus { get; set; }

        /// <summary>
        /// Holds one pair of longs for each uploaded chunk.
        /// </summary>
        [DataMember]
        public Tuple<long, long>[] FileChunkUpload { get; set; }
    }
}
