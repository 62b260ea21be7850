namespace Evvetia.Common.MVP.Views
{
    partial class ErrorWindowView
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._pbIcon = new System.Windows.Forms.PictureBox();
            this._lblMessage = new System.Windows.Forms.Label();
            this._tbError = new System.Windows.Forms.TextBox();
            this._pnlButtons = new System.Windows.Forms.Panel();
            this._lnkSaveCert = new System.Windows.Forms.LinkLabel();
            this._btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._pbIcon)).BeginInit();
            this._pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pbIcon
            // 
            this._pbIcon.Location = new System.Drawing.Point(12, 12);
            this._pbIcon.Name = "_pbIcon";
            this._pbIcon.Size = new System.Drawing.Size(32, 32);
            this._pbIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._pbIcon.TabIndex = 0;
            this._pbIcon.TabStop = false;
            // 
            // _lblMessage
            // 
            this._lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblMessage.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lblMessage.Location = new System.Drawing.Point(56, 12);
            this._lblMessage.Name = "_lblMessage";
            this._lblMessage.Size = new System.Drawing.Size(432, 110);
            this._lblMessage.TabIndex = 1;
            // 
            // _tbError
            // 
            this._tbError.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbError.BackColor = System.Drawing.Color.White;
            this._tbError.Location = new System.Drawing.Point(12, 128);
            this._tbError.Multiline = true;
            this._tbError.Name = "_tbError";
            this._tbError.ReadOnly = true;
            this._tbError.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._tbError.Size = new System.Drawing.Size(476, 80);
            this._tbError.TabIndex = 2;
            this._tbError.Visible = false;
            // 
            // _pnlButtons
            // 
            this._pnlButtons.Controls.Add(this._lnkSaveCert);
            this._pnlButtons.Controls.Add(this._btnClose);
            this._pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._pnlButtons.Location = new System.Drawing.Point(0, 214);
            this._pnlButtons.Name = "_pnlButtons";
            this._pnlButtons.Size = new System.Drawing.Size(500, 40);
            this._pnlButtons.TabIndex = 3;
            // 
            // _lnkSaveCert
            // 
            this._lnkSaveCert.AutoSize = true;
            this._lnkSaveCert.Location = new System.Drawing.Point(12, 14);
            this._lnkSaveCert.Name = "_lnkSaveCert";
            this._lnkSaveCert.Size = new System.Drawing.Size(130, 13);
            this._lnkSaveCert.TabIndex = 0;
            this._lnkSaveCert.TabStop = true;
            this._lnkSaveCert.Text = "Сохранить сертификат";
            this._lnkSaveCert.Visible = false;
            this._lnkSaveCert.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lnkSaveCert_LinkClicked);
            // 
            // _btnClose
            // 
            this._btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnClose.BackColor = System.Drawing.Color.White;
            this._btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnClose.Location = new System.Drawing.Point(388, 6);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(100, 28);
            this._btnClose.TabIndex = 1;
            this._btnClose.Text = "Закрыть";
            this._btnClose.UseVisualStyleBackColor = false;
            this._btnClose.Click += new System.EventHandler(this._btnClose_Click);
            // 
            // ErrorWindowView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._pbIcon);
            this.Controls.Add(this._lblMessage);
            this.Controls.Add(this._tbError);
            this.Controls.Add(this._pnlButtons);
            this.Name = "ErrorWindowView";
            this.Size = new System.Drawing.Size(500, 254);
            ((System.ComponentModel.ISupportInitialize)(this._pbIcon)).EndInit();
            this._pnlButtons.ResumeLayout(false);
            this._pnlButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox _pbIcon;
        private System.Windows.Forms.Label _lblMessage;
        private System.Windows.Forms.TextBox _tbError;
        private System.Windows.Forms.Panel _pnlButtons;
        private System.Windows.Forms.LinkLabel _lnkSaveCert;
        private System.Windows.Forms.Button _btnClose;
    }
}
