namespace Evvetia.Common.CommonConstants
{
    /// <summary>
    /// Folder names that differ between the exam kinds' programs.
    /// </summary>
    public interface ICommonConstants
    {
        string ReservePackPrintFolderName { get; }
        string ReservePackListeningFolderName { get; }
        string ReservePackKegeFolderName { get; }
        string ReservePackVoiceFolderName { get; }
        string FullPackagesFolderName { get; }
    }
}
