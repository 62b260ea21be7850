/*
 * Stamps an exam registration blank. It takes the source PDF bytes, draws the blank number as two
 * barcodes, optionally adds the region code, subject code and subject name as text, and finally
 * adds a QR code whose data comes from GetBlankQrData. Each PdfHelper call returns new PDF bytes
 * that feed the next call, so the marks are layered in exactly this order.
 */
using System;
using System.Drawing;
using BarCodesUtils;
using ClientConnectors.DataContracts.Federal;
using iTextSharp.text.pdf.qrcode;
using Evvetia.Print.PdfHelper;
using Scheduler.Core.Enums;
using StationClient.Core.Core;

namespace StationClient.Core.Utils
{
    public class CommonLogic
    {
        /// <summary>
        /// Copies the arguments into a QrCodeParam, adds fixed BarcodeC and AuditoriumCode values,
        /// and returns the string that QrCodeGenerator builds from it.
        /// </summary>
        public static string GetBlankQrData(string number, DateTime timeGeneration, string computerUniqueHash, int regionCode, int subjectCode, int stationCode, int positionNumber,bool isReserv, ExamType examType)
        {
            return QrCodeGenerator.GetBlankQrData(new QrCodeParam
            {
                Barcode = number,
                TmeGeneration = timeGeneration,
                ComputerUniqueHash = computerUniqueHash,
                RegionCode = regionCode,
                StationCode = stationCode,
                SubjectCode = subjectCode,
                PositionNumber = positionNumber,
                IsReserve = isReserv,
                examType = examType,
                BarcodeC = "0000000000000",
                AuditoriumCode = 7777
            });
        }
        public static byte[] CreateBlank(string number, int regionCode, int stationCode, int positionNumber,
            int subjectCode, string subjectName, bool isReserv, byte[] sourceBlank,
            string uniqueHash, ExamType examType, bool addRegionCode=true, bool addSubject = false)
        {
            var resultBlank = sourceBlank;


            // The same number is drawn twice at fixed page positions: once horizontally with its
            // digits printed, and once rotated 90 degrees without digits.
            var barCodes = new[]
            {
                new BarcodeToPdf
                {
                    Code = number, XPos = 53F, YPos = 676F, WithoutDigit = false, BarCodeRotation = 0, Width = 138,
                    Height = 39
                },
                new BarcodeToPdf
                {
                    Code = number, XPos = 550F, YPos = 692F, WithoutDigit = true, BarCodeRotation = 90, Width = 120,
                    Height = 20
                }
            };
            resultBlank = PdfHelper.AddBarCodeTOPdf(resultBlank, barCodes);
            // The {0:00} format pads to at least two digits, so region 5 prints as 05 while 123
            // stays 123.
            if(addRegionCode)
                resultBlank = PdfHelper.AddTextToBlankPdf(resultBlank, string.Format("{0:00}", regionCode), 18f, 163.5f, 758F,
                    Color.Black);
            if (addSubject)
            {
                // The subject code is printed only for OGE2 exams, but the subject name below is
                // printed for any exam type whenever addSubject is true.
                if (examType == ExamType.OGE2)
                {
                    resultBlank = PdfHelper.AddTextToBlankPdf(resultBlank, string.Format("{0:00}", subjectCode), 18f, 230.5f, 758F,
                Color.Black);
                }
                resultBlank = PdfHelper.AddTextToBlankPdf(resultBlank, subjectName, 18f, 298.5f, 758F,
                    Color.Black);
            }

            // The QR data takes DateTime.Now, so its time is fixed at the moment this call runs.
            resultBlank = PdfHelper.AddQRCodeTOPdf(GetBlankQrData(number,DateTime.Now,uniqueHash, regionCode, subjectCode, stationCode, positionNumber,isReserv, examType),
                resultBlank, 19f, 731f, 120, 120, 21f, 21f,
                ErrorCorrectionLevel.M, 1.17f);
            return resultBlank;
        }
    }
}
