namespace StationClient.Core.Dialogs
{
    partial class ValidateAuditoriesFrom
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
            this._lblHeader = new System.Windows.Forms.Label();
            this._dgvAuditories = new System.Windows.Forms.DataGridView();
            this._clmnSubject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._clmnCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._clmnAssigned = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._clmnSent = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._clmnComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._lblError = new System.Windows.Forms.Label();
            this._pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOk = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._dgvAuditories)).BeginInit();
            this._pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblHeader
            // 
            this._lblHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this._lblHeader.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lblHeader.Location = new System.Drawing.Point(10, 10);
            this._lblHeader.Name = "_lblHeader";
            this._lblHeader.Size = new System.Drawing.Size(664, 40);
            this._lblHeader.TabIndex = 0;
            // 
            // _dgvAuditories
            // 
            this._dgvAuditories.AllowUserToAddRows = false;
            this._dgvAuditories.AllowUserToDeleteRows = false;
            this._dgvAuditories.AutoGenerateColumns = false;
            this._dgvAuditories.BackgroundColor = System.Drawing.Color.White;
            this._dgvAuditories.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._clmnSubject,
            this._clmnCode,
            this._clmnAssigned,
            this._clmnSent,
            this._clmnComment});
            this._dgvAuditories.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvAuditories.Location = new System.Drawing.Point(10, 50);
            this._dgvAuditories.Name = "_dgvAuditories";
            this._dgvAuditories.RowHeadersVisible = false;
            this._dgvAuditories.Size = new System.Drawing.Size(664, 255);
            this._dgvAuditories.TabIndex = 1;
            // 
            // _clmnSubject
            // 
            this._clmnSubject.DataPropertyName = "Subject";
            this._clmnSubject.HeaderText = "Предмет";
            this._clmnSubject.Name = "_clmnSubject";
            this._clmnSubject.ReadOnly = true;
            this._clmnSubject.Width = 160;
            // 
            // _clmnCode
            // 
            this._clmnCode.DataPropertyName = "Code";
            this._clmnCode.HeaderText = "Аудитория";
            this._clmnCode.Name = "_clmnCode";
            this._clmnCode.ReadOnly = true;
            this._clmnCode.Width = 80;
            // 
            // _clmnAssigned
            // 
            this._clmnAssigned.DataPropertyName = "Assigned";
            this._clmnAssigned.HeaderText = "Назначена";
            this._clmnAssigned.Name = "_clmnAssigned";
            this._clmnAssigned.ReadOnly = true;
            this._clmnAssigned.Width = 80;
            // 
            // _clmnSent
            // 
            this._clmnSent.DataPropertyName = "BlanksHasBeenSent";
            this._clmnSent.HeaderText = "Бланки переданы";
            this._clmnSent.Name = "_clmnSent";
            this._clmnSent.Width = 120;
            // 
            // _clmnComment
            // 
            this._clmnComment.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._clmnComment.DataPropertyName = "Comment";
            this._clmnComment.HeaderText = "Комментарий";
            this._clmnComment.Name = "_clmnComment";
            // 
            // _lblError
            // 
            this._lblError.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._lblError.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lblError.ForeColor = System.Drawing.Color.Red;
            this._lblError.Location = new System.Drawing.Point(10, 305);
            this._lblError.Name = "_lblError";
            this._lblError.Size = new System.Drawing.Size(664, 20);
            this._lblError.TabIndex = 2;
            this._lblError.Text = "Укажите комментарий для аудиторий, где назначение и передача бланков расходятся.";
            this._lblError.Visible = false;
            // 
            // _pnlButtons
            // 
            this._pnlButtons.Controls.Add(this._btnCancel);
            this._pnlButtons.Controls.Add(this._btnOk);
            this._pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._pnlButtons.Location = new System.Drawing.Point(10, 325);
            this._pnlButtons.Name = "_pnlButtons";
            this._pnlButtons.Size = new System.Drawing.Size(664, 36);
            this._pnlButtons.TabIndex = 3;
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(130, 28);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "Отмена";
            // 
            // _btnOk
            // 
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(130, 28);
            this._btnOk.TabIndex = 0;
            this._btnOk.Text = "Подтвердить";
            this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
            // 
            // ValidateAuditoriesFrom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(684, 371);
            this.Controls.Add(this._dgvAuditories);
            this.Controls.Add(this._lblHeader);
            this.Controls.Add(this._lblError);
            this.Controls.Add(this._pnlButtons);
            this.MinimizeBox = false;
            this.Name = "ValidateAuditoriesFrom";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Проверка аудиторий";
            ((System.ComponentModel.ISupportInitialize)(this._dgvAuditories)).EndInit();
            this._pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label _lblHeader;
        private System.Windows.Forms.DataGridView _dgvAuditories;
        private System.Windows.Forms.DataGridViewTextBoxColumn _clmnSubject;
        private System.Windows.Forms.DataGridViewTextBoxColumn _clmnCode;
        private System.Windows.Forms.DataGridViewCheckBoxColumn _clmnAssigned;
        private System.Windows.Forms.DataGridViewCheckBoxColumn _clmnSent;
        private System.Windows.Forms.DataGridViewTextBoxColumn _clmnComment;
        private System.Windows.Forms.Label _lblError;
        private System.Windows.Forms.FlowLayoutPanel _pnlButtons;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOk;
    }
}
