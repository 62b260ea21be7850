/*
 * Data contract for a transferred file's header: station identity, transfer key, exam date, file
 * type, subject, a comment, per-auditory details and an optional status. The file name is not
 * stored separately but is read from the nested FileItems.
 */
using System;
using System.Runtime.Serialization;
using Evvetia.Common.Infrastructure.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace RegionService.Infrastructure.Dto
{
    [DataContract]
    public class HeaderDto
    {
        /// <summary>
        /// The initializer gives objects built in code, through either constructor, a non-null
        /// FileItems.
        /// </summary>
        [DataMember]
        public FileItemsDto FileItems { get; set; } = new FileItemsDto();

        /// <summary>
        /// Parameterless constructor for serializers that need one; StationCode and StationId keep
        /// their defaults here.
        /// </summary>
        public HeaderDto(){}

        public HeaderDto(Guid transferKey, int stationCode, Guid stationId)
        {
            TransferKey = transferKey;
            StationCode = stationCode;
            StationId = stationId;
            FileItems = new FileItemsDto();
        }

        [DataMember]
        public Guid TransferKey { get; set; }
        [DataMember]
        public int StationCode { get; private set; }
        [DataMember]
        public Guid StationId { get; private set; }
        
        /// <summary>
        /// Always mirrors FileItems.Name and is null when FileItems is null. The setter discards
        /// its value, so a Name arriving in serialized data is dropped.
        /// </summary>
        [DataMember]
        public string Name
        {
            get => FileItems?.Name;
            private set { }
        }

        [DataMember]
        [JsonConverter(typeof(ExamDateConverter))]
        public DateTime ExamDate { get; set; }
        [DataMember]
        public TypeFile TypeFile { get; set; }
        [DataMember]
        public int SubjectCode { get; set; }
        [DataMember]
        public string SubjectName { get; set; }
        [DataMember]
        public string CommentPPE { get; set; }
        [DataMember]
        public HeaderAuditoryDto[] HeaderAuditories { get; set; }
        [DataMember]
        public BnkFileStatus? Status { get; set; }
    }
}
