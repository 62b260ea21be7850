namespace Evvetia.Common.Infrastructure.Enums
{
    /// <summary>
    /// Type of an action log record. The client only carries the value and names none.
    /// </summary>
    public enum ActionLogTypes
    {
    }
}
