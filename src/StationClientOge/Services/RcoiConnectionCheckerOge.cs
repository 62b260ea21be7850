namespace StationClientOge.Services;

using System.Windows.Forms;
using Evvetia.DataTransfer;
using Evvetia.Extension;
using StationClient.Core.Properties;
using StationClient.Core.Services;

/// <summary>
/// The РЦОИ label of the main form's status strip: a red ball until a check connects.
/// </summary>
public class RcoiConnectionCheckerOge : IRcoiConnectionChecker
{
  private readonly ToolStripStatusLabel _label = new()
  {
    Name   = "tssRcoi",
    Text   = "РЦОИ",
    Margin = new Padding(10, 3, 0, 2),
    Image  = Resources.ball_red,
  };

  public ToolStripStatusLabel GetLabelStatus()
  {
    return _label;
  }

  /// <summary>
  /// A check in progress shows the wait icon, a connection green, any other state red.
  /// </summary>
  public void SetStatus(ServerConnectionState state)
  {
    switch (state)
    {
      case ServerConnectionState.Reconnect:
        _label.Image = Resources.wait;
        break;
      case ServerConnectionState.Connected:
        _label.Image = Resources.ball_green;
        break;
      default:
        _label.Image = Resources.ball_red;
        break;
    }
    _label.ToolTipText = state.GetDescription();
  }
}
