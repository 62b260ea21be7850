using Scheduler.Core;

namespace Scheduler.Oge
{
    /// <summary>
    /// Stages of the OGE schedule; IWaveSource has no members yet, see there.
    /// </summary>
    public class WaveSourceOge : IWaveSource
    {
    }
}
