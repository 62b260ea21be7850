namespace StationClient.Core
{
    /// <summary>
    /// Registered by Registrations to be created when the container is built; nothing resolves it
    /// or uses a member of it.
    /// </summary>
    public class ApplicationCore
    {
    }
}
