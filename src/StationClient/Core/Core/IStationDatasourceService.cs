/*
 * Contract for loading a set of entities of one type into the data source.
 */
using Evvetia.Common.Services;
using System.Collections.Generic;

namespace StationClient.Core.Core
{
    public interface IStationDatasourceService
    {
        void Initialize<T>(IEnumerable<T> items) where T : DatasourceEnity;
    }
}
