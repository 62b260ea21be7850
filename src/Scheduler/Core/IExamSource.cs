namespace Scheduler.Core
{
    /// <summary>
    /// Source of the schedule's exams. Registered by the program, but nothing reads exams from it
    /// yet, so it has no members.
    /// </summary>
    public interface IExamSource
    {
    }
}
