/*
 * Prepares the WinForms process and its service container. Configure stops when another instance
 * is already running, sets global HTTP and rendering options, and hooks the UI-thread exception
 * and exit handlers; it returns false when the caller should not go on. AutofacInit builds the
 * container and starts the region connection check, the QualeRexManager and the WMI service, whose
 * callback logs the build version and machine details. Both event handlers resolve services from
 * the container that AutofacInit builds.
 */
using System;
using System.Net;
using System.Windows.Forms;
using System.Threading;
using Evvetia.Common;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Entitis;
using Evvetia.Common.Helper;
using Evvetia.Common.Services;
using StationClient.Core.CheckConnectors;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.WMI;
using RegionService.Interfaces;

namespace StationClient.Infrastructure
{
    public class Configurator
    {
        public static bool Configure()
        {
            DesignTimeHelper.IsInDesignMode = false;
            // When an instance is already running, Application.Exit is called and false is
            // returned, so the caller can skip the rest of startup.
            if (SingleInstance.IsRunApplication(false, true))
            {
                Application.Exit();
                return false;
            }
            // Turns off the Expect: 100-continue handshake process-wide, so HTTP requests send
            // their body at once instead of first waiting for a 100 response.
            ServicePointManager.Expect100Continue = false;
            Application.EnableVisualStyles();
            // WinForms requires this call before the first window is created, otherwise it throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += Application_ThreadException;
            Application.ApplicationExit += Application_ApplicationExit;
            return true;
        }

        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            // The app is told to exit before the datasource is disposed; the cast throws
            // InvalidCastException if the registered datasource does not implement IDisposable.
            AutofacBuilder.Get<IApp>().Exit();
            ((IDisposable)AutofacBuilder.Get<IDatasourceService>()).Dispose();
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            // Exceptions on the UI thread are logged here instead of going to the default WinForms
            // error dialog.
            AutofacBuilder.Get<ILogger>().Error(e.Exception, true);
        }

        public static void AutofacInit()
        {
            AutofacBuilder.Init();
            AutofacBuilder.Get<IRegionCheckConnector>().Start();
            AutofacBuilder.Get<IQualeRexManager>().Start();
            // StartLog is handed in as a callback and receives the ComputerInfo the WMI service
            // supplies.
            AutofacBuilder.Get<IWmiService>().Start(StartLog);
        }

        private static void StartLog(ComputerInfo computerInfo)
        {
            LogBuildVersion();
            AutofacBuilder.Get<ILogger>().Info(computerInfo.ToString());
        }

        private static void LogBuildVersion()
        {
            var entryAssembly = System.Reflection.Assembly.GetEntryAssembly();
            AutofacBuilder.Get<ILogger>().Info($"Last Build - {entryAssembly.GetName().Version.Major}.{entryAssembly.GetName().Version.Minor}.{entryAssembly.GetName().Version.Build}.{entryAssembly.GetName().Version.Revision}");
        }
    }
}
