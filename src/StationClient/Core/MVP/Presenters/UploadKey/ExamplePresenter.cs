/*
 * Connects IExampleView to the data source through the base presenter, subscribing to no view
 * events and adding no behavior of its own.
 */
using Evvetia.Common.MVP.Presenters;
using Evvetia.Common.Services;
using StationClient.Core.MVP.Interfaces.UploadKey;

namespace StationClient.Core.MVP.Presenters.UploadKey
{
    public class ExamplePresenter : BasePresenter<IExampleView>
    {
        public ExamplePresenter(IExampleView view, IDatasourceService datasource) : base(view, datasource)
        {
           
        }
    }
}
