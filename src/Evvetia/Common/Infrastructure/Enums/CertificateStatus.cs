namespace Evvetia.Common.Infrastructure.Enums
{
    /// <summary>
    /// Status of a certificate. The client only carries the value and names none.
    /// </summary>
    public enum CertificateStatus
    {
    }
}
