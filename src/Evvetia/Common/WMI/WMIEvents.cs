using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Evvetia.Common.WMI
{
    /// <summary>
    /// Watches removable drives and printers by comparing their lists every few seconds; events are
    /// raised on a pool thread. Each list is read only while its event has subscribers.
    /// </summary>
    public class WMIEvents : IWMIEvents
    {
        private static readonly TimeSpan Period = TimeSpan.FromSeconds(3);
        private readonly Timer _timer;
        private int _busy;
        private string[] _drives;
        private string[] _printers;

        public event Action OnUsbChange;
        public event Action<IEnumerable<string>> OnPrinters;

        public WMIEvents()
        {
            _drives = WmiUtility.RemovableDrives().ToArray();
            _printers = WmiUtility.Printers(false).ToArray();
            _timer = new Timer(_ => Poll(), null, Period, Period);
        }

        private void Poll()
        {
            if (Interlocked.Exchange(ref _busy, 1) == 1)
                return;
            try
            {
                if (OnUsbChange != null)
                {
                    var drives = WmiUtility.RemovableDrives().ToArray();
                    if (!drives.SequenceEqual(_drives))
                    {
                        _drives = drives;
                        OnUsbChange?.Invoke();
                    }
                }
                if (OnPrinters != null)
                {
                    var printers = WmiUtility.Printers(false).ToArray();
                    if (!printers.SequenceEqual(_printers))
                    {
                        _printers = printers;
                        OnPrinters?.Invoke(printers);
                    }
                }
            }
            catch (Exception)
            {
                // A failing handler or device query must not stop the watch; the next tick retries.
            }
            finally
            {
                Interlocked.Exchange(ref _busy, 0);
            }
        }
    }
}
