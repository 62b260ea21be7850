/*
 * Data contract for the result of a file storage check: a success flag, a message with an inner
 * message, and an AuthorizeState.
 */
using System.Runtime.Serialization;
using RegionService.Infrastructure.Enums;

namespace RegionService.Infrastructure.Dto
{
    [DataContract]
    public class CheckFileStorageDto
    {
        [DataMember]
        public bool Result { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string InnerMessage { get; set; }
        /// <summary>
        /// Takes an AuthorizeState value: Ok, CannotAuth or Disconnected.
        /// </summary>
        [DataMember]
        public AuthorizeState State { get; set; }
    }
}
