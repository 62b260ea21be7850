/*
 * User control asking whether to keep retrying the main federal portal or switch to the reserve
 * one. Either button first raises OnReserveModeSelected with the choice and then closes the
 * hosting form, so listeners have the answer before the dialog ends. The message text is built
 * from a template once both addresses are known.
 */
using Evvetia.Common.MVP.Views;

using StationClient.Core.CheckConnectors.MVP.Interfaces;

using System;
using System.Windows.Forms;

namespace StationClient.Core.CheckConnectors.MVP.Views
{
    /// <summary>Представление выбора федерального портала при старте приложения</summary>
    public partial class ReserveModeRequestView : BaseUserControl, IReserveModeRequestView
    {
        public ReserveModeRequestView()
        {
            InitializeComponent();
        }

        public event Action<bool> OnReserveModeSelected;

        #region IReserveModeRequestView

        public string FederalAddress { get; set; }

        public string ReserveFederalAddress { get; set; }

        public int AttemptCount { get; set; }

        /// <summary>
        /// The template takes the main address as {0} and the reserve address as {1}, replacing the
        /// placeholder text set up in the designer.
        /// </summary>
        public void SetCurrentState(string federalAddress, string reserveAddress)
        {
            lblInfo.Text = string.Format(message, federalAddress, reserveAddress);
        }

        #endregion

        private void btnWait_Click(object sender, EventArgs e)
        {
            SelectMode(false);
            // ParentForm is the window hosting this control; closing it ends the dialog.
            ParentForm.Close();
        }

        private void btnSwitchToReserve_Click(object sender, EventArgs e)
        {
            SelectMode(true);
            ParentForm.Close();
        }

        private void SelectMode(bool switchToReserve)
        {
            // With no subscriber the choice is simply dropped, while the form is still closed by
            // the caller.
            if (OnReserveModeSelected != null)
            {
                OnReserveModeSelected(switchToReserve);
            }
        }
    }
}
