/*
 * Data contract pairing an id with a status string and giving it value equality over both fields,
 * so equal pairs match in hash-based collections.
 */
using System.Runtime.Serialization;

namespace ClientConnectors.DataContracts.Federal
{
    [DataContract]
    public class ExamStatusEntities
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Status { get; set; }

        public override bool Equals(object obj)
        {
            // Any argument that is not an ExamStatusEntities gives false, null included, so the
            // protected overload is never called with null from here.
            return (obj is ExamStatusEntities) ? this.Equals((ExamStatusEntities)obj) : false;
        }

        protected bool Equals(ExamStatusEntities other)
        {
            return this.Id == other.Id && string.Equals(this.Status, other.Status);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // A null Status hashes as 0, which matches string.Equals treating two nulls as
                // equal. The unchecked block lets Id * 397 wrap on overflow instead of throwing.
                return (this.Id * 397) ^ (this.Status != null ? this.Status.GetHashCode() : 0);
            }
        }
    }
}
