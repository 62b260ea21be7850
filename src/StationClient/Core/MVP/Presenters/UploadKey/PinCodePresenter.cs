/*
 * Presenter for the PIN code view that only passes the view and datasource to the base presenter
 * and adds no behaviour of its own.
 */
namespace StationClient.Core.MVP.Presenters.UploadKey
{
    using StationClient.Core.MVP.Interfaces.UploadKey;
    using Evvetia.Common.MVP.Presenters;
    using Evvetia.Common.Services;

    public class PinCodePresenter : BasePresenter<IPinCodeView>
    {
        public PinCodePresenter(IPinCodeView view, IDatasourceService datasource)
            : base(view, datasource)
        {
        }
    }
}
