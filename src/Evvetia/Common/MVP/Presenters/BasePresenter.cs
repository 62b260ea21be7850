using System.Windows.Forms;

using Evvetia.Common.MVP.Interfaces;
using Evvetia.Common.Services;

namespace Evvetia.Common.MVP.Presenters
{
    /// <summary>
    /// Базовый презентер. McvPresenters registers every class whose direct base type is this one.
    /// </summary>
    public abstract class BasePresenter<TView> where TView : IView
    {
        protected BasePresenter(TView view, IDatasourceService datasource)
        {
            View = view;
            Datasource = datasource;
        }

        public TView View { get; }

        /// <summary>The view's control, to place on a form or to use as a dialog owner.</summary>
        public Control ViewControl => View.Control;

        /// <summary>May be null for a presenter that keeps no data.</summary>
        protected IDatasourceService Datasource { get; }

        /// <summary>
        /// Called each time the page is shown; a presenter refreshes its view here.
        /// </summary>
        public virtual void DisplayStep()
        {
        }
    }
}
