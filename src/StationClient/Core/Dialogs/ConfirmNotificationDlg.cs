using System.Windows.Forms;

namespace StationClient.Core.Dialogs
{
    /// <summary>
    /// Напоминание при уходе со страницы передачи бланков: статус «Все пакеты сформированы и
    /// отправлены в РЦОИ» не передан. OK leaves the page, Cancel stays on it.
    /// </summary>
    public partial class ConfirmNotificationDlg : Form
    {
        public ConfirmNotificationDlg()
        {
            InitializeComponent();
        }
    }
}
