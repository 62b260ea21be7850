/*
 * Contract for a monitor of data transfer requests, controlled by Start, Stop and ForceUpdate,
 * that uses two events to signal when station completion state or transfer headers should be
 * refreshed.
 */
using ClientConnectors.DataContracts;
using ClientConnectors.DataContracts.Federal;

using StationClient.Core.DatabaseEntities;

using System;

namespace StationClient.Core.Core.Upload
{
    /// <summary>
    /// Интерфейс монитора запросов на передачу данных
    /// </summary>
    public interface IFileUploaderMonitor
    {
        void Start();

        void Stop();

        void ForceUpdate();

        event Action RefreshStationCompleteState;

        event Action RefreshTransferHeaders;
    }
}
