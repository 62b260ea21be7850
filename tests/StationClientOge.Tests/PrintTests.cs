/*
 * Checks the PdfHelper stamping steps on a one-page A4 PDF built in memory: barcodes, text and a
 * QR code are drawn onto the page without adding pages, and merging adds up the page counts of its
 * inputs.
 */
namespace StationClientOge.Tests;

using System.Drawing;
using System.IO;
using BarCodesUtils;
using Evvetia.Print.PdfHelper;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Xunit;
using ErrorCorrectionLevel = iTextSharp.text.pdf.qrcode.ErrorCorrectionLevel;

public class PrintTests
{
  private static byte[] OnePagePdf()
  {
    using var output = new MemoryStream();
    var document = new Document(PageSize.A4);
    PdfWriter.GetInstance(document, output);
    document.Open();
    document.Add(new Paragraph("blank"));
    document.Close();
    return output.ToArray();
  }

  private static int Pages(byte[] pdf) => new PdfReader(pdf).NumberOfPages;

  [Fact]
  public void MarksStayOnTheOnePageAndMergingAddsThePages()
  {
    var blank = OnePagePdf();
    var marked = PdfHelper.AddBarCodeTOPdf(blank, new[]
    {
      new BarcodeToPdf { Code = "2300000000009", XPos = 53F, YPos = 676F, Width = 138, Height = 39 },
      new BarcodeToPdf { Code = "2300000000009", XPos = 550F, YPos = 692F, WithoutDigit = true, BarCodeRotation = 90, Width = 120, Height = 20 }
    });
    marked = PdfHelper.AddTextToBlankPdf(marked, "05 ФИЗ", 18f, 163.5f, 758F, Color.Black);
    // The QR text must begin with the barcode, the second code and the region, each followed by a
    // semicolon.
    var qrText = QrCodeGenerator.GetBlankQrData(new QrCodeParam { Barcode = "2300000000009", BarcodeC = "0000000000000", RegionCode = 5 });
    marked = PdfHelper.AddQRCodeTOPdf(qrText, marked, 19f, 731f, 120, 120, 21f, 21f, ErrorCorrectionLevel.M, 1.17f);

    Assert.StartsWith("2300000000009;0000000000000;5;", qrText);
    Assert.True(marked.Length > blank.Length);
    Assert.Equal(1, Pages(marked));
    // Trace: the inner merge gives 1 + 1 = 2 pages, and the outer one gives 1 + 1 + 2 = 4.
    Assert.Equal(4, Pages(PdfHelper.MergePdf(new[] { marked, blank, PdfHelper.MergePdf(new[] { blank, marked }) })));
  }
}
