using System.Drawing;

using Evvetia.Common.MVP.Interfaces;

namespace StationClient.Core.MVP.Interfaces.PrintDBO2
{
    /// <summary>Представление окна отчета</summary>
    public interface IEvvetiaWindowView : IView
    {
        /// <summary>
        /// Title, bold text and additional text are passed as separate parts.
        /// </summary>
        void SetText(string title, string bold, string additionalText);

        /// <summary>Получить предпочтительный размер для печати</summary>
        Size GetSize();

        /// <summary>Отобразить информацию об аккредитории</summary>
        void ShowAdditional();
    }
}
