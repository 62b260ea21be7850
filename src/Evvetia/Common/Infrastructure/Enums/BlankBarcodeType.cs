using System;

namespace Evvetia.Common.Infrastructure.Enums
{
    /// <summary>
    /// Kind of a scanned document, as its barcode tells. Flags: BadFormat marks a document of any
    /// kind, and FormsMask covers the bits of the station forms, which are counted together.
    /// </summary>
    [Flags]
    public enum BlankBarcodeType
    {
        RegistrationBlank = 1,
        EVVETIARegistration = 2,
        Blank1 = 4,
        Blank2Sh1 = 8,
        Blank2Sh2 = 16,
        DopList = 32,
        Vedomost = 64,
        FormsMask = 0xFF00,
        BadFormat = 0x10000
    }
}
