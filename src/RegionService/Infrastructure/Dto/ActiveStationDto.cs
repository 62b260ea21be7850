/*
 * Data contract pairing a station code with the time that station last uploaded.
 */
using System;
using System.Runtime.Serialization;

namespace RegionService.Infrastructure.Dto
{
    [DataContract]
    public class ActiveStationDto
    {
        [DataMember]
        public int StationCode { get; set; }

        [DataMember]
        public DateTime LastUpload { get; set; }
    }
}
