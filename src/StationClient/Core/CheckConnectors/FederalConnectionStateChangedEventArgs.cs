/*
 * Carries the connection type, its state and the main and reserve addresses to handlers of a
 * federal connection state change.
 */
namespace StationClient.Core.CheckConnectors
{
	using System;

	using Evvetia.DataTransfer;

	public class FederalConnectionStateChangedEventArgs : EventArgs
	{
		public QualeRexManager.ConnectionType CurrentConnectionType { get; set; }

		public ServerConnectionState CurrentState { get; set; }

		public string MainAddress { get; set; }

		public string ReserveAddress { get; set; }
	}
}
