using System.ComponentModel;

namespace Evvetia.Common
{
    /// <summary>
    /// Tells controls whether they run inside a forms designer; the program clears it at start.
    /// </summary>
    public static class DesignTimeHelper
    {
        public static bool IsInDesignMode { get; set; } = LicenseManager.UsageMode == LicenseUsageMode.Designtime;
    }
}
