/*
 * Application-wide change notifications: each event has a method of matching name, so one
 * component can announce changes of station, region, position, reserve mode, federal connection
 * string, reserve channel, authorization or exam dates and others can subscribe to them.
 */
using StationClient.Core.DataInit;

using Scheduler.Core;

using System;
using System.Collections.Generic;

namespace StationClient.Core.Core
{
    /// <summary>
    /// Глобальные оповещения об изменении важных свойствах страницы
    /// </summary>
    public interface IApplicationMessage
    {
        event Action StationChange;

        event Action RegionChange;

        event Action PositionChange;

        event Action<bool> IsReserveChange;

        event Action<string> FederalConnectionStringChange;

        event Action<string> ReserveChannelChange;

        /// <summary>
        /// The nullable flag allows a third, unknown authorization state besides true and false.
        /// </summary>
        event Action<bool?> AuthorizationChange;

        event Action<IEnumerable<DateTime>> ExamDatesChange;

        void OnStationChange();

        void OnRegionChange();

        void OnPositionChange();

        void OnIsReserveChange(bool isReserve);

        void OnFederalConnectionStringChange(string connectionString);

        void OnReserveChannelChange(string reserveChannelType);

        void OnAuthorizationChange(bool? isAuthorizated);

        void OnExamDatesChange(IEnumerable<DateTime> examDates);

        /// <summary>
        /// Together with ExamDates, holds the last known exam dates and whether they have to be
        /// reloaded.
        /// </summary>
        bool NeedUpdateExamDates { get; set; }

        IEnumerable<DateTime> ExamDates { get; set; }
    }
}
