using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using Evvetia.Extension;
using Microsoft.Win32;

namespace Evvetia.Common.WMI
{
    /// <summary>
    /// This computer's identity hash and device lists.
    /// </summary>
    public static class WmiUtility
    {
        private static readonly object Locker = new object();

        /// <summary>
        /// Held while System.Drawing reads the print system: Mono's printer list is not safe for
        /// threads (the printer watch polls while a page lists printers or sets up a print).
        /// </summary>
        public static readonly object PrintersLocker = new object();
        private static string _value;
        private static string _hash;

        /// <summary>
        /// The computer's identity hash (MD5, hex) and, in value, what it was computed from; computed
        /// once per run.
        /// </summary>
        public static string GetUniqueHash(out string value)
        {
            lock (Locker)
            {
                if (_hash == null)
                    _hash = GetNewUniqueHash(out _value);
                value = _value;
                return _hash;
            }
        }

        /// <summary>
        /// The computer's identity hash computed anew: the machine name and the system's machine id
        /// (MachineGuid on Windows, /etc/machine-id elsewhere), so the same computer always gets the
        /// same hash.
        /// </summary>
        public static string GetNewUniqueHash(out string value)
        {
            value = $"{Environment.MachineName}|{MachineId()}";
            return Encoding.UTF8.GetBytes(value).GetMd5Hash();
        }

        private static string MachineId()
        {
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
                        return key?.GetValue("MachineGuid") as string ?? string.Empty;
                }
                foreach (var file in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
                {
                    if (File.Exists(file))
                        return File.ReadAllText(file).Trim();
                }
            }
            catch (Exception)
            {
                // Without a readable machine id the machine name alone identifies the computer.
            }
            return string.Empty;
        }

        /// <summary>
        /// Root paths of the ready removable drives; outside Windows also of the drives mounted under
        /// /media and /run/media, where Linux desktops mount USB drives.
        /// </summary>
        internal static IEnumerable<string> RemovableDrives()
        {
            var unix = Environment.OSVersion.Platform == PlatformID.Unix;
            return DriveInfo.GetDrives()
                .Where(d => d.DriveType == DriveType.Removable
                            || unix && (d.Name.StartsWith("/media/") || d.Name.StartsWith("/run/media/")))
                .Where(d => { try { return d.IsReady; } catch (IOException) { return false; } })
                .Select(d => d.Name)
                .OrderBy(n => n, StringComparer.Ordinal)
                .ToList();
        }

        /// <summary>
        /// Installed printers; empty when the print system can not be reached.
        /// </summary>
        internal static IEnumerable<string> Printers(bool onlyValid)
        {
            var result = new List<string>();
            try
            {
                lock (PrintersLocker)
                {
                    foreach (string name in PrinterSettings.InstalledPrinters)
                    {
                        if (!onlyValid || new PrinterSettings { PrinterName = name }.IsValid)
                            result.Add(name);
                    }
                }
            }
            catch (Exception)
            {
                // No print system (for example no CUPS): no printers.
            }
            return result;
        }
    }
}
