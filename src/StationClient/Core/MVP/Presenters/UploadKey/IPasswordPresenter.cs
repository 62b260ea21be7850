/*
 * Lets a caller reach the WinForms control behind a password presenter.
 */
using System.Windows.Forms;

namespace StationClient.Core.MVP.Presenters.UploadKey
{
    public interface IPasswordPresenter
    {
        Control ViewControl { get; }
    }
}
