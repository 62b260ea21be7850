/*
 * Data contract pairing a region code with its display name.
 */
using System.Runtime.Serialization;

namespace ClientConnectors.DataContracts.Federal
{
    [DataContract]
    public class RegionDto
    {
        [DataMember]
        public int RegionCode { get; set; }

        [DataMember]
        public string RegionName { get; set; }
    }
}
