using System;
using System.Drawing;
using System.Windows.Forms;

namespace Evvetia.Common.MVP
{
    /// <summary>
    /// Модальное окно сообщения или ожидания. Background work closes it through the owner's UI
    /// thread with Close; ShowDlg then returns None.
    /// </summary>
    public partial class DialogWindow : Form
    {
        private CustomDialogResult _buttons;
        private CustomDialogResult _result;
        private Action _action;
        private TimeSpan? _hideAfter;

        public DialogWindow()
        {
            InitializeComponent();
        }

        public string Message
        {
            get => _lblMessage.Text;
            set => _lblMessage.Text = value;
        }

        /// <summary>The buttons shown: Ok, Cancel, OkCancel, Close, or More for none.</summary>
        public CustomDialogResult Buttons
        {
            get => _buttons;
            set
            {
                _buttons = value;
                _pnlButtons.Controls.Clear();
                // The panel flows right to left, so Close ends up rightmost, then Cancel, then OK.
                AddButton(CustomDialogResult.Close, "Закрыть");
                AddButton(CustomDialogResult.Cancel, "Отмена");
                AddButton(CustomDialogResult.Ok, "ОК");
            }
        }

        /// <summary>Runs action on the UI thread once the window is shown.</summary>
        public void DoAction(Action action)
        {
            _action = action;
        }

        /// <summary>
        /// Shows the window modally and returns the button pressed. hideAfter closes it on its own.
        /// A window already closed before it was shown returns None at once.
        /// </summary>
        public CustomDialogResult ShowDlg(IWin32Window owner, string message, CustomDialogResult buttons = CustomDialogResult.Ok, TimeSpan? hideAfter = null)
        {
            if (IsDisposed)
                return CustomDialogResult.None;
            Message = message;
            Buttons = buttons;
            _hideAfter = hideAfter;
            _result = CustomDialogResult.None;
            ShowDialog(owner);
            return _result;
        }

        /// <summary>Shows a message with the given buttons in a window of its own.</summary>
        public static CustomDialogResult Show(IWin32Window owner, string message, CustomDialogResult buttons = CustomDialogResult.Ok,
            Size? size = null, ContentAlignment contentAlignment = ContentAlignment.MiddleCenter)
        {
            using (var dialog = new DialogWindow())
            {
                if (size != null)
                    dialog.Size = size.Value;
                dialog._lblMessage.TextAlign = contentAlignment;
                return dialog.ShowDlg(owner, message, buttons);
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (_hideAfter != null)
            {
                _hideTimer.Interval = (int)Math.Max(1, _hideAfter.Value.TotalMilliseconds);
                _hideTimer.Start();
            }
            _action?.Invoke();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _hideTimer.Stop();
            base.OnFormClosed(e);
        }

        private void AddButton(CustomDialogResult button, string text)
        {
            if (!_buttons.HasFlag(button))
                return;
            var btn = new Button
            {
                Text = text,
                Size = new Size(100, 28),
                FlatStyle = FlatStyle.Flat,
                BackColor = Color.White
            };
            btn.Click += (s, e) =>
            {
                _result = button;
                Close();
            };
            _pnlButtons.Controls.Add(btn);
        }

        private void _hideTimer_Tick(object sender, EventArgs e)
        {
            Close();
        }
    }
}
