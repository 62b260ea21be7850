/*
 * Declares the contract of a settings screen for server addresses, proxy use, station identity,
 * authorization and a token file. User actions arrive as parameterless or single-value events. The
 * other side reads addresses, proxy data and the chosen wave and channel from get-only properties,
 * and writes connection check results back through set-only flags. A few values, such as the
 * region address, its receive date and the selected region, are both read and written, so the same
 * value can be filled in from outside and edited by the user.
 */
using ClientConnectors.Connectors;
using ClientConnectors.DataContracts.Federal;
using Evvetia.Crypto.Rsa.Entities;
using Evvetia.DataTransfer;
using Evvetia.Extension;
using StationClient.Core.DatabaseEntities;
using Evvetia.Common.MVP.Interfaces;
using System;
using System.Collections.Generic;
using FP.UrlManagement;
using System.Drawing;
using Region = StationClient.Core.DatabaseEntities.Region;

namespace StationClient.Core.MVP.Interfaces.Settings
{
    public interface ISettingsView : IView
    {
        #region Public Events

        event Action OnQualeRexChanged;

        event Action OnGetSettings;

        event Action OnSaveConnections;

        event Action<bool> OnCheckFederalConnection;

        event Action<bool> OnCheckConnectFullPackage;

        event Action OnCheckRegionConnection;

        event Action OnDetachEvents;

        event Action OnGetCertificate;

        event Action OnAuth;

        event Action<int> OnRegionSelected;

        event Action OnTokenOgeSave;

        event Action OnDeleteTokenOge;
        #endregion

        #region Public Properties
        
        string RegionAdress { get; set; }

        string FederalAdress { get; }

        string FullPackageUrl { get; set; }

        string ReserveFederalAddress { get; }

        int AttemptCount { get; }

        Waves SelectedWave { get; }

        bool UseProxy { get; }

        string ProxyLogin { get; }

        string ProxyPassword { get; }

        /// <summary>
        /// The connection check flags are set-only, so results can only be pushed into the view and
        /// cannot be read back through this interface.
        /// </summary>
        bool CheckConnectionRcoi { set; }

        bool CheckConnectionFederal { set; }
        bool CheckConnectionReserveFederal { set; }

        bool CheckConnectionFullPackage { set; }

        /// <summary>
        /// Nullable, so the view can report that no station code or position is present instead of
        /// returning a number.
        /// </summary>
        int? StationCode { get; }

        int? Position { get; }

        DateTime? RegionAdressReceiveDate { get; set; }

        string MainChanellType { get; }

        string ReserveChanellType { get; }

        bool IsReserve { get; }

        /// <summary>
        /// Read and written as an int, matching the int passed by OnRegionSelected.
        /// </summary>
        int SelectedRegion { get; set; }

        DateTime? CertificatesReceiveDate { get; set; }
        #endregion Public Properties

        #region Public Methods

        void BindForm(SettingsStation settings);

        void ConnectionRcoiErrorMessage(ServerConnectionState state, string message);

        void ConnectionFederalErrorMessage(string message);

        void BindRegions(IEnumerable<Region> regions);

        void RefreshEnableBackButton();

        void SetEnableAuthorizedControls(bool enable);

        void BindStationInfo(int stationCode, int regionCode, int position, bool isReserve);

        void InitWaves(IEnumerable<EnumDescription> items);

        void InitChannels(IEnumerable<EnumDescription> items);

        void BindReconnectSettings(ReconnectSetting reconnectSetting);

        void ChangeAuthorized(bool isAuthorized);

        void RefreshControlsState(bool isAuthorizide, bool isConnected, bool isReserve);

        void RefreshTokenOge(string fileNme, string message, Color color);

        void ApplyOgeToken(OgeTokenContainer token);

        #endregion Public Methods
    }
}
