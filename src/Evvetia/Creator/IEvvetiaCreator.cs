namespace Evvetia.Creator
{
    /// <summary>
    /// Registered by Registrations as one shared instance; no caller uses a member of it.
    /// </summary>
    public interface IEvvetiaCreator
    {
    }
}
