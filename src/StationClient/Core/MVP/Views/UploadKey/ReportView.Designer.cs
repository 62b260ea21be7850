namespace StationClient.Core.MVP.Views.UploadKey
{
    partial class ReportView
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
            this._lblName = new System.Windows.Forms.Label();
            this._lblIdCert = new System.Windows.Forms.Label();
            this._lnkSaveCertificate = new System.Windows.Forms.LinkLabel();
            this._lblSert = new System.Windows.Forms.Label();
            this._lblAppointed = new System.Windows.Forms.Label();
            this._lblExamDate = new System.Windows.Forms.Label();
            this._lblRegion = new System.Windows.Forms.Label();
            this._lblUploadKey = new System.Windows.Forms.Label();
            this._tbException = new System.Windows.Forms.TextBox();
            this._btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _lblName
            // 
            this._lblName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this._lblName.Location = new System.Drawing.Point(20, 15);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(600, 20);
            this._lblName.Text = "Член ГЭК:";
            // 
            // _lblIdCert
            // 
            this._lblIdCert.Location = new System.Drawing.Point(20, 40);
            this._lblIdCert.Name = "_lblIdCert";
            this._lblIdCert.Size = new System.Drawing.Size(600, 20);
            this._lblIdCert.Text = "Серийный номер сертификата:";
            // 
            // _lnkSaveCertificate
            // 
            this._lnkSaveCertificate.Location = new System.Drawing.Point(20, 65);
            this._lnkSaveCertificate.Name = "_lnkSaveCertificate";
            this._lnkSaveCertificate.Size = new System.Drawing.Size(300, 20);
            this._lnkSaveCertificate.TabIndex = 0;
            this._lnkSaveCertificate.Text = "Сохранить сертификат токена в файл";
            this._lnkSaveCertificate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LnkSaveCertificate_LinkClicked);
            // 
            // _lblSert
            // 
            this._lblSert.Location = new System.Drawing.Point(20, 100);
            this._lblSert.Name = "_lblSert";
            this._lblSert.Size = new System.Drawing.Size(600, 35);
            this._lblSert.Text = "";
            // 
            // _lblAppointed
            // 
            this._lblAppointed.Location = new System.Drawing.Point(20, 140);
            this._lblAppointed.Name = "_lblAppointed";
            this._lblAppointed.Size = new System.Drawing.Size(600, 35);
            this._lblAppointed.Text = "";
            // 
            // _lblExamDate
            // 
            this._lblExamDate.Location = new System.Drawing.Point(20, 180);
            this._lblExamDate.Name = "_lblExamDate";
            this._lblExamDate.Size = new System.Drawing.Size(600, 50);
            this._lblExamDate.Text = "";
            // 
            // _lblRegion
            // 
            this._lblRegion.Location = new System.Drawing.Point(20, 235);
            this._lblRegion.Name = "_lblRegion";
            this._lblRegion.Size = new System.Drawing.Size(600, 20);
            this._lblRegion.Text = "";
            // 
            // _lblUploadKey
            // 
            this._lblUploadKey.ForeColor = System.Drawing.Color.Red;
            this._lblUploadKey.Location = new System.Drawing.Point(20, 260);
            this._lblUploadKey.Name = "_lblUploadKey";
            this._lblUploadKey.Size = new System.Drawing.Size(600, 20);
            this._lblUploadKey.Text = "Ключ доступа к ЭМ не получен.";
            this._lblUploadKey.Visible = false;
            // 
            // _tbException
            // 
            this._tbException.Location = new System.Drawing.Point(20, 285);
            this._tbException.Multiline = true;
            this._tbException.Name = "_tbException";
            this._tbException.ReadOnly = true;
            this._tbException.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._tbException.Size = new System.Drawing.Size(600, 70);
            this._tbException.TabIndex = 1;
            this._tbException.Visible = false;
            // 
            // _btnClose
            // 
            this._btnClose.BackColor = System.Drawing.Color.White;
            this._btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnClose.Location = new System.Drawing.Point(500, 365);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(110, 35);
            this._btnClose.TabIndex = 2;
            this._btnClose.Text = "Закрыть";
            this._btnClose.UseVisualStyleBackColor = false;
            this._btnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // ReportView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._btnClose);
            this.Controls.Add(this._tbException);
            this.Controls.Add(this._lblUploadKey);
            this.Controls.Add(this._lblRegion);
            this.Controls.Add(this._lblExamDate);
            this.Controls.Add(this._lblAppointed);
            this.Controls.Add(this._lblSert);
            this.Controls.Add(this._lnkSaveCertificate);
            this.Controls.Add(this._lblIdCert);
            this.Controls.Add(this._lblName);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.Name = "ReportView";
            this.Size = new System.Drawing.Size(700, 420);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label _lblName;
        private System.Windows.Forms.Label _lblIdCert;
        private System.Windows.Forms.LinkLabel _lnkSaveCertificate;
        private System.Windows.Forms.Label _lblSert;
        private System.Windows.Forms.Label _lblAppointed;
        private System.Windows.Forms.Label _lblExamDate;
        private System.Windows.Forms.Label _lblRegion;
        private System.Windows.Forms.Label _lblUploadKey;
        private System.Windows.Forms.TextBox _tbException;
        private System.Windows.Forms.Button _btnClose;
    }
}
