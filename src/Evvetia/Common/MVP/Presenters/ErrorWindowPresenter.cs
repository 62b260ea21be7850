using System;

using Evvetia.Common.MVP.Interfaces;
using Evvetia.DataTransfer;

namespace Evvetia.Common.MVP.Presenters
{
    /// <summary>
    /// Презентер окна ошибки. Not a singleton: each resolve gets a fresh window, so handlers added
    /// to OnSaveCert belong to one error only.
    /// </summary>
    public class ErrorWindowPresenter : BasePresenter<IErrorWindowView>, IIgnoreSingleton
    {
        public ErrorWindowPresenter(IErrorWindowView view) : base(view, null)
        {
            View.OnSaveCert += () => OnSaveCert?.Invoke();
        }

        /// <summary>Raised when the operator asks to save the certificate.</summary>
        public event Action OnSaveCert;

        /// <summary>
        /// The state picks the icon; showSaveCert shows the link that raises OnSaveCert.
        /// </summary>
        public void SetMessage(string message, ErrorState state, bool showSaveCert = false)
        {
            View.SetMessage(message, state, showSaveCert);
        }

        /// <summary>Technical details, shown under the message.</summary>
        public void SetError(string error)
        {
            View.SetError(error);
        }
    }
}
