namespace Scheduler.Core.Enums
{
    /// <summary>
    /// Type of a subject. The client only carries it, but exam DTOs with it come over WCF and a
    /// data contract accepts only declared values, so the default has a member.
    /// </summary>
    public enum SubjectType
    {
        None
    }
}
