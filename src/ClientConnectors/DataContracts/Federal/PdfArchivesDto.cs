/*
 * Data contract pairing an archive file name with its password, both plain strings.
 */
using System.Runtime.Serialization;

namespace ClientConnectors.DataContracts.Federal
{
    [DataContract]
    public class PdfArchivesDto
    {
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string Password { get; set; }
    }
}
