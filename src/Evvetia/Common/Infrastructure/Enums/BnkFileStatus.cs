namespace Evvetia.Common.Infrastructure.Enums
{
    /// <summary>
    /// Status of a blanks package file. The client only carries the value and names none.
    /// </summary>
    public enum BnkFileStatus
    {
    }
}
