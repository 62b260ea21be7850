namespace Evvetia.Common.MVP
{
    partial class DialogWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._lblMessage = new System.Windows.Forms.Label();
            this._pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this._hideTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // _lblMessage
            // 
            this._lblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblMessage.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lblMessage.Location = new System.Drawing.Point(10, 10);
            this._lblMessage.Name = "_lblMessage";
            this._lblMessage.Size = new System.Drawing.Size(404, 82);
            this._lblMessage.TabIndex = 0;
            this._lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _pnlButtons
            // 
            this._pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._pnlButtons.Location = new System.Drawing.Point(10, 92);
            this._pnlButtons.Name = "_pnlButtons";
            this._pnlButtons.Size = new System.Drawing.Size(404, 36);
            this._pnlButtons.TabIndex = 1;
            // 
            // _hideTimer
            // 
            this._hideTimer.Tick += new System.EventHandler(this._hideTimer_Tick);
            // 
            // DialogWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(424, 138);
            this.Controls.Add(this._lblMessage);
            this.Controls.Add(this._pnlButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogWindow";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Сообщение";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label _lblMessage;
        private System.Windows.Forms.FlowLayoutPanel _pnlButtons;
        private System.Windows.Forms.Timer _hideTimer;
    }
}
