/*
 * Data contract giving a reconnect attempt count and a reserve address string.
 */
using System.Runtime.Serialization;

namespace ClientConnectors.DataContracts.Federal
{
    [DataContract]
    public class ReconnectSetting
    {
        [DataMember]
        public int AttemptCount { get; set; }
        [DataMember]
        public string ReserveAddress { get; set; }
    }
}
