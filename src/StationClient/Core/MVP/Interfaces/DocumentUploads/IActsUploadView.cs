/*
 * View contract for the act-upload page: it raises events for exam selection, logging, sending
 * info, cancelling the last status, uploading and deleting files, and takes exam dates, statuses,
 * upload data, history and control state through its methods.
 */
using System;
using System.Collections.Generic;
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common.MVP.Interfaces;

namespace StationClient.Core.MVP.Interfaces.DocumentUploads
{
    public interface IActsUploadView : IView
    {
        /// <summary>
        /// Дата экзамена
        /// </summary>
        DateTime? SelectedDate { get; }

        void ClearForm();

        event Action OnExamSelected;

        event Action<string> Log;

        /// <summary>
        /// Carries an exam date, a set of integer codes and a text.
        /// </summary>
        event Action<DateTime, IEnumerable<int>, string> OnSendInfo;

        event Action<DateTime> OnCancelLastStatus;

        event Action OnActUpload;

        event Action<int> OnDeleteFile;

        void UploadError();

        void UploadDone();

        void BindUploadedData(UploadDataEntities result);

        void BindExamDates(DateTime[] result);

        void BindExamStatuses(ExamStatusEntities[] result);

        void PageClose();

        void BindStatusHistory(IEnumerable<StatusHistory> history);

        void BindUploadedHistory(UploadHistory[] uploaded);

        void ShowNeedPackageConfirmation(bool confirmed);

        /// <summary>
        /// Sets control state from three flags: authorization, connection and reserve mode.
        /// </summary>
        void RefreshControlsState(bool isAuthorizide, bool isConnected, bool isReserve);

        void ResetFilter();
    }
}
