using System;
using System.Runtime.Serialization;

namespace Evvetia.Common.Services
{
    /// <summary>
    /// Base of the stored records: a new record gets a fresh Key and the time it was created.
    /// </summary>
    [DataContract]
    public class DatasourceEnity
    {
        public DatasourceEnity()
        {
            Key = Guid.NewGuid();
            Date = DateTime.Now;
        }

        /// <summary>Record identifier.</summary>
        [DataMember]
        public Guid Key { get; set; }

        /// <summary>When the record was created.</summary>
        [DataMember]
        public DateTime Date { get; set; }
    }
}
