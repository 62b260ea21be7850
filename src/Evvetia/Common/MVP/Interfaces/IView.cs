using System;
using System.Windows.Forms;

namespace Evvetia.Common.MVP.Interfaces
{
    /// <summary>
    /// Представление: элемент управления, который показывает презентер.
    /// </summary>
    public interface IView
    {
        /// <summary>The control that hosts the view.</summary>
        Control Control { get; }

        /// <summary>Raised when the control is loaded (UserControl.Load).</summary>
        event EventHandler Load;

        /// <summary>Raised when the view asks to go back to the main page.</summary>
        event Action OnBack;

        /// <summary>Sets the page icon before the view is shown.</summary>
        void SetIcon();
    }
}
