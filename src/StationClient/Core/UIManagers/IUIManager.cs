/*
 * Supplies the header colors and fixed texts for several screens through get-only properties,
 * named after the screen and the message they serve. A screen can take its wording and colors from
 * one implementation of this interface instead of holding its own.
 */
using StationClient.Core.DatabaseEntities;
using Evvetia.Crypto.Interfaces;
using System.Drawing;

namespace StationClient.Core.UIManagers
{
    public interface IUIManager
    {
        Color HeaderBackground { get; }
        Color HeaderForeColor { get; }
        string SettingViewFpConnectionLabel { get; }
        string ChangeRegionWarningText { get; }
        string SettingViewNotAuthorizedInfoText { get; }
        string SettingViewInfoText { get; }
        string SettingViewReserveInfoText { get; }
        string Dbo2ViewSuccessMsg { get; }
        string Dbo2ViewReserveMsg { get; }
        string Dbo2ViewRequestConfirmationMsg { get; }
        string ActsUploadViewNotAuthorizedMsg { get; }
        string DownloadFullPackagesViewNotAuthorizedMsg { get; }
        string TokenConnect { get; }
        string TokenDisconnect { get; }
        string KeyUploadShortTitle { get; }
        string KeyUploadTitle { get; }
        string ReserveListeningKeyText { get; }
        string FederalPortalText { get; }
    }
}
