namespace Evvetia.Common.Infrastructure.Enums
{
    /// <summary>
    /// Type of a certificate owner. The client only carries the value and names none.
    /// </summary>
    public enum WorkerTypes
    {
    }
}
