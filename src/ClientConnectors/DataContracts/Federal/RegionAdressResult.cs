/*
 * Data contract reporting, for one region code, whether it was checked.
 */
using System.Runtime.Serialization;

namespace ClientConnectors.DataContracts.Federal
{
    [DataContract]
    public class RegionAdressResult
    {
        [DataMember]
        public int RegionCode { get; set; }
        [DataMember]
        public bool IsChecked { get; set; }
    }
}
