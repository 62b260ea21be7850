namespace Evvetia.Common.Dialog
{
    partial class SelectDriveDialog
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
            this._lbDrives = new System.Windows.Forms.ListBox();
            this._pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOk = new System.Windows.Forms.Button();
            this._btnRefresh = new System.Windows.Forms.Button();
            this._pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblHeader
            // 
            this._lblHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this._lblHeader.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lblHeader.Location = new System.Drawing.Point(10, 10);
            this._lblHeader.Name = "_lblHeader";
            this._lblHeader.Size = new System.Drawing.Size(364, 30);
            this._lblHeader.TabIndex = 0;
            this._lblHeader.Text = "Выберите накопитель";
            // 
            // _lbDrives
            // 
            this._lbDrives.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lbDrives.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lbDrives.IntegralHeight = false;
            this._lbDrives.Location = new System.Drawing.Point(10, 40);
            this._lbDrives.Name = "_lbDrives";
            this._lbDrives.Size = new System.Drawing.Size(364, 134);
            this._lbDrives.TabIndex = 1;
            this._lbDrives.SelectedIndexChanged += new System.EventHandler(this._lbDrives_SelectedIndexChanged);
            // 
            // _pnlButtons
            // 
            this._pnlButtons.Controls.Add(this._btnCancel);
            this._pnlButtons.Controls.Add(this._btnOk);
            this._pnlButtons.Controls.Add(this._btnRefresh);
            this._pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._pnlButtons.Location = new System.Drawing.Point(10, 174);
            this._pnlButtons.Name = "_pnlButtons";
            this._pnlButtons.Size = new System.Drawing.Size(364, 36);
            this._pnlButtons.TabIndex = 2;
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(100, 28);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "Отмена";
            // 
            // _btnOk
            // 
            this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(100, 28);
            this._btnOk.TabIndex = 1;
            this._btnOk.Text = "ОК";
            // 
            // _btnRefresh
            // 
            this._btnRefresh.Name = "_btnRefresh";
            this._btnRefresh.Size = new System.Drawing.Size(100, 28);
            this._btnRefresh.TabIndex = 0;
            this._btnRefresh.Text = "Обновить";
            this._btnRefresh.Click += new System.EventHandler(this._btnRefresh_Click);
            // 
            // SelectDriveDialog
            // 
            this.AcceptButton = this._btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 220);
            this.Controls.Add(this._lbDrives);
            this.Controls.Add(this._lblHeader);
            this.Controls.Add(this._pnlButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectDriveDialog";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Выбор накопителя";
            this._pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label _lblHeader;
        private System.Windows.Forms.ListBox _lbDrives;
        private System.Windows.Forms.FlowLayoutPanel _pnlButtons;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOk;
        private System.Windows.Forms.Button _btnRefresh;
    }
}
