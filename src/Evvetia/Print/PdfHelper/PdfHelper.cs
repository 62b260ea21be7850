using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BarCodesUtils;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ErrorCorrectionLevel = iTextSharp.text.pdf.qrcode.ErrorCorrectionLevel;

namespace Evvetia.Print.PdfHelper
{
    /// <summary>
    /// Stamps barcodes, text and QR codes onto PDF blanks and joins PDFs. Each stamping method takes
    /// the PDF's bytes and returns a new PDF with the marks drawn over every page; coordinates are in
    /// points from the page's lower-left corner.
    /// </summary>
    public static class PdfHelper
    {
        private const float PointsPerMm = 72f / 25.4f;

        /// <summary>
        /// Fonts with Cyrillic letters, the first present is taken: Arial where Windows keeps its
        /// fonts, else DejaVu Sans (Debian's fonts-dejavu-core).
        /// </summary>
        private static readonly string[] FontFiles =
        {
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial.ttf"),
            "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf"
        };

        /// <summary>
        /// Draws EAN-13 barcodes, each scaled to its Width x Height and turned about its lower-left
        /// corner by BarCodeRotation degrees.
        /// </summary>
        public static byte[] AddBarCodeTOPdf(byte[] pdf, BarcodeToPdf[] barCodes)
        {
            return Stamp(pdf, content =>
            {
                foreach (var barCode in barCodes)
                {
                    var ean = new BarcodeEan { CodeType = Barcode.EAN13, Code = barCode.Code };
                    if (barCode.WithoutDigit)
                        ean.Font = null;
                    var template = ean.CreateTemplateWithBarcode(content, BaseColor.Black, BaseColor.Black);

                    var angle = barCode.BarCodeRotation * Math.PI / 180;
                    float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
                    float scaleX = barCode.Width / template.Width, scaleY = barCode.Height / template.Height;
                    content.AddTemplate(template, scaleX * cos, scaleX * sin, -scaleY * sin, scaleY * cos,
                        barCode.XPos, barCode.YPos);
                }
            });
        }

        /// <summary>
        /// Writes one line of text, its baseline starting at (x, y).
        /// </summary>
        public static byte[] AddTextToBlankPdf(byte[] pdf, string text, float fontSize, float x, float y,
            System.Drawing.Color color)
        {
            var fontFile = FontFiles.FirstOrDefault(File.Exists)
                           ?? throw new FileNotFoundException("No font with Cyrillic letters found: " + string.Join(", ", FontFiles));
            var font = BaseFont.CreateFont(fontFile, BaseFont.IDENTITY_H, BaseFont.EMBEDDED);
            return Stamp(pdf, content =>
            {
                content.BeginText();
                content.SetFontAndSize(font, fontSize);
                content.SetColorFill(new BaseColor(color.R, color.G, color.B));
                content.SetTextMatrix(x, y);
                content.ShowText(text);
                content.EndText();
            });
        }

        /// <summary>
        /// Draws a QR code of text: encoded (UTF-8, with the given error correction) into a raster of
        /// width x height pixels, printed widthMm x heightMm millimetres with its lower-left corner at
        /// (x, y), on a white field that reaches quietZoneMm millimetres beyond it on every side.
        /// </summary>
        public static byte[] AddQRCodeTOPdf(string text, byte[] pdf, float x, float y, int width, int height,
            float widthMm, float heightMm, ErrorCorrectionLevel errorCorrection, float quietZoneMm)
        {
            var hints = new Dictionary<ZXing.EncodeHintType, object>
            {
                { ZXing.EncodeHintType.ERROR_CORRECTION, errorCorrection.ToString() },
                { ZXing.EncodeHintType.CHARACTER_SET, "UTF-8" },
                { ZXing.EncodeHintType.MARGIN, 0 }
            };
            var matrix = new ZXing.QrCode.QRCodeWriter().encode(text, ZXing.BarcodeFormat.QR_CODE, width, height, hints);

            // One bit a pixel, each row padded to whole bytes; in gray with one bit 0 is black.
            var rowBytes = (matrix.Width + 7) / 8;
            var pixels = new byte[rowBytes * matrix.Height];
            for (var row = 0; row < matrix.Height; row++)
                for (var column = 0; column < matrix.Width; column++)
                    if (!matrix[column, row])
                        pixels[row * rowBytes + column / 8] |= (byte)(0x80 >> (column % 8));
            var image = Image.GetInstance(matrix.Width, matrix.Height, 1, 1, pixels);

            float printedWidth = widthMm * PointsPerMm, printedHeight = heightMm * PointsPerMm;
            var quietZone = quietZoneMm * PointsPerMm;
            image.ScaleAbsolute(printedWidth, printedHeight);
            image.SetAbsolutePosition(x, y);
            return Stamp(pdf, content =>
            {
                content.SetColorFill(BaseColor.White);
                content.Rectangle(x - quietZone, y - quietZone, printedWidth + 2 * quietZone, printedHeight + 2 * quietZone);
                content.Fill();
                content.AddImage(image);
            });
        }

        /// <summary>
        /// Joins the PDFs, in order, into one.
        /// </summary>
        public static byte[] MergePdf(byte[][] pdfs)
        {
            using (var output = new MemoryStream())
            {
                var document = new Document();
                var copy = new PdfCopy(document, output);
                document.Open();
                foreach (var pdf in pdfs)
                {
                    var reader = new PdfReader(pdf);
                    for (var page = 1; page <= reader.NumberOfPages; page++)
                        copy.AddPage(copy.GetImportedPage(reader, page));
                    copy.FreeReader(reader);
                    reader.Close();
                }
                document.Close();
                return output.ToArray();
            }
        }

        private static byte[] Stamp(byte[] pdf, Action<PdfContentByte> draw)
        {
            using (var output = new MemoryStream())
            {
                var reader = new PdfReader(pdf);
                var stamper = new PdfStamper(reader, output);
                for (var page = 1; page <= reader.NumberOfPages; page++)
                    draw(stamper.GetOverContent(page));
                stamper.Close();
                reader.Close();
                return output.ToArray();
            }
        }
    }
}
