using System;
using Scheduler.Core.Enums;

namespace BarCodesUtils
{
    /// <summary>
    /// What the QR code of a DBO No. 2 sheet carries.
    /// </summary>
    public class QrCodeParam
    {
        /// <summary>The sheet's number (its barcode).</summary>
        public string Barcode { get; set; }

        /// <summary>A second barcode.</summary>
        public string BarcodeC { get; set; }

        public int RegionCode { get; set; }

        public int StationCode { get; set; }

        public int AuditoriumCode { get; set; }

        /// <summary>The station's position number.</summary>
        public int PositionNumber { get; set; }

        public int SubjectCode { get; set; }

        public ExamType examType { get; set; }

        /// <summary>Printed on the reserve station.</summary>
        public bool IsReserve { get; set; }

        /// <summary>When the sheet was made.</summary>
        public DateTime TmeGeneration { get; set; }

        /// <summary>The computer's identity hash.</summary>
        public string ComputerUniqueHash { get; set; }
    }
}
