/*
 * Shows crypto-service errors in a modal message box with an OK button and error icon, owned by
 * the window whose handle is given.
 */
using System;
using System.Windows.Forms;
using Evvetia.Common.Helper;
using Evvetia.Crypto.UI;

namespace Evvetia.Crypto.WinForm.UI.MessageWinForms
{
    public class CspMessageWinForms : ICspMessage
    {
        public void ShowError(IntPtr owner, string message)
        {
            MessageBox.Show(new WindowWrapper(owner), message, "Токен ОГЭ", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
