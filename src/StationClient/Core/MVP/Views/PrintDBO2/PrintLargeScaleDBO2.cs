namespace StationClient.Core.MVP.Views.PrintDBO2
{
    /// <summary>
    /// Registered by Registrations as one shared instance; nothing resolves it or uses a member of
    /// it.
    /// </summary>
    public class PrintLargeScaleDBO2
    {
    }
}
