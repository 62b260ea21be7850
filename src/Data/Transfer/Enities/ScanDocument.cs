using Evvetia.Common.Infrastructure.Enums;

namespace Data.Transfer.Enities
{
    /// <summary>
    /// A scanned document, of the kind its barcode tells.
    /// </summary>
    public class ScanDocument
    {
        public BlankBarcodeType DocType { get; set; }
    }
}
