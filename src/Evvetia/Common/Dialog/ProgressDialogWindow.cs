using System;
using System.Windows.Forms;

namespace Evvetia.Common.Dialog
{
    /// <summary>
    /// Модальное окно ожидания с бегущим индикатором и без кнопок; background work closes it with
    /// Close through the owner's UI thread.
    /// </summary>
    public partial class ProgressDialogWindow : Form
    {
        public ProgressDialogWindow()
        {
            InitializeComponent();
        }

        /// <summary>Shows message modally until Close. A window closed before it was shown returns at once.</summary>
        public void ShowDlg(IWin32Window owner, string message)
        {
            if (IsDisposed)
                return;
            _lblMessage.Text = message;
            ShowDialog(owner);
        }
    }
}
