/*
 * Data contract that adds a URL and a region number to the fields inherited from DatasourceEnity.
 */
using System.Runtime.Serialization;

using Evvetia.Common.Services;

namespace ClientConnectors.DataContracts.Federal
{
    [DataContract]
    public class RegionSettings : DatasourceEnity
    {
        [DataMember]
        public string Url { get; set; }

        [DataMember]
        public int RegionNumber { get; set; }
    }
}
