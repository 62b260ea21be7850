using System;
using System.Drawing;
using System.Windows.Forms;
using Evvetia.Common.MVP.Views;
using StationClient.Core.MVP.Interfaces.UploadKey;

namespace StationClient.Core.MVP.Views.UploadKey
{
    /// <summary>
    /// Итог авторизации: член ГЭК и сертификат токена, ответы портала о сертификате, назначении
    /// на экзамен, дате экзамена и регионе, текст ошибки.
    /// </summary>
    public partial class ReportView : BaseUserControl, IReportView
    {
        public ReportView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// No control of this view raises it; ReportPresenter has nothing to do on it.
        /// </summary>
        public event Action SaveToSert;

        public event Action OnSaveCertificateLink;

        public void SertExist(string messageSert)
        {
            _lblSert.Text = messageSert;
        }

        public void Appointed(string appoindedExamMessage, bool isAppointedExam)
        {
            _lblAppointed.Text = appoindedExamMessage;
            _lblAppointed.ForeColor = isAppointedExam ? Color.Green : Color.Red;
        }

        public void CurretExamDate(bool examSuccess, string examMessage)
        {
            _lblExamDate.Text = examMessage;
            _lblExamDate.ForeColor = examSuccess ? Color.Green : Color.Red;
        }

        public void RegionExist(bool regionExist)
        {
            _lblRegion.Text = regionExist ? "Регион станции подтверждён" : "Регион станции не подтверждён";
            _lblRegion.ForeColor = regionExist ? Color.Green : Color.Red;
        }

        /// <summary>
        /// The portal's colour (ARGB) for its exam message; 0 keeps the colour the result gave.
        /// </summary>
        public void ColorMessage(int color)
        {
            if (color != 0)
            {
                _lblExamDate.ForeColor = Color.FromArgb(color);
            }
        }

        public void SetException(string exception)
        {
            _tbException.Text = exception;
        }

        public void ShowError()
        {
            _tbException.Visible = true;
        }

        /// <summary>
        /// The first call for each authorisation: what the last one showed is cleared.
        /// </summary>
        public void SetTokenInfo(string nameGek)
        {
            _lblName.Text = "Член ГЭК: " + nameGek;
            _lblSert.Text = _lblAppointed.Text = _lblExamDate.Text = _lblRegion.Text = _tbException.Text = "";
            _tbException.Visible = false;
        }

        public void SetIdCert(string serialNumber)
        {
            _lblIdCert.Text = "Серийный номер сертификата: " + serialNumber;
        }

        /// <summary>
        /// Shown for the key requests, whose report means no key was saved.
        /// </summary>
        public void ShowUploadKey(bool isVisible)
        {
            _lblUploadKey.Visible = isVisible;
        }

        private void LnkSaveCertificate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnSaveCertificateLink?.Invoke();
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            ParentForm?.Close();
        }
    }
}
