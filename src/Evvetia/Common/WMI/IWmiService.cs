using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Evvetia.Common.WMI
{
    /// <summary>
    /// Computer, drive and printer information.
    /// </summary>
    public interface IWmiService
    {
        /// <summary>
        /// Collects the computer information in the background and passes it to onStarted.
        /// </summary>
        void Start(Action<ComputerInfo> onStarted);

        Task<ComputerInfo> GetComputerInfo();

        /// <summary>
        /// Names of the printers installed on this computer.
        /// </summary>
        /// <param name="onlyValid">Leave out printers the print system reports as unusable.</param>
        IEnumerable<string> FindLocalPrinters(bool onlyValid);
    }
}
