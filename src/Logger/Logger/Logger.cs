using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Evvetia.Common.Infrastructure;

namespace Logger.Logger
{
    /// <summary>
    /// Writes the log to a text file per day, "yyyy-MM-dd.log", one line per entry: time, level,
    /// thread and text. The folder is Logs beside the program, or Logs under the user's application
    /// data when the program's folder can not be written to.
    /// </summary>
    public class Logger : ILogger
    {
        private static readonly object Locker = new object();
        private static string _folder;

        public void Debug(string message, params object[] args)
        {
            Write("DEBUG", Format(message, args));
        }

        public void Debug(Exception exception)
        {
            Write("DEBUG", Describe(exception, true));
        }

        public void Info(string message, params object[] args)
        {
            Write("INFO", Format(message, args));
        }

        public void Error(string message)
        {
            Write("ERROR", message);
        }

        public void Error(string message, bool withTrace)
        {
            Write("ERROR", withTrace ? message + Environment.NewLine + Environment.StackTrace : message);
        }

        public void Error(string message, Exception exception)
        {
            Write("ERROR", message + Environment.NewLine + Describe(exception, true));
        }

        public void Error(Exception exception)
        {
            Write("ERROR", Describe(exception, false));
        }

        public void Error(Exception exception, bool withTrace)
        {
            Write("ERROR", Describe(exception, withTrace));
        }

        /// <summary>
        /// The folder the log files go to, chosen once.
        /// </summary>
        private static string LogFolder
        {
            get
            {
                lock (Locker)
                {
                    return _folder ?? (_folder = ChooseFolder());
                }
            }
        }

        private static string Format(string message, object[] args)
        {
            if (message == null || args == null || args.Length == 0)
                return message;
            try
            {
                return string.Format(message, args);
            }
            catch (FormatException)
            {
                return message + " " + string.Join(", ", args);
            }
        }

        /// <summary>
        /// The exception's type and message, and those of its inner exceptions; with withTrace its whole
        /// text with the stack traces.
        /// </summary>
        private static string Describe(Exception exception, bool withTrace)
        {
            if (exception == null)
                return "null";
            if (withTrace)
                return exception.ToString();
            var text = new StringBuilder();
            for (var e = exception; e != null; e = e.InnerException)
            {
                if (e != exception)
                    text.Append(" ---> ");
                text.Append(e.GetType().FullName).Append(": ").Append(e.Message);
            }
            return text.ToString();
        }

        private static void Write(string level, string message)
        {
            var now = DateTime.Now;
            var line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] [{2}] {3}{4}",
                now, level, System.Threading.Thread.CurrentThread.ManagedThreadId, message, Environment.NewLine);
            lock (Locker)
            {
                try
                {
                    File.AppendAllText(Path.Combine(LogFolder, now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + ".log"), line, new UTF8Encoding(false));
                }
                catch (IOException)
                {
                    // A log that can not be written (disk full, file locked) must not break the caller.
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        private static string ChooseFolder()
        {
            var beside = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
            if (CanWrite(beside))
                return beside;
            var name = Assembly.GetEntryAssembly()?.GetName().Name ?? "StationClient";
            var appData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), name, "Logs");
            if (CanWrite(appData))
                return appData;
            return Path.GetTempPath();
        }

        private static bool CanWrite(string folder)
        {
            try
            {
                Directory.CreateDirectory(folder);
                var probe = Path.Combine(folder, ".write-test");
                File.WriteAllText(probe, string.Empty);
                File.Delete(probe);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
