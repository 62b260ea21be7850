using System;
using System.Drawing;

using Evvetia.Common.MVP.Interfaces;
using Evvetia.DataTransfer;

namespace Evvetia.Common.MVP.Views
{
    /// <summary>
    /// Окно ошибки. A new view for each error (IIgnoreSingleton keeps it out of the single-instance
    /// scan).
    /// </summary>
    public partial class ErrorWindowView : BaseUserControl, IErrorWindowView, IIgnoreSingleton
    {
        public ErrorWindowView()
        {
            InitializeComponent();
        }

        public event Action OnSaveCert;

        /// <summary>
        /// Error shows the error icon, Warning the warning icon, anything else the information icon.
        /// </summary>
        public void SetMessage(string message, ErrorState state, bool showSaveCert)
        {
            _lblMessage.Text = message;
            _pbIcon.Image = (state == ErrorState.Error ? SystemIcons.Error
                : state == ErrorState.Warning ? SystemIcons.Warning
                : SystemIcons.Information).ToBitmap();
            _lnkSaveCert.Visible = showSaveCert;
        }

        /// <summary>An empty text hides the details box.</summary>
        public void SetError(string error)
        {
            _tbError.Text = error;
            _tbError.Visible = !string.IsNullOrEmpty(error);
        }

        private void _lnkSaveCert_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            OnSaveCert?.Invoke();
        }

        private void _btnClose_Click(object sender, EventArgs e)
        {
            ParentForm?.Close();
        }
    }
}
