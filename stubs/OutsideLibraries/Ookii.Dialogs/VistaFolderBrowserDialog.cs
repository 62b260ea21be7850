// Stand-in for Ookii.Dialogs' VistaFolderBrowserDialog: only SelectedPath and ShowDialog(owner), shown with
// WinForms' FolderBrowserDialog. Not the real library.
using System.ComponentModel;
using System.Windows.Forms;

namespace Ookii.Dialogs
{
    /// <summary>
    /// A dialog to choose a folder.
    /// </summary>
    public class VistaFolderBrowserDialog : Component
    {
        /// <summary>
        /// The chosen folder; set before showing, it is the folder the dialog starts in.
        /// </summary>
        public string SelectedPath { get; set; } = string.Empty;

        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (var dialog = new FolderBrowserDialog { SelectedPath = SelectedPath })
            {
                var result = dialog.ShowDialog(owner);
                if (result == DialogResult.OK)
                    SelectedPath = dialog.SelectedPath;
                return result;
            }
        }
    }
}
