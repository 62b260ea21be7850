/*
 * Data contract for a recursive folder tree, each node with a name, a full path and child folders.
 */
using System.Runtime.Serialization;

namespace RegionService.Infrastructure.Dto
{
    [DataContract]
    public class ServerFolderDto
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string FullPath { get; set; }
        /// <summary>
        /// Starts empty, so a node built in code can be walked without a null check.
        /// </summary>
        [DataMember]
        public ServerFolderDto[] Childs { get; set; } = new ServerFolderDto[0];
    }
}
