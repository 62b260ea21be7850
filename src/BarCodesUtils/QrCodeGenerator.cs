using System.Globalization;

namespace BarCodesUtils
{
    /// <summary>
    /// Text of the QR code of a DBO No. 2 sheet.
    /// </summary>
    public static class QrCodeGenerator
    {
        /// <summary>
        /// The parameters as fields separated by ';', in this order: number, second barcode, region,
        /// station, auditorium, position, subject, exam type (its name), reserve (1 or 0), time made
        /// (yyyy-MM-dd HH:mm:ss), computer hash. For example
        /// 2300000000009;0000000000000;5;1;7777;2;0;OGE2;0;2024-05-20 09:30:00;9e107d9d372bb6826bd81d3542a419d6
        /// </summary>
        public static string GetBlankQrData(QrCodeParam param)
        {
            return string.Join(";",
                param.Barcode,
                param.BarcodeC,
                param.RegionCode.ToString(CultureInfo.InvariantCulture),
                param.StationCode.ToString(CultureInfo.InvariantCulture),
                param.AuditoriumCode.ToString(CultureInfo.InvariantCulture),
                param.PositionNumber.ToString(CultureInfo.InvariantCulture),
                param.SubjectCode.ToString(CultureInfo.InvariantCulture),
                param.examType.ToString(),
                param.IsReserve ? "1" : "0",
                param.TmeGeneration.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                param.ComputerUniqueHash);
        }
    }
}
