/*
 * View contract for the main menu: each event asks for one page to be opened, and UpdateButtoms
 * refreshes the buttons.
 */
using System;
using Evvetia.Common.MVP.Interfaces;
using StationClient.Core.Core.Upload;

namespace StationClient.Core.MVP.Interfaces
{
    public interface IMainControl : IView
    {
        event Action BlankUploadPage;

        event Action KeyDownloadPage;

        event Action SettingsPage;

        event Action ActsUploadPage;

        event Action DownloadEMPage;

        event Action PrintDBO2Page;

        event Action TransferFilesPage;

        event Action DownloadFullPacks;

        void UpdateButtoms();
    }
}
