/*
 * Contract for a monitor started for one exam date that reports package requests as a list of
 * invoices.
 */
using System;
using System.Collections.Generic;
using ClientConnectors.DataContracts.Federal;

namespace StationClient.Core.Core.Upload
{
    /// <summary>Интерфейс монитора запросов на формирование пакетов</summary>
    public interface IPackageRequestMonitor
    {
        event Action<IEnumerable<InvoiceDto>> PackageRequestRefresh;

        void Start(DateTime examDate);

        void Stop();
    }
}
