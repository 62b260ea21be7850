using System.Drawing;
using System.Windows.Forms;

namespace Evvetia.Common.Helper
{
    /// <summary>
    /// Shows a view's control in a modal window of its own.
    /// </summary>
    public static class FormViewer
    {
        /// <summary>
        /// Hosts control in a new modal form and returns the form's DialogResult, which the view
        /// sets before it closes its ParentForm. size is the client area; without it the control's
        /// own size is used. The control is taken off the form before the form is disposed, so a
        /// single-instance view can be shown again.
        /// </summary>
        public static DialogResult ShowModal(IWin32Window owner, Control control, string title, Image icon = null,
            FormBorderStyle? borderStyle = null, Size? size = null, bool controlBox = true, bool maximizeBox = false,
            bool minimizeBox = false)
        {
            using (var form = new Form())
            {
                form.Text = title;
                form.FormBorderStyle = borderStyle ?? (maximizeBox ? FormBorderStyle.Sizable : FormBorderStyle.FixedDialog);
                form.ControlBox = controlBox;
                form.MaximizeBox = maximizeBox;
                form.MinimizeBox = minimizeBox;
                form.ShowInTaskbar = owner == null;
                form.StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
                form.ShowIcon = icon != null;
                if (icon != null)
                    form.Icon = Icon.FromHandle(new Bitmap(icon).GetHicon());
                form.ClientSize = size ?? control.Size;
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                try
                {
                    return owner == null ? form.ShowDialog() : form.ShowDialog(owner);
                }
                finally
                {
                    form.Controls.Remove(control);
                }
            }
        }
    }
}
