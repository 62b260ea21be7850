/*
 * Presenter that shows the reserve-portal prompt as a modal dialog and records the user's choice
 * in UseReserveSchema, which the caller reads once ShowDialog has returned.
 */
using Evvetia.Common.Helper;
using Evvetia.Common.MVP.Presenters;
using Evvetia.Common.Services;

using StationClient.Core.CheckConnectors.MVP.Interfaces;

using System.Windows.Forms;
using ClientConnectors.Connectors;

namespace StationClient.Core.CheckConnectors.MVP.Presenters
{
    public class ReserveModeRequestPresenter : BasePresenter<IReserveModeRequestView>
    {
        /// <summary>
        /// Stays false until the view raises its selection event, so closing the window without
        /// pressing a button leaves it false.
        /// </summary>
        public bool UseReserveSchema { get; private set; }

        public ReserveModeRequestPresenter(IReserveModeRequestView view, IDatasourceService datasource) : base(view, datasource)
        {
            this.View.OnReserveModeSelected += View_OnReserveModeSelected;

            datasource.Get<SettingsStation>();
        }

        public DialogResult ShowDialog(string federalAddress, string reserveAddress)
        {
            // The prompt text is filled before the window is shown, so it opens with both
            // addresses in place.
            View.SetCurrentState(federalAddress, reserveAddress);
            return FormViewer.ShowModal(null, ViewControl, "Соединение с федеральным порталом отсутствует");
        }

        private void View_OnReserveModeSelected(bool useReserveSchema)
        {
            UseReserveSchema = useReserveSchema;
        }
    }
}
