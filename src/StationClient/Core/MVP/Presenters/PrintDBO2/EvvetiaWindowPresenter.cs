/*
 * Shows a print confirmation window and, after a delay, adds extra text to it unless the
 * application exits first. The constructor hooks an exit handler and hands RunTicker to
 * TaskPool.WorkItem. The ticker waits on a lock it shares with that handler, then checks the stop
 * flag before touching the view. SetText and GetSize pass straight through to the view.
 */
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Entitis;
using Evvetia.Common.MVP.Interfaces;
using Evvetia.Common.MVP.Presenters;
using Evvetia.Common.Services;
using StationClient.Core.MVP.Interfaces.PrintDBO2;
using System;
using System.Drawing;

namespace StationClient.Core.MVP.Presenters.PrintDBO2
{
    public class EvvetiaWindowPresenter : BasePresenter<IEvvetiaWindowView>, IIgnoreSingleton
    {
        private bool _stopTimer;
        private readonly Evvetia.Common.Helper.EventHandleLock _waitHandler = new Evvetia.Common.Helper.EventHandleLock();

        public EvvetiaWindowPresenter(IEvvetiaWindowView view) : base(view, null)
        {
            var app = AutofacBuilder.Get<IApp>();
            // Exit sets the stop flag before signalling, so the released ticker sees it and never
            // touches a closing view. The handler is removed once the ticker has ended.
            Action onExit = () =>
            {
                _stopTimer = true;
                _waitHandler.Set();
            };
            app.OnExit += onExit;
            TaskPool.WorkItem(() =>
            {
                RunTicker();
                app.OnExit -= onExit;
            });
        }

        public void RunTicker()
        {
            // Returns after seven seconds, or sooner once exit signals the lock; the flag read
            // below then decides whether the extra text appears.
            _waitHandler.WaitEvent(TimeSpan.FromSeconds(7));
            if (!_stopTimer)
                View.ShowAdditional();
        }

        public Size GetSize()
        {
            return View.GetSize();
        }

        public void SetText(string title, string bold, string additionalText)
        {
            View.SetText(title, bold, additionalText);
        }

    }
}
