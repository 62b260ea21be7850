/*
 * Contract for watching the regional server connection: it exposes the current State and its
 * connector, checks a given station setting, and reports state changes through two events, one of
 * which also carries an error text.
 */
using System;

using Evvetia.DataTransfer;

using ClientConnectors.Connectors;

using RegionService.Interfaces;

namespace StationClient.Core.CheckConnectors
{
    public interface IRegionCheckConnector
    {
        event Action<ServerConnectionState> OnConnectionChange;
        event Action<ServerConnectionState, string> OnConnectionChangeWithError;

        ServerConnectionState State { get; }
        void Start();

        void Check(SettingsStation setting);

        BaseConnector<IRegionService> Connector { get; }
    }
}
