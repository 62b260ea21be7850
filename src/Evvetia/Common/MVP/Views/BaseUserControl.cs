using System;
using System.Windows.Forms;

using Evvetia.Common.MVP.Interfaces;

namespace Evvetia.Common.MVP.Views
{
    /// <summary>
    /// Базовое представление: UserControl, который сам является IView.
    /// </summary>
    public class BaseUserControl : UserControl, IView
    {
        public event Action OnBack;

        public Control Control => this;

        /// <summary>Nothing by default; a page sets its icon here.</summary>
        public virtual void SetIcon()
        {
        }

        /// <summary>Returns to the main page: raises OnBack.</summary>
        protected void Back()
        {
            OnBack?.Invoke();
        }
    }
}
