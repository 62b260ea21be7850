using System;
using System.Drawing;
using System.Windows.Forms;
using Evvetia.Common.Extensions;
using Evvetia.Common.MVP.Interfaces;
using Evvetia.Common.MVP.Views;
using StationClient.Core.MVP.Interfaces.PrintDBO2;

namespace StationClient.Core.MVP.Views.PrintDBO2
{
    /// <summary>
    /// Окно подтверждения печати: «Да» closes the form with DialogResult.Yes, «Нет» with No. A new
    /// window for each print run (IIgnoreSingleton).
    /// </summary>
    public partial class EvvetiaWindowView : BaseUserControl, IEvvetiaWindowView, IIgnoreSingleton
    {
        public EvvetiaWindowView()
        {
            InitializeComponent();
        }

        public void SetText(string title, string bold, string additionalText)
        {
            _lblTitle.Text = title;
            _lblBold.Text = bold;
            _lblAdditional.Text = additionalText;
        }

        /// <summary>The designer size, which leaves room for the additional text.</summary>
        public Size GetSize()
        {
            return Size;
        }

        /// <summary>Called from the presenter's ticker thread.</summary>
        public void ShowAdditional()
        {
            this.DoInvoke(() => _lblAdditional.Visible = true);
        }

        private void _btnYes_Click(object sender, EventArgs e)
        {
            CloseWith(DialogResult.Yes);
        }

        private void _btnNo_Click(object sender, EventArgs e)
        {
            CloseWith(DialogResult.No);
        }

        private void CloseWith(DialogResult result)
        {
            if (ParentForm == null)
                return;
            ParentForm.DialogResult = result;
            ParentForm.Close();
        }
    }
}
