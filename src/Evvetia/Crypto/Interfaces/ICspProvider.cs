namespace Evvetia.Crypto.Interfaces
{
    /// <summary>
    /// A key container (token) the crypto service can open: the station's certificate and its
    /// private key. Kept in the station settings, so an implementation is plain data.
    /// </summary>
    public interface ICspProvider
    {
        /// <summary>
        /// Name shown in the list of containers.
        /// </summary>
        string Name { get; }
    }
}
