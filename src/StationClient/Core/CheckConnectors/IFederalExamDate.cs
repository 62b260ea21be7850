/*
 * Contract for a component with a start call and an on-demand refresh.
 */
namespace StationClient.Core.CheckConnectors
{
    public interface IFederalExamDate
    {
        void Start();

        void ForceUpdate();
    }
}
