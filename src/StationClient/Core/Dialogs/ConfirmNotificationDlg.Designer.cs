namespace StationClient.Core.Dialogs
{
    partial class ConfirmNotificationDlg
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
            this._lblMessage = new System.Windows.Forms.Label();
            this._pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this._btnStay = new System.Windows.Forms.Button();
            this._btnLeave = new System.Windows.Forms.Button();
            this._pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblMessage
            // 
            this._lblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblMessage.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lblMessage.Location = new System.Drawing.Point(10, 10);
            this._lblMessage.Name = "_lblMessage";
            this._lblMessage.Size = new System.Drawing.Size(444, 104);
            this._lblMessage.TabIndex = 0;
            this._lblMessage.Text = "Статус «Все пакеты сформированы и отправлены в РЦОИ» не передан.\r\n\r\n" +
    "По окончании передачи в РЦОИ всех экзаменационных материалов с ответами участников по всем предметам " +
    "передайте статус кнопкой «Подтвердить».\r\n\r\nПокинуть страницу без передачи статуса?";
            // 
            // _pnlButtons
            // 
            this._pnlButtons.Controls.Add(this._btnStay);
            this._pnlButtons.Controls.Add(this._btnLeave);
            this._pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._pnlButtons.Location = new System.Drawing.Point(10, 114);
            this._pnlButtons.Name = "_pnlButtons";
            this._pnlButtons.Size = new System.Drawing.Size(444, 36);
            this._pnlButtons.TabIndex = 1;
            // 
            // _btnStay
            // 
            this._btnStay.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnStay.Name = "_btnStay";
            this._btnStay.Size = new System.Drawing.Size(130, 28);
            this._btnStay.TabIndex = 0;
            this._btnStay.Text = "Остаться";
            // 
            // _btnLeave
            // 
            this._btnLeave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnLeave.Name = "_btnLeave";
            this._btnLeave.Size = new System.Drawing.Size(130, 28);
            this._btnLeave.TabIndex = 1;
            this._btnLeave.Text = "Покинуть";
            // 
            // ConfirmNotificationDlg
            // 
            this.AcceptButton = this._btnStay;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this._btnStay;
            this.ClientSize = new System.Drawing.Size(464, 160);
            this.Controls.Add(this._lblMessage);
            this.Controls.Add(this._pnlButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfirmNotificationDlg";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Передача бланков";
            this._pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label _lblMessage;
        private System.Windows.Forms.FlowLayoutPanel _pnlButtons;
        private System.Windows.Forms.Button _btnStay;
        private System.Windows.Forms.Button _btnLeave;
    }
}
