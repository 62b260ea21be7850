namespace Evvetia.ProtocolEntities.Interfaces
{
    /// <summary>
    /// An act that names the internet package (full package) loaded on its station.
    /// </summary>
    public interface IFullPackageActReport
    {
        string FullPackageFileName { get; }

        /// <summary>
        /// MD5 of the package file.
        /// </summary>
        string FullPackageFileHash { get; }
    }
}
