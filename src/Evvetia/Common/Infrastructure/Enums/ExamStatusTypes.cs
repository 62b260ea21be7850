namespace Evvetia.Common.Infrastructure.Enums
{
    /// <summary>
    /// Type of an exam status. The client only carries the value and names none.
    /// </summary>
    public enum ExamStatusTypes
    {
    }
}
