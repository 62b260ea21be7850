using System;
using System.Windows.Forms;
using ClientConnectors.Connectors;
using ClientConnectors.DataContracts.Federal;
using Evvetia.DataTransfer;

namespace StationClient.Core.CheckConnectors
{
    public interface IQualeRexManager
    {
        event Action<string, ServerConnectionState> OnFullPackageAdressChange;
        event Action<bool> OnFederalPortalStateChanged;
        /// <summary>
        /// OnConnectionStateChanged and OnConnectionTypeChanged share an argument type. Subscribe
        /// to the one that matches the change you need.
        /// </summary>
        event EventHandler<FederalConnectionStateChangedEventArgs> OnConnectionStateChanged;
        event Action<bool> OnOldVersionModeChanged;

        string FederalAddress { get; }
        string ReserveFederalAddress { get; }

        bool CanUseReserve { get; }

        /// <summary>
        /// true switches to the reserve portal and false returns to the main one. ActiveIsReserve
        /// reports which is in use.
        /// </summary>
        void SwitchToReserveSchema(bool useReserveSchema);

        ServerConnectionState State { get; }
        bool ActiveIsReserve { get; }

        bool OldVersionMode { get; }

        void Start();

        /// <summary>
        /// timeout defaults to 120, and uri, login, password and settings default to null.
        /// serviceTimeout, when given, replaces timeout; doWaitReceipt passes errors to the caller
        /// as throwException does.
        /// </summary>
        TResult Execute<TContract, TResult>(Func<TContract, TResult> command, bool showError = false, int timeout = 120, string uri = null, bool throwException = false,
           string login = null, string password = null, SettingsStation settings = null, int? serviceTimeout = null, bool doWaitReceipt = false);

        TResult Execute<TContract, TResult>(IWin32Window owner, Func<TContract, TResult> command, bool showError = false, int timeout = 120, string uri = null, bool throwException = false,
            string login = null, string password = null, SettingsStation settings = null);

        /// <summary>
        /// Unlike the Func overloads, the Action overloads take no uri argument. timeoutSecond, when
        /// given, replaces timeout; doRetrySendCheck passes errors to the caller as throwException
        /// does; no answers are cached, so useCache changes nothing.
        /// </summary>
        void Execute<TContract>(Action<TContract> command, bool showError = false, int timeout = 120, bool throwException = false, string login = null, string password = null,
            SettingsStation settings = null, bool useCache = false, int? timeoutSecond = null, bool doRetrySendCheck = false);

        /// <summary>
        /// ignoreException only logs a failure: no error window and no exception to the caller.
        /// </summary>
        void Execute<TContract>(IWin32Window owner, Action<TContract> command, bool showError = false, int timeout = 120, bool throwException = false, string login = null,
            string password = null, SettingsStation settings = null, bool ignoreException = false);

        void ResetCurrentConnection();

        bool IsWellFormedUriString(string uri);

        event EventHandler<FederalConnectionStateChangedEventArgs> OnConnectionTypeChanged;
    }
}
