using Foxit.PDF.Printing;

namespace StationClient.Core.MVP.Views.PrintDBO2
{
    /// <summary>
    /// Prints a ready PDF on the named printer through a Foxit print job.
    /// </summary>
    public class PrintPdfController : BasePrinterController
    {
        private readonly string _printer;
        private readonly OrientationType _orientation;

        public PrintPdfController(string printer, OrientationType orientation)
            : base(orientation == OrientationType.Landscape)
        {
            _printer = printer;
            _orientation = orientation;
            SetPrinter(printer);
        }

        /// <summary>
        /// Sends the PDF to the printer as a job named name; the job's exceptions (an unlicensed
        /// job's LicenseException among them) reach the caller.
        /// </summary>
        public void PrintDocument(byte[] pdf, string name)
        {
            _job = new PrintJob(_printer, pdf) { DocumentName = name, Orientation = _orientation };
            PrintDocument(name);
        }
    }
}
