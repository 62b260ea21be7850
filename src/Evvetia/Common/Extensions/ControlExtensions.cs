using System;
using System.Windows.Forms;

namespace Evvetia.Common.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs action on the control's UI thread and waits for it; does nothing once the control is
        /// disposed.
        /// </summary>
        public static void DoInvoke(this Control control, Action action)
        {
            if (control == null || control.IsDisposed)
                return;
            if (control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }

        /// <summary>
        /// Runs func on the control's UI thread and returns its result; default once the control is
        /// disposed.
        /// </summary>
        public static T DoInvokeReturn<T>(this Control control, Func<T> func)
        {
            if (control == null || control.IsDisposed)
                return default(T);
            if (control.InvokeRequired)
                return (T)control.Invoke(func);
            return func();
        }
    }
}
