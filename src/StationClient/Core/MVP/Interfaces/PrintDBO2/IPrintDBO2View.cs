/*
 * Declares the contract of a print screen. User actions arrive as events that carry a blank kind,
 * a printer name, or an int with a statistics status. The other side reads the chosen printer and
 * the count from get-only properties. It pushes back printer lists, control states, information
 * text with two flags, and statistics rows.
 */
using Evvetia.Common.Infrastructure.Enums.Common;
using Evvetia.Common.MVP.Interfaces;
using StationClient.Core.MVP.Views.PrintDBO2;
using System;
using System.Collections.Generic;

namespace StationClient.Core.MVP.Interfaces.PrintDBO2
{
    public interface IPrintDBO2View: IView
    {
        #region Public Events

        event Action<BlankKind> OnReceiveAndPrint;

        event Action<BlankKind> OnTestPrint;

        event Action<string> OnPrinterChanged;

        event Action<int, DboStatisticsStatus> OnSetPrintState;

        #endregion Public Events

        #region Public Properties

        string SelectedPrinter { get; }

        int PrintNumberCount { get; }

        #endregion Public Properties

        #region Public Methods

        void SetVisibleWarning(bool visible);

        void BindPrinters(List<string> items);

        /// <summary>
        /// Same signature as RefreshControlsState in the settings and transfer-files views.
        /// </summary>
        void RefreshControlsState(bool isAuthorizide, bool isConnected, bool isReserve);

        void UpdateDboInformation(string information, bool activeChina, bool activePhysics);

        void UpdateDboStatistics(IEnumerable<DboBlankStatisticCover> items);

        #endregion Public Methods
    }
}
