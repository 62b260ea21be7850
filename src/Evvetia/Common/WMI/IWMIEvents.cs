using System;
using System.Collections.Generic;

namespace Evvetia.Common.WMI
{
    /// <summary>
    /// Device changes: removable drives plugged in or out, printers added or removed.
    /// </summary>
    public interface IWMIEvents
    {
        /// <summary>The set of removable drives changed.</summary>
        event Action OnUsbChange;

        /// <summary>The printer list changed; gives the new list.</summary>
        event Action<IEnumerable<string>> OnPrinters;
    }
}
