using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Evvetia.Common.WMI
{
    /// <summary>
    /// IWmiService from what runs on Windows and under Mono alike: Environment, DriveInfo and the
    /// print system's printer list (no WMI queries).
    /// </summary>
    public class WmiService : IWmiService
    {
        private readonly bool _withUsb;

        /// <param name="withUsb">Include removable drives in the computer information.</param>
        public WmiService(bool withUsb)
        {
            _withUsb = withUsb;
        }

        public void Start(Action<ComputerInfo> onStarted)
        {
            GetComputerInfo().ContinueWith(t =>
            {
                if (t.Status == TaskStatus.RanToCompletion)
                    onStarted?.Invoke(t.Result);
            });
        }

        public Task<ComputerInfo> GetComputerInfo()
        {
            return Task.Run(() => new ComputerInfo
            {
                ComputerName = Environment.MachineName,
                UserName = Environment.UserName,
                OperatingSystem = Environment.OSVersion.VersionString,
                Is64BitOperatingSystem = Environment.Is64BitOperatingSystem,
                ProcessorCount = Environment.ProcessorCount,
                RuntimeVersion = Environment.Version.ToString(),
                UsbDrives = _withUsb ? WmiUtility.RemovableDrives().ToArray() : new string[0],
                Printers = FindLocalPrinters(false).ToArray()
            });
        }

        public IEnumerable<string> FindLocalPrinters(bool onlyValid)
        {
            return WmiUtility.Printers(onlyValid);
        }
    }
}
