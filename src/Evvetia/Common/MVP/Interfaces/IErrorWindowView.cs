using System;

using Evvetia.DataTransfer;

namespace Evvetia.Common.MVP.Interfaces
{
    /// <summary>
    /// Окно ошибки: сообщение, подробности и, по выбору, ссылка для сохранения сертификата.
    /// </summary>
    public interface IErrorWindowView : IView
    {
        /// <summary>Raised by the "save certificate" link.</summary>
        event Action OnSaveCert;

        void SetMessage(string message, ErrorState state, bool showSaveCert);

        void SetError(string error);
    }
}
