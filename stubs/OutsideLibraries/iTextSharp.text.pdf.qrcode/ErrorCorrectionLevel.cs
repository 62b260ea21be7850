// Stand-in for ErrorCorrectionLevel of iTextSharp 5's QR encoder (namespace iTextSharp.text.pdf.qrcode),
// which the served iTextSharp port (iTextSharp.LGPLv2.Core, of iTextSharp 4.1.6) lacks: only the level
// CommonLogic names. Evvetia.Print's PdfHelper hands its name to ZXing.Net's QR encoder. Not the real library.
namespace iTextSharp.text.pdf.qrcode
{
    /// <summary>
    /// Error correction level of a QR code: M restores about 15% of the code.
    /// </summary>
    public enum ErrorCorrectionLevel
    {
        M
    }
}
