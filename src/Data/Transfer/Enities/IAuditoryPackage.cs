namespace Data.Transfer.Enities
{
    /// <summary>
    /// One auditorium's part of a package.
    /// </summary>
    public interface IAuditoryPackage
    {
        int AuditoryCode { get; }
    }
}
