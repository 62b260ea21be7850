/*
 * Groups view contracts for several screens: exam file and full package downloads, connection
 * settings, key loading with container login, a report, reserve key requests, password management
 * and an on-screen keyboard. Each view raises user actions as events and receives data through
 * set-only properties and bind methods. Get-only properties let the other side read what the user
 * chose. IFormMessages is the one member that does not extend IView; it only declares events for a
 * status message and a changed transfer item id.
 */
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.Entities;
using Evvetia.Common.MVP.Interfaces;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.Rsa.Entities;
using Evvetia.DataTransfer;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Views.DownloadEm;
using StationClient.Core.MVP.Views.DownloadFullPackages;
using StationClient.Core.Utils;
using System;
using System.Collections.Generic;

namespace StationClient.Core.MVP.Interfaces.UploadKey
{
    public interface IDownloadEmView : IView
    {
        event Action<EmFileItem> OnDownloadEm;

        event Action<EmFileItem> OnSavedEm;

        event Action OnCreateInvoice;

        event Action OnExamSelected;

        event Action OnRefreshClick;

        /// <summary>
        /// Same shape as UpdateTransferFile in the transfer-files view, but it takes an invoice
        /// instead of a file header; lastUploadChunk may be left out and then is null.
        /// </summary>
        void UpdateTransferFile(InvoiceDto invoiceDto, Enviroment enviroment, long? lastUploadChunk = null);

        /// <summary>
        /// Unlike the get-only SelectedDate of the transfer-files view, this one is writable, so
        /// the date can also be set from outside the view.
        /// </summary>
        DateTime? SelectedDate { get; set; }

        ServerConnectionState ConnectionStatus { set; }

        void RefreshList(List<EmFileItem> items);

        void BindExamDates(DateTime[] result);
        void RefreshControlsState(bool isAuthorizide, bool isConnected, bool isReserve);
    }

    public interface IDownloadFullPackagesView : IView
    {
        event Action<FullPackageItem> OnDownloadEm;

        event Action<FullPackageItem> OnSavedEm;

        /// <summary>
        /// Unlike IDownloadEmView, this screen works with an array of dates: both the exam event
        /// and SelectedDate use DateTime[].
        /// </summary>
        event Action<DateTime[]> OnExamSelected;

        event Action OnRefreshClick;

        event Action OnBack;

        void UpdateTransferFile(FullPackageDto fullPackageDto, Enviroment enviroment, long? lastUploadChunk = null);
        
        DateTime[] SelectedDate { get; set; }

        ServerConnectionState ConnectionStatus { set; }

        void RefreshList(IList<FullPackageItem> items);

        void BindExamDates(DateTime[] result);

        /// <summary>
        /// Takes a full-package connection state in place of the plain isConnected flag that the
        /// other views' RefreshControlsState uses.
        /// </summary>
        void RefreshControlsState(bool isAuthorizide, bool isReserve, ServerConnectionState fullPackageState);
    }

    public interface IFormMessages
    {
        /// <summary>
        /// Pairs a connection state with its message text.
        /// </summary>
        event Action<ServerConnectionState, string> OnMessage;

        event Action<Guid> OnFileTransferItemChange;
    }

    public interface IConnectionView : IView
    {
        event Action OnSaveFederalSettings;

        event Action OnGetRegionSettings;

        string ConnectionUrl { get; set; }

        string RegionUrl { get; set; }

        string RegionPort { get; set; }
    }

    public interface IKeyLoaderView : IView
    {
        event Action OnExamSelected;

        event Action<AutorizationType> OnAutorize;
        
        event Action OnGetPassword;

        ServerConnectionState ConnectionStatus { set; }
       
        ICspProvider SelectedContainer { get; }

        string Password { get; set; }

        void BindContainers(ICspProvider[] containers);

        void ShowPromptCode();

        void ErrorToken(string message);

        void BindExamDates(DateTime[] result);

        DateTime? SelectedDate { get; set; }
    }

    public interface IReportView : IView
    {
        event Action SaveToSert;
        event Action OnSaveCertificateLink;

        void SertExist(string messageSert);

        void Appointed(string appoindedExamMessage, bool isAppointedExam);

        void CurretExamDate(bool examSuccess, string examMessage);

        void RegionExist(bool regionExist);

        void ColorMessage(int color);

        void SetException(string exception);

        void ShowError();

        void SetTokenInfo(string nameGek);

        void SetIdCert(string serialNumber);

        void ShowUploadKey(bool isVisible);
    }

    public interface IUploadReserveKeyView : IView
    {
        /// <summary>
        /// ReserveKeyArgs is the same argument type that IKeyLoaderRequest.GetKey takes.
        /// </summary>
        event Action<ReserveKeyArgs> OnGetKey;

        PositionExamDto[] PositionExams { set; }

        void ClearForm();

        /// <summary>
        /// Set-only map from an int key to an int count of available packs.
        /// </summary>
        Dictionary<int, int> AvailablePacksCount { set; }

        bool InternetTransfer { set; }

        int MaxReserveIk { get; set; }
    }

    public interface IPasswordView : IView
    {
        event Action<KeyPassword> SaveKeyPassword;
        event Action<KeyPassword> OnDelete;
        /// <summary>
        /// A Func-typed event, so the raiser gets a bool back. With several handlers attached, a
        /// multicast call returns only the last handler's result. With none attached the delegate
        /// is null, so the raiser has to check for null before invoking it.
        /// </summary>
        event Func<bool> ValidatePasswords;

        string User { set; }

        string Code { set; }

        DateTime ExamDate { set; }

        int RegionCode { set; }

        int StationCode { set; }

        UICommon.BindingListView<KeyPassword> Passwords { set; }

        bool InternetTransfer { set; }

        void InitForm();

        void ShowDuplicatePasswordError(bool visible);

        void ClearPassword();
    }

    public interface IKeyboardView : IView
    {
        event Action<string> AddButton;

        event Action BackspaceButton;

        /// <summary>
        /// Exposes the WinForms control behind the keyboard, the same way IPasswordPresenter
        /// exposes its ViewControl.
        /// </summary>
        System.Windows.Forms.Control Control { get; }
    }
}
