/*
 * Base class for print controllers. The constructor builds single-copy, simplex, margin-free A4
 * settings and a PrintDocument bound to them, both under WmiUtility.PrintersLocker. SetPrinter
 * changes that same settings object under the same lock. PrintDocument prints the Foxit PrintJob
 * that a derived class places in _job.
 */
using Foxit.PDF.Printing;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.WMI;
using System;
using System.Drawing.Printing;
namespace StationClient.Core.MVP.Views.PrintDBO2
{
    public abstract class BasePrinterController
    {
        /// <summary>
        /// Null until a derived class assigns it, and PrintDocument calls Print on it without a
        /// check.
        /// </summary>
        protected PrintJob _job;
        /// <summary>
        /// Resolved from the Autofac container on every access, not cached.
        /// </summary>
        protected ILogger Logger { get { return AutofacBuilder.Get<ILogger>(); } }

        /// <summary>
        /// Runs once, before the first instance is built, so the Foxit license is registered before
        /// any job is created.
        /// </summary>
        static BasePrinterController()
        {
            PrintJob.AddLicense(@"YOUR_FOXIT_LICENSE_KEY");
        }

        protected PrintDocument Document { get; set; }
        public PrinterSettings PrinterSettings { get; set; }

        /// <summary>
        /// The default returns true for any pair of strings.
        /// </summary>
        public Func<string, string, bool> ActionMessage = (a, b) => { return true; };

        protected BasePrinterController(bool landscape)
        {
            // The settings and the document read the print system (see WmiUtility.PrintersLocker).
            lock (WmiUtility.PrintersLocker)
            {
                PrinterSettings = new PrinterSettings()
                {
                    Copies = 1,
                    PrintToFile = false,
                    PrintRange = PrintRange.AllPages,
                    Duplex = Duplex.Simplex
                };

                PrinterSettings.DefaultPageSettings.Landscape = landscape;
                PrinterSettings.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);

                // Width and Height are in hundredths of an inch, so 827 x 1169 is 8.27 x 11.69
                // inches (210 x 297 mm).
                PrinterSettings.DefaultPageSettings.PaperSize = new PaperSize { RawKind = (int)PaperKind.A4, Width = 827, Height = 1169 };

                // The document holds the same PrinterSettings instance, so a later SetPrinter call
                // reaches it; StandardPrintController prints without a progress dialog, and a
                // fresh GUID gives each document a distinct name.
                Document = new PrintDocument
                {
                    PrinterSettings = PrinterSettings,
                    PrintController = new StandardPrintController(),
                    DocumentName = Guid.NewGuid().ToString()
                };
            }
        }

        public void SetPrinter(string printerName)
        {
            lock (WmiUtility.PrintersLocker)
                PrinterSettings.PrinterName = printerName;
        }

        protected void PrintDocument(String name)
        {
            _job.Print();
        }
    }
}
