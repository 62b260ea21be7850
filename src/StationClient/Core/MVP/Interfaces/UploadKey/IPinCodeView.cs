using Evvetia.Common.MVP.Interfaces;

namespace StationClient.Core.MVP.Interfaces.UploadKey
{
    /// <summary>
    /// Представление ввода пин-кода; PinCodePresenter uses no more than IView.
    /// </summary>
    public interface IPinCodeView : IView
    {
    }
}
