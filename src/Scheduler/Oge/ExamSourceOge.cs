using Scheduler.Core;

namespace Scheduler.Oge
{
    /// <summary>
    /// Exams of the OGE schedule; IExamSource has no members yet, see there.
    /// </summary>
    public class ExamSourceOge : IExamSource
    {
    }
}
