/*
 * View contract for asking whether to keep waiting for the main federal portal or switch to the
 * reserve one.
 */
using System;

using Evvetia.Common.MVP.Interfaces;

namespace StationClient.Core.CheckConnectors.MVP.Interfaces
{
    /// <summary>Представление запроса на переключение на резервный федеральный портал</summary>
    public interface IReserveModeRequestView : IView
    {
        /// <summary>
        /// Raised with true for the reserve portal and false for continuing to wait.
        /// </summary>
        event Action<bool> OnReserveModeSelected;

        string FederalAddress { get; set; }

        string ReserveFederalAddress { get; set; }

        int AttemptCount { get; set; }

        void SetCurrentState(string federalAddress, string reserveAddress);
    }
}
