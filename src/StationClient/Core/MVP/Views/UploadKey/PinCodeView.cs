/*
 * Shows one fixed, centred caption on a white 300×100 panel; the control keeps no state and raises
 * no events.
 */
using System.Windows.Forms;
using Evvetia.Common.MVP.Views;
using StationClient.Core.MVP.Interfaces.UploadKey;

namespace StationClient.Core.MVP.Views.UploadKey
{
    /// <summary>
    /// Представление ввода пин-кода: PinCodePresenter asks nothing of it beyond IView.
    /// </summary>
    public class PinCodeView : BaseUserControl, IPinCodeView
    {
        private Label _lblText;

        public PinCodeView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this._lblText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _lblText
            // 
            this._lblText.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblText.Name = "_lblText";
            this._lblText.Text = "Пин-код токена";
            this._lblText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PinCodeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._lblText);
            this.Name = "PinCodeView";
            this.Size = new System.Drawing.Size(300, 100);
            this.ResumeLayout(false);
        }
    }
}
