namespace Evvetia.Common.Infrastructure.Enums
{
    /// <summary>
    /// State of an uploaded act or protocol on the portal.
    /// </summary>
    public enum UploadedDataStatus
    {
        NotUploaded,
        IsUploaded,
        UploadError
    }
}
