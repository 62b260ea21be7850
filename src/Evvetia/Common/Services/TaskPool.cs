using System;
using System.Threading;
using System.Threading.Tasks;

namespace Evvetia.Common.Services
{
    /// <summary>
    /// Starts background work. Each item gets its own background thread, since many of them are
    /// loops that live as long as the application.
    /// </summary>
    public static class TaskPool
    {
        /// <summary>
        /// Runs action in the background and returns its task.
        /// </summary>
        public static Task RunTask(Action action)
        {
            return Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Runs action in the background.
        /// </summary>
        public static void WorkItem(Action action)
        {
            RunTask(action);
        }

        /// <summary>
        /// Runs action in the background with state as its argument.
        /// </summary>
        public static void WorkItem(Action<object> action, object state)
        {
            Task.Factory.StartNew(action, state, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }
    }
}
