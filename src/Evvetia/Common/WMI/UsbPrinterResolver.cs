namespace Evvetia.Common.WMI
{
    /// <inheritdoc cref="IUsbPrinterResolver"/>
    public class UsbPrinterResolver : IUsbPrinterResolver
    {
    }
}
