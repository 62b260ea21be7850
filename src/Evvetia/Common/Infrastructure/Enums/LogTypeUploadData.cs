namespace Evvetia.Common.Infrastructure.Enums
{
    /// <summary>
    /// Type of an upload log record. The client only carries the value and names none.
    /// </summary>
    public enum LogTypeUploadData
    {
    }
}
