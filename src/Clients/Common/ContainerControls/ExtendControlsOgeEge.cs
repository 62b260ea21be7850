using System.ComponentModel;
using System.Windows.Forms;

using Evvetia.Common.Configurations;

namespace Clients.Common.ContainerControls
{
    /// <summary>
    /// Marks controls that belong to one interface variant (OGE or EGE) only; such a control is
    /// hidden when the program runs as another variant.
    /// </summary>
    public class ExtendControlsOgeEge : Component
    {
        /// <summary>Hides control unless the configured UiType is technology.</summary>
        public void SetTechnology(Control control, UiTechnology technology)
        {
            if (ConfigurationService.UiType != technology)
                control.Visible = false;
        }
    }
}
