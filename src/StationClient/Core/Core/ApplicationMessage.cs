/*
 * Acts as an in-process message hub: each On... method raises its matching event, so changes to
 * station, region, position, reserve state, federal connection string, authorization, exam dates
 * and reserve channel reach all subscribers. It also holds the current exam dates and a flag
 * saying they need refetching. A federal connection string change sets that flag.
 * OnExamDatesChange replaces the stored dates and notifies subscribers only when
 * IsCollectionsEquals reports the new dates differ from the stored ones.
 */
using Evvetia.Extension;
using System;
using System.Collections.Generic;

namespace StationClient.Core.Core
{
    public class ApplicationMessage : IApplicationMessage
    {
        public event Action StationChange;

        public event Action RegionChange;

        public event Action PositionChange;

        public event Action<bool> IsReserveChange;

        public event Action<string> FederalConnectionStringChange;

        public event Action<bool?> AuthorizationChange;

        public event Action<IEnumerable<DateTime>> ExamDatesChange;

        public event Action<string> ReserveChannelChange;

        public ApplicationMessage()
        {
            // Starts true so exam dates are fetched on the first check; until then there are none.
            NeedUpdateExamDates = true;
            ExamDates = new List<DateTime>();
        }

        public void OnStationChange()
        {
            StationChange?.Invoke();
        }

        public void OnRegionChange()
        {
            RegionChange?.Invoke();
        }

        public void OnPositionChange()
        {
            PositionChange?.Invoke();
        }

        public void OnIsReserveChange(bool isReserve)
        {
            IsReserveChange?.Invoke(isReserve);
        }

        public void OnFederalConnectionStringChange(string connectionString)
        {
            // The flag is set before the event fires, so handlers already see NeedUpdateExamDates
            // as true; nothing in this class clears it.
            NeedUpdateExamDates = true;
            FederalConnectionStringChange?.Invoke(connectionString);
        }

        public void OnAuthorizationChange(bool? isAuthorizated)
        {
            AuthorizationChange?.Invoke(isAuthorizated);
        }

        public void OnExamDatesChange(IEnumerable<DateTime> examDates)
        {
            if (!examDates.IsCollectionsEquals(this.ExamDates))
            {
                // This method never stores null: a null argument becomes an empty list, but the
                // event still passes subscribers the original argument, which may be null.
                this.ExamDates = examDates ?? new List<DateTime>();

                ExamDatesChange?.Invoke(examDates);
            }
        }

        public void OnReserveChannelChange(string reserveChannelType)
        {
            ReserveChannelChange?.Invoke(reserveChannelType);
        }

        public bool NeedUpdateExamDates { get; set; }

        public IEnumerable<DateTime> ExamDates { get; set; }
    }
}
