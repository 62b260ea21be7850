namespace Scheduler.Core
{
    /// <summary>
    /// Регион (субъект РФ) из справочника расписания.
    /// </summary>
    public class ScheduleRegion
    {
        public ScheduleRegion(int regionCode, string regionName)
        {
            RegionCode = regionCode;
            RegionName = regionName;
        }

        public int RegionCode { get; }

        public string RegionName { get; }
    }
}
