// Stand-in for Foxit's PDF printing SDK (Foxit.PDF.Printing, PrintJob), which no registry serves. The
// licence check stays: no key is a valid licence here, so every job is unlicensed and Print refuses,
// as an unlicensed print job does. Not the real library.
using System;
using System.ComponentModel;

namespace Foxit.PDF.Printing
{
    /// <summary>
    /// A job that prints a PDF on a printer.
    /// </summary>
    public class PrintJob
    {
        private static string _licenseKey;

        /// <summary>
        /// A job printing the PDF (its bytes) on the named printer.
        /// </summary>
        public PrintJob(string printer, byte[] pdf)
        {
            Printer = printer;
            Pdf = pdf ?? throw new ArgumentNullException(nameof(pdf));
        }

        public string Printer { get; }

        public byte[] Pdf { get; }

        /// <summary>Name of the job in the printer's queue.</summary>
        public string DocumentName { get; set; }

        public OrientationType Orientation { get; set; }

        /// <summary>
        /// Adds the licence key for all print jobs of the process.
        /// </summary>
        public static void AddLicense(string key)
        {
            _licenseKey = key;
        }

        /// <summary>
        /// Prints the job; an unlicensed job throws LicenseException and prints nothing.
        /// </summary>
        public void Print()
        {
            // No key is a licence here: the real SDK's keys are not to be had.
            throw new LicenseException(typeof(PrintJob), this, _licenseKey == null
                ? "Foxit PDF Printing: no licence key was added (PrintJob.AddLicense); an unlicensed print job does not print."
                : "Foxit PDF Printing: the licence key given to PrintJob.AddLicense is not valid; an unlicensed print job does not print.");
        }
    }
}
