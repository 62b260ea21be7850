/*
 * Gives access to a status-bar label and accepts a server connection state to show on it.
 */
using Evvetia.DataTransfer;
using System.Windows.Forms;

namespace StationClient.Core.Services
{
    public interface IRcoiConnectionChecker
    {
        ToolStripStatusLabel GetLabelStatus();
        void SetStatus(ServerConnectionState state);
    }
}
