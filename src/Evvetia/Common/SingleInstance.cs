using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Evvetia.Common
{
    /// <summary>
    /// Keeps one copy of the program running. The running copy holds a lock on a lock file (a region
    /// lock, which works across processes on Windows and under Mono); the lock goes with the process.
    /// </summary>
    public static class SingleInstance
    {
        private static FileStream _lockFile;

        /// <summary>
        /// True when another copy already holds the lock; otherwise this copy takes it and false is
        /// returned.
        /// </summary>
        /// <param name="perMachine">One copy per machine; otherwise one per user.</param>
        /// <param name="showMessage">Tell the user that the program is already running.</param>
        public static bool IsRunApplication(bool perMachine, bool showMessage)
        {
            if (_lockFile != null)
                return false;

            var name = Assembly.GetEntryAssembly()?.GetName().Name ?? Process.GetCurrentProcess().ProcessName;
            var folder = perMachine
                ? Path.GetTempPath()
                : Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            if (string.IsNullOrEmpty(folder))
                folder = Path.GetTempPath();
            Directory.CreateDirectory(folder);

            var stream = new FileStream(Path.Combine(folder, name + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                stream.Lock(0, 1);
            }
            catch (IOException)
            {
                stream.Dispose();
                if (showMessage)
                    MessageBox.Show("Программа уже запущена.", name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            _lockFile = stream;
            return false;
        }
    }
}
