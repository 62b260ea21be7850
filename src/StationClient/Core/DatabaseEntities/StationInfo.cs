/*
 * Datasource record of a station's codes, position, reserve and authorization state, plus an
 * identifier.
 */
using Evvetia.Common.Services;
using System;

namespace StationClient.Core.DatabaseEntities
{
    public class StationInfo : DatasourceEnity
    {
        public StationInfo()
        {
            // Each new instance gets a fresh StationId, and the private setter stops outside code
            // from reassigning it.
            StationId = Guid.NewGuid();
        }

        public int StationCode { get; set; }

        public int RegionCode { get; set; }

        public int Position { get; set; }

        public bool IsReserve { get; set; }

        public Guid StationId { get; private set; }

        public bool IsAuthorized { get; set; }
    }
}
