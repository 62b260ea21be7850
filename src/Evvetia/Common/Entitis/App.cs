using System;

namespace Evvetia.Common.Entitis
{
    public class App : IApp
    {
        private readonly object _locker = new object();

        public event Action OnExit;

        public bool IsExit { get; private set; }

        /// <summary>
        /// Sets IsExit before the handlers run, so loops woken by them see it.
        /// </summary>
        public void Exit()
        {
            lock (_locker)
            {
                if (IsExit)
                    return;
                IsExit = true;
            }
            OnExit?.Invoke();
        }
    }
}
