namespace Evvetia.Common.MVP.Interfaces
{
    /// <summary>
    /// Marks a class that the presenter and view scans (McvPresenters) leave out of the single-instance
    /// registrations.
    /// </summary>
    public interface IIgnoreSingleton
    {
    }
}
