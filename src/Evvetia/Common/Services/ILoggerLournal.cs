namespace Evvetia.Common.Services
{
    /// <summary>
    /// A journal record kept in the local store (IDatasourceService.SaveJournal).
    /// </summary>
    public interface ILoggerLournal
    {
    }
}
