/*
 * Runs a service call through a connector proxy and turns any exception from the call into a
 * logged error plus a default result, so the caller never sees the throw. The connector overloads
 * open a proxy, pass it to the proxy overload, then close it. The window and Action overloads both
 * end in the settings overload. A default result may mean a failure or a real default value, and
 * the return alone cannot tell them apart.
 */
using System;
using System.Windows.Forms;
using Evvetia.DataTransfer;
using Evvetia.Common.Infrastructure;
using ClientConnectors.Connectors;

namespace ClientConnectors.Utils
{
    public static class WcfUtility
    {
        public static TResult ExecuteSafetyWcf<TContract, TResult>(
            Func<TContract, TResult> command, ConnectionProxy<TContract> proxy, ILogger logger, long timeout = 120)
        {
            try
            {
                return command(proxy.Connector);
            }
            catch (Exception e)
            {
                logger.Error(e, true);
            }

            return default(TResult);
        }

        public static TResult ExecuteSafetyWcf<TContract, TResult>(
            Func<TContract, TResult> command, BaseConnector<TContract> connector, ILogger logger, SettingsStation settings = null, long timeout = 120)
        {
            // timeout is in seconds, so the default of 120 opens the proxy with a two-minute
            // TimeSpan.
            var proxy = connector.Connector(false, settings, TimeSpan.FromSeconds(timeout));
            var result = ExecuteSafetyWcf(command, proxy, logger, timeout);
            // Close is still reached after a failed command, because the inner overload catches
            // that exception. An exception from opening or closing the proxy itself is not caught
            // here.
            connector.Close(proxy);
            return result;
        }

        /// <summary>
        /// For calls made from a view: failures are logged like the other overloads, and the caller
        /// reports the default result to the user itself.
        /// </summary>
        public static TResult ExecuteSafetyWcf<TContract, TResult>(
            Func<TContract, TResult> command, BaseConnector<TContract> connector, ILogger logger, IWin32Window owner, long timeout = 120)
        {
            // The cast selects the settings overload, since a bare null would be ambiguous between
            // that overload and this one.
            return ExecuteSafetyWcf(command, connector, logger, (SettingsStation)null, timeout);
        }

        public static void ExecuteSafetyWcf<TContract>(Action<TContract> command, BaseConnector<TContract> connector, ILogger logger, SettingsStation settings = null, long timeout = 120)
        {
            // The action is wrapped in a Func that returns a null object, so the Func path is
            // reused, and that result is then discarded.
            ExecuteSafetyWcf(ConvertToFunc(command, (object)null), connector, logger, settings, timeout);
        }

        private static Func<T, TResult> ConvertToFunc<T, TResult>(Action<T> action, TResult result)
        {
            // The returned lambda runs the action, then returns the fixed result captured here.
            return t => { action(t); return result; };
        }
    }
}
