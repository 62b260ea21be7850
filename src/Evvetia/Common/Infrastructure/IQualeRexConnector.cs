namespace Evvetia.Common.Infrastructure
{
    /// <summary>
    /// A federal portal connector that can move between the main and the reserve address.
    /// </summary>
    public interface IQualeRexConnector
    {
        void SwitchToReserveSchema(bool useReserveSchema);
    }
}
