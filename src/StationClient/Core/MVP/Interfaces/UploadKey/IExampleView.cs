using Evvetia.Common.MVP.Interfaces;

namespace StationClient.Core.MVP.Interfaces.UploadKey
{
    /// <summary>
    /// Представление-образец; ExamplePresenter uses no more than IView.
    /// </summary>
    public interface IExampleView : IView
    {
    }
}
