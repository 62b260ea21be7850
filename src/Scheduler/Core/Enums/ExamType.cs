namespace Scheduler.Core.Enums
{
    /// <summary>
    /// Exam type: of the program and the portal (Oge, Ege, Individual, ExamCall), and of a DBO
    /// No. 2 sheet as the key service reports it (OGE2 and the test sheet types).
    /// </summary>
    public enum ExamType
    {
        Oge,
        Ege,
        Individual,
        ExamCall,
        OGE2,
        ANT_DBO_2_CHINA,
        AT_DBO_2_CHINA
    }
}
