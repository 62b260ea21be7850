/*
 * Describes a package file to download, with its size, path, hash and status flags;
 * SetStatusToDownloading and SetStatusToDownloaded move it between states.
 */
using Evvetia.Common.Infrastructure.Enums.FederalCommon;

namespace ClientConnectors.DataContracts.Federal
{
  public interface ITransferFile
  {
    FullPackageType FullPackageType { get; }
    int Number { get; set; }
    long FileLength { get; }
    string PackagePath { get; }
    string PackageHash { get; }
    bool InProgress { get; }
    bool CanDownload { get; }
    bool CanProcessed { get; }
    bool Downloaded { get; }
    void SetStatusToDownloading();
    void SetStatusToDownloaded();
  }
}
