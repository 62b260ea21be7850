/*
 * Builds a three-by-four grid of flat buttons in code and turns their clicks into view events.
 * CreateKey gives every key the same look and hooks its handler, so a key is a digit or backspace
 * by which handler it was wired to.
 */
using System;
using System.Windows.Forms;
using Evvetia.Common.MVP.Views;
using StationClient.Core.MVP.Interfaces.UploadKey;

namespace StationClient.Core.MVP.Views.UploadKey
{
    /// <summary>
    /// Экранная цифровая клавиатура: each digit button raises AddButton with its digit, «←» raises
    /// BackspaceButton.
    /// </summary>
    public class KeyboardView : BaseUserControl, IKeyboardView
    {
        private TableLayoutPanel _tlpKeys;

        public KeyboardView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Not initialised, so clicks with no subscriber are ignored by the null-conditional
        /// invoke.
        /// </summary>
        public event Action<string> AddButton;

        public event Action BackspaceButton;

        private void Key_Click(object sender, EventArgs e)
        {
            // The button text is the digit, so subscribers receive "0" to "9".
            AddButton?.Invoke(((Button)sender).Text);
        }

        private void Backspace_Click(object sender, EventArgs e)
        {
            BackspaceButton?.Invoke();
        }

        /// <summary>
        /// Digit d goes to column (d-1)%3, row (d-1)/3; for example, 5 lands in column 1, row 1.
        /// </summary>
        private void InitializeComponent()
        {
            this._tlpKeys = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // _tlpKeys: 1-9 in three rows, then «←» and 0
            // 
            this._tlpKeys.ColumnCount = 3;
            this._tlpKeys.RowCount = 4;
            for (int i = 0; i < 3; i++)
                this._tlpKeys.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
            for (int i = 0; i < 4; i++)
                this._tlpKeys.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._tlpKeys.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpKeys.Name = "_tlpKeys";
            for (int digit = 1; digit <= 9; digit++)
                this._tlpKeys.Controls.Add(CreateKey(digit.ToString(), this.Key_Click), (digit - 1) % 3, (digit - 1) / 3);
            this._tlpKeys.Controls.Add(CreateKey("←", this.Backspace_Click), 0, 3);
            this._tlpKeys.Controls.Add(CreateKey("0", this.Key_Click), 1, 3);
            // 
            // KeyboardView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._tlpKeys);
            this.Name = "KeyboardView";
            this.Size = new System.Drawing.Size(180, 200);
            this.ResumeLayout(false);
        }

        private static Button CreateKey(string text, EventHandler click)
        {
            var key = new System.Windows.Forms.Button
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                FlatStyle = System.Windows.Forms.FlatStyle.Flat,
                Font = new System.Drawing.Font("Segoe UI", 12F),
                TabStop = false,
                Text = text
            };
            // The handler comes from the caller, so one factory serves both digit keys and
            // backspace.
            key.Click += click;
            return key;
        }
    }
}
