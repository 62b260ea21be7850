/*
 * Shows authorization results and token details in the report view and relays view events to
 * actions supplied by the caller. Setting ResponseData pushes certificate, appointment, exam-date
 * and colour messages into the view, and shows an error when exception text is present. The
 * certificate-link event is forwarded to OnSaveCert, which callers can subscribe to or replace
 * outright through SaveCertAction.
 */
namespace StationClient.Core.MVP.Presenters.UploadKey
{
    using ClientConnectors.DataContracts.Federal;
    using Evvetia.Common.Infrastructure;
    using StationClient.Core.DatabaseEntities;
    using StationClient.Core.MVP.Interfaces.UploadKey;
    using Evvetia.Common.MVP.Presenters;
    using Evvetia.Common.Services;
    using System;
    using System.Windows.Forms;
    using System.Security.Cryptography.X509Certificates;

    public class ReportPresenter : BasePresenter<IReportView>
    {
        private readonly ILogger _logger;
        public ReportPresenter(IReportView view, IDatasourceService datasource,ILogger logger)
            : base(view, datasource)
        {
            _logger = logger;
            View.OnSaveCertificateLink += View_OnSaveCertificateLink;
           View.SaveToSert += View_SaveToSert;
        }

        
        private void View_OnSaveCertificateLink()
        {
            // The event is raised only when an action is attached, so until then the link does
            // nothing.
            if (OnSaveCert != null)
            {
                OnSaveCert();
            }
        }

        private Action loadKey;

        private void View_SaveToSert()
        {
            if (loadKey != null)
            {
                loadKey();
            }
        }
        /// <summary>
        /// A write-only property whose value must not be null, because its members are read without
        /// a check; RegionExist is passed true every time.
        /// </summary>
        public AuthorizationData ResponseData
        {
            set
            {
                View.SertExist(value.MessageSert);
                View.Appointed(value.AppoindedExamMessage, value.IsAppointedExam);
               View.CurretExamDate(value.ExamSuccess, value.ExamMessage);
                View.RegionExist(true);
                View.ColorMessage(value.Color);
                // The error is shown only for non-empty exception text.
                if (!String.IsNullOrEmpty(value.Exception))
                {
                    View.SetException(value.Exception);
                    View.ShowError();
                }
            }
        }

        public void ShowUploadKey(AutorizationType authType)
        {
            var showUploadKey = false;

            // The upload-key option is shown only for main-key or reserve-key authorization, and
            // every other type hides it.
            showUploadKey = authType == AutorizationType.AuthForMainKey ||
                            authType == AutorizationType.AuthForReserveKey;

            View.ShowUploadKey(showUploadKey);
        }

        public event Action OnSaveCert;
       

        /// <summary>
        /// keyCert must not be null, and only its serial number reaches the view.
        /// </summary>
        public void SetDataFromToken(string nameGek, X509Certificate2 keyCert)
        {
            View.SetTokenInfo(nameGek);
            View.SetIdCert(keyCert.SerialNumber);
        }

        public void SaveCertAction(Action saveCert)
        {
            // Assigning the event replaces every handler already attached with this single action.
            OnSaveCert = saveCert;
        }
        
    }
}
