using System;
using System.ComponentModel;

namespace Evvetia.Common.Infrastructure.Enums
{
    /// <summary>
    /// Data channel of the station. Flags: a channel setting keeps the descriptions of the chosen
    /// flags joined by ", ".
    /// </summary>
    [Flags]
    public enum ChannelTypes
    {
        [Description("ГОСТ Р 34.10-2012 256 бит")]
        CspGost2012_256 = 1,
        [Description("ГОСТ Р 34.10-2012 512 бит")]
        CspGost2012_512 = 2
    }
}
