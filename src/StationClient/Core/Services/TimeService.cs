/*
 * Supplies the current time from the region service, falling back to the local clock whenever no
 * connection is available or the remote call throws.
 */
using System;
using ClientConnectors.Connectors;
using CommonServiceLocator;
using Evvetia.Common.Infrastructure;
using RegionService.Interfaces;

namespace StationClient.Core.Services
{
    public class TimeService
    {
        private readonly BaseConnector<IRegionService> _connector;
        private readonly ILogger _logger;
        private static TimeService _timeService;
        private static readonly object locker = new object();

        public TimeService(BaseConnector<IRegionService> connector, ILogger logger)
        {
            _connector = connector;
            _logger = logger;
        }

        /// <summary>
        /// Resolves one shared instance from the service locator on first use, under a lock so that
        /// concurrent first calls resolve it only once.
        /// </summary>
        public static DateTime ServerTime()
        {
            lock (locker)
            {
                if (_timeService == null)
                {
                    _timeService = ServiceLocator.Current.GetInstance<TimeService>();
                }
            }

            return _timeService.GetServiceTime();
        }

        private DateTime GetServiceTime()
        {
            var connectionProxy = _connector.Connector();
            // Both a missing proxy and a proxy without a connector yield the local DateTime.Now
            // instead of an error.
            if (connectionProxy == null) return DateTime.Now;
            if (connectionProxy.Connector == null) return DateTime.Now;
            try
            {
                return connectionProxy.Connector.GetServiceTime();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, true);
                return DateTime.Now;
            }
        }
    }
}
