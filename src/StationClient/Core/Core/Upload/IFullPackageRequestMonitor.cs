using ClientConnectors.DataContracts.Federal;
using System;

namespace StationClient.Core.Core.Upload
{
    /// <summary>
    /// Интерфейс монитора запросов на формирование выгрузки федерального портала
    /// </summary>
    public interface IFullPackageRequestMonitor
    {
        void Start();

        void Stop();

        /// <summary>
        /// Delivers the whole current list of full packages as one array.
        /// </summary>
        event Action<FullPackageDto[]> PackageRequestRefresh;
    }
}
