namespace Scheduler.Core
{
    /// <summary>
    /// Source of the schedule's stages. Registered by the program, but nothing reads stages from
    /// it yet, so it has no members.
    /// </summary>
    public interface IWaveSource
    {
    }
}
