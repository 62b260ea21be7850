namespace Evvetia.Common.Infrastructure.Enums.Common
{
    /// <summary>
    /// Print verdict on a DBO No. 2 statistics record. None is a record whose numbers were issued
    /// and not yet marked.
    /// </summary>
    public enum DboStatisticsStatus
    {
        None,
        Printed,
        Discarded
    }
}
