namespace StationClientOge.Services;

using Evvetia.Common.CommonConstants;

/// <summary>
/// Folders on the removable drive where the OGE station saves the commission member's reserve
/// packs and the full packages.
/// </summary>
public class OgeConstants : ICommonConstants
{
  public string ReservePackPrintFolderName => "OGE_ReservePackPrint";

  public string ReservePackListeningFolderName => "OGE_ReservePackListening";

  public string ReservePackKegeFolderName => "OGE_ReservePackKege";

  public string ReservePackVoiceFolderName => "OGE_ReservePackVoice";

  public string FullPackagesFolderName => "OGE_FullPackages";
}
