/*
 * Shows the ДБО№2 print page and passes the user's choices to its presenter through events,
 * holding no print logic of its own. The presenter feeds state in through BindPrinters,
 * RefreshControlsState, UpdateDboInformation and UpdateDboStatistics. Each of these stores its
 * part in the fields, and all but the statistics then call ApplyControlsState, which recomputes
 * every button and the status line from all stored flags together, so the order of those calls
 * does not change the result. Button clicks raise OnReceiveAndPrint or OnTestPrint with the blank
 * kind, the printer box raises OnPrinterChanged, and a confirmed statistics link raises
 * OnSetPrintState.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure.Enums.Common;
using Evvetia.Common.MVP.Views;
using Evvetia.Common.WMI;
using StationClient.Core.MVP.Interfaces.PrintDBO2;

namespace StationClient.Core.MVP.Views.PrintDBO2
{
    /// <summary>
    /// Страница печати ДБО№2: принтер, количество, получение номеров с печатью и тестовая печать
    /// для каждого вида бланка, сведения портала и статистика выдачи.
    /// </summary>
    public partial class PrintDBO2View : BaseUserControl, IPrintDBO2View
    {
        #region [ Fields ]

        /// <summary>
        /// Set only by RefreshControlsState and, with _isConnected and _isReserve, read by
        /// ApplyControlsState to gate the receive buttons.
        /// </summary>
        private bool _isAuthorized;

        private bool _isConnected;

        private bool _isReserve;

        /// <summary>
        /// Set by UpdateDboInformation; gates both the receive and the test button of the China
        /// row, as _activePhysics does for the Physics row.
        /// </summary>
        private bool _activeChina;

        private bool _activePhysics;

        /// <summary>The print system's printers as of the last binding.</summary>
        private List<string> _printers = new List<string>();

        #endregion

        #region [ EventHandler ]

        /// <summary>
        /// Raised with the kind of the clicked receive button; the view itself neither checks nor
        /// sends anything.
        /// </summary>
        public event Action<BlankKind> OnReceiveAndPrint;

        /// <summary>
        /// Raised with the kind of the clicked test button, which is enabled with a printer even on
        /// a reserve or unauthorised station.
        /// </summary>
        public event Action<BlankKind> OnTestPrint;

        public event Action<string> OnPrinterChanged;

        /// <summary>
        /// Carries the Id of the statistics row and the status the user chose for it.
        /// </summary>
        public event Action<int, DboStatisticsStatus> OnSetPrintState;

        #endregion

        #region [ Constructors ]

        public PrintDBO2View()
        {
            InitializeComponent();
            // Only the designer's columns stay, so the values in UpdateDboStatistics must follow
            // their order: date, type, count, numbers, status.
            _dgvStatistics.AutoGenerateColumns = false;
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// The chosen printer, or null while none is chosen: an item that is not one of the print
        /// system's printers (the "choose a printer" placeholder) counts as none.
        /// </summary>
        public string SelectedPrinter
        {
            get
            {
                var name = _cbPrinters.SelectedItem as string;
                // Checked against _printers, not against the box items, so before the first
                // BindPrinters (empty list) every item yields null.
                return name != null && _printers.Contains(name) ? name : null;
            }
        }

        /// <summary>
        /// The cast drops any fraction of the decimal Value.
        /// </summary>
        public int PrintNumberCount => (int)_nudCount.Value;

        #endregion

        #region [ Methods ]

        public void SetVisibleWarning(bool visible)
        {
            this.DoInvoke(() => _lblWarning.Visible = visible);
        }

        /// <summary>
        /// Keeps the chosen printer when it is still in the list, else takes the first item.
        /// </summary>
        public void BindPrinters(List<string> items)
        {
            this.DoInvoke(() =>
            {
                var selected = _cbPrinters.SelectedItem as string;
                // Refreshed before the selection is restored, so SelectedPrinter and
                // ApplyControlsState below judge against the current print system; the previous
                // item is read first because Clear drops it.
                _printers = InstalledPrinters();
                // Detached while the items are rebuilt so that clearing and reselecting raise no
                // OnPrinterChanged.
                _cbPrinters.SelectedIndexChanged -= _cbPrinters_SelectedIndexChanged;
                _cbPrinters.Items.Clear();
                _cbPrinters.Items.AddRange(items.ToArray());
                // For example, a previous "P2" now at index 3 is reselected at index 3, and a
                // vanished one falls to index 0; with no items nothing is selected and the page
                // asks for a printer.
                if (items.Count > 0)
                    _cbPrinters.SelectedIndex = selected != null && items.Contains(selected) ? items.IndexOf(selected) : 0;
                _cbPrinters.SelectedIndexChanged += _cbPrinters_SelectedIndexChanged;
                ApplyControlsState();
            });
        }

        public void RefreshControlsState(bool isAuthorizide, bool isConnected, bool isReserve)
        {
            this.DoInvoke(() =>
            {
                _isAuthorized = isAuthorizide;
                _isConnected = isConnected;
                _isReserve = isReserve;
                ApplyControlsState();
            });
        }

        public void UpdateDboInformation(string information, bool activeChina, bool activePhysics)
        {
            this.DoInvoke(() =>
            {
                _lblInformation.Text = information ?? "";
                _activeChina = activeChina;
                _activePhysics = activePhysics;
                ApplyControlsState();
            });
        }

        /// <summary>
        /// Fills the grid; the status of a run not yet marked is a link.
        /// </summary>
        public void UpdateDboStatistics(IEnumerable<DboBlankStatisticCover> items)
        {
            this.DoInvoke(() =>
            {
                _dgvStatistics.Rows.Clear();
                foreach (var item in items)
                {
                    // Rows.Add returns the new row's index; the item goes into Tag so the click
                    // handler can find it again.
                    var index = _dgvStatistics.Rows.Add(item.RequestDate.ToString("dd.MM.yyyy HH:mm"), item.BlankType,
                        item.BlankCount, item.Numbers, item.PrintStatusText);
                    var row = _dgvStatistics.Rows[index];
                    row.Tag = item;
                    // A marked run gets a plain text cell in place of the link, so its status no
                    // longer shows as clickable.
                    if (item.PrintStatus != DboStatisticsStatus.None)
                        row.Cells[_colStatus.Index] = new DataGridViewTextBoxCell { Value = item.PrintStatusText };
                }
            });
        }

        private static List<string> InstalledPrinters()
        {
            try
            {
                // Held on the lock shared through WmiUtility so this enumeration does not overlap
                // other users of that lock.
                lock (WmiUtility.PrintersLocker)
                    return PrinterSettings.InstalledPrinters.Cast<string>().ToList();
            }
            catch (Exception)
            {
                // No print system: no printers.
                return new List<string>();
            }
        }

        /// <summary>
        /// Receiving needs a chosen printer, an authorised main station and the portal; the China
        /// and Physics rows also need the portal to have them switched on. The first unmet
        /// condition is told to the user.
        /// </summary>
        private void ApplyControlsState()
        {
            // For example, with a printer chosen, portal connected, authorised, not reserve, China
            // off and Physics on: Standard and Physics receive are enabled, China receive and
            // China test are disabled, and the neutral test-print hint shows.
            var hasPrinter = SelectedPrinter != null;
            var canReceive = hasPrinter && _isAuthorized && _isConnected && !_isReserve;

            _btnReceiveStandard.Enabled = canReceive;
            _btnReceiveChina.Enabled = canReceive && _activeChina;
            _btnReceivePhys.Enabled = canReceive && _activePhysics;
            _btnTestStandard.Enabled = hasPrinter;
            _btnTestChina.Enabled = hasPrinter && _activeChina;
            _btnTestPhys.Enabled = hasPrinter && _activePhysics;

            // With no printer and no portal at once, only the printer message shows; only the last
            // branch uses normal colour.
            if (!hasPrinter)
                SetState("Выберите принтер для печати ДБО№2.", true);
            else if (!_isConnected)
                SetState("Для получения номеров ДБО№2 необходимо подключение к федеральному порталу. Проверьте доступ в сеть «Интернет», при необходимости используйте резервный канал связи.", true);
            else if (!_isAuthorized)
                SetState("Для получения номеров ДБО№2 необходимо подтвердить сведения о ППЭ авторизацией на федеральном портале с использованием токена члена ГЭК.", true);
            else if (_isReserve)
                SetState("Получение номеров ДБО№2 на резервной станции авторизации не предусмотрено, используйте основную станцию авторизации или снимите признак резерва на текущей станции.", true);
            else
                SetState("Перед печатью ДБО№2 выполните тестовую печать и убедитесь, что бланк напечатан корректно.", false);
        }

        private void SetState(string text, bool error)
        {
            _lblState.Text = text;
            // An error picks red text and the error icon; otherwise normal text and the info icon.
            _lblState.ForeColor = error ? Color.Red : SystemColors.ControlText;
            _pbState.Image = error ? Properties.Resources.errorInfo : Properties.Resources.info;
        }

        #endregion

        #region [ EventHandling ]

        private void _cbPrinters_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Passes null when the placeholder or an item not among the installed printers is
            // chosen.
            OnPrinterChanged?.Invoke(SelectedPrinter);
        }

        private void _btnReceiveStandard_Click(object sender, EventArgs e)
        {
            OnReceiveAndPrint?.Invoke(BlankKind.Standard);
        }

        private void _btnReceiveChina_Click(object sender, EventArgs e)
        {
            OnReceiveAndPrint?.Invoke(BlankKind.China);
        }

        private void _btnReceivePhys_Click(object sender, EventArgs e)
        {
            OnReceiveAndPrint?.Invoke(BlankKind.Phys);
        }

        private void _btnTestStandard_Click(object sender, EventArgs e)
        {
            OnTestPrint?.Invoke(BlankKind.Standard);
        }

        private void _btnTestChina_Click(object sender, EventArgs e)
        {
            OnTestPrint?.Invoke(BlankKind.China);
        }

        private void _btnTestPhys_Click(object sender, EventArgs e)
        {
            OnTestPrint?.Invoke(BlankKind.Phys);
        }

        /// <summary>
        /// The status link of a run not yet marked asks how its sheets were printed: «Да» marks
        /// them printed, «Нет» discarded, «Отмена» leaves the run as it is.
        /// </summary>
        private void _dgvStatistics_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative row index is the header row; clicks in other columns are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex != _colStatus.Index)
                return;
            var item = _dgvStatistics.Rows[e.RowIndex].Tag as DboBlankStatisticCover;
            // A row already marked, or with no item in its Tag, is left alone.
            if (item == null || item.PrintStatus != DboStatisticsStatus.None)
                return;
            var answer = MessageBox.Show(this,
                $"ДБО№2 ({item.BlankType.ToLower()}, количество: {item.BlankCount}) от {item.RequestDate:dd.MM.yyyy HH:mm} напечатаны корректно?\n«Да» — напечатаны, «Нет» — брак.",
                "Результат печати ДБО№2", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            // Cancel or closing the box raises nothing, so the run stays unmarked.
            if (answer == DialogResult.Yes)
                OnSetPrintState?.Invoke(item.Id, DboStatisticsStatus.Printed);
            else if (answer == DialogResult.No)
                OnSetPrintState?.Invoke(item.Id, DboStatisticsStatus.Discarded);
        }

        private void _btnBack_Click(object sender, EventArgs e)
        {
            Back();
        }

        #endregion
    }
}
