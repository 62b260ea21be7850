namespace BarCodesUtils
{
    /// <summary>
    /// One EAN-13 barcode to draw on a PDF page: where, how large and turned how far.
    /// </summary>
    public class BarcodeToPdf
    {
        /// <summary>The 13 digits of the code, check digit included.</summary>
        public string Code { get; set; }

        /// <summary>Lower-left corner of the code before turning, in points from the page's lower-left corner.</summary>
        public float XPos { get; set; }

        public float YPos { get; set; }

        /// <summary>Bars only, without the digits under them.</summary>
        public bool WithoutDigit { get; set; }

        /// <summary>Turn counter-clockwise about the lower-left corner, in degrees.</summary>
        public int BarCodeRotation { get; set; }

        /// <summary>Size of the code (digits included) before turning, in points.</summary>
        public int Width { get; set; }

        public int Height { get; set; }
    }
}
