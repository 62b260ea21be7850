namespace Evvetia.Common.Infrastructure.Enums
{
    /// <summary>
    /// Kind of a key request. The client never names one, but ReserveKeyArgs goes over WCF and a
    /// data contract accepts only declared values, so the default has a member.
    /// </summary>
    public enum KeyRequestType
    {
        None
    }
}
