/*
 * Declares the contract of a file transfer screen filtered by exam date. Its play, pause, save,
 * internet-package save and delete events carry the affected file headers, and play carries two
 * header sets. The other side binds exam dates, refreshes the list, sets the network type and
 * updates single files.
 */
using Evvetia.Common.MVP.Interfaces;
using RegionService.Infrastructure.Dto;
using StationClient.Core.MVP.Views.TransferFiles;
using StationClient.Core.Utils;
using System;
using System.Collections.Generic;

namespace StationClient.Core.MVP.Interfaces.TransferFiles
{
    public interface ITransferFilesView: IView
    {
        #region Public Events

        event Action OnDateSelected;
        event Action OnRefresh;

        event Action<IEnumerable<HeaderTransferFileDto>, IEnumerable<HeaderTransferFileDto>> OnPlay;

        event Action<IEnumerable<HeaderTransferFileDto>> OnPause;

        event Action<IEnumerable<HeaderTransferFileDto>> OnSave;

        event Action<IEnumerable<HeaderTransferFileDto>> OnSaveInternetPackage;

        event Action<IEnumerable<HeaderTransferFileDto>> OnDelete;

        #endregion Public Events

        #region Public Properties

        /// <summary>
        /// Nullable, so the view can report that no date is selected.
        /// </summary>
        DateTime? SelectedDate { get; }

        #endregion Public Properties

        #region Public Methods

        void RefreshControlsState(bool isAuthorizide, bool isConnected, bool isReserve);

        /// <summary>
        /// lastUploadChunk defaults to null, so callers may omit it when they have no chunk
        /// position to report.
        /// </summary>
        void UpdateTransferFile(HeaderTransferFileDto header, Enviroment enviroment, long? lastUploadChunk = null);

        void BindExamDates(DateTime[] result);

        void RefreshList(IEnumerable<HeaderTransferFileItem> items);

        void SetNetworkType(bool isSecuredNetwork);

        #endregion Public Methods
    }
}
