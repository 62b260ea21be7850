namespace StationClient.Core.MVP.Views.BlankUpload
{
    partial class BlankUploadView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlankUploadView));
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel24 = new System.Windows.Forms.Panel();
            this.panel25 = new System.Windows.Forms.Panel();
            this._btnBack = new System.Windows.Forms.Button();
            this.lb_title = new System.Windows.Forms.Label();
            this.cb_Dates = new UICommon.BorderControls.ComboBoxWithBorder();
            this._lblNotAuthorized1 = new System.Windows.Forms.Label();
            this._pnlState = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this._lblNotAuthorized2 = new System.Windows.Forms.Label();
            this._pnlConfirm = new System.Windows.Forms.Panel();
            this.pn_Commands = new System.Windows.Forms.Panel();
            this._btnConfirm = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this.panel5 = new System.Windows.Forms.Panel();
            this._lblConfirmDate = new System.Windows.Forms.Label();
            this._lblConfirm = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.pbInfo = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.blankUploadButtons1 = new StationClient.Core.MVP.Views.BlankUpload.BlankUploadButtons();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tb_Detail = new StationClient.Core.MVP.Views.BlankUpload.BlankUploadDetail();
            this.panel2.SuspendLayout();
            this.panel24.SuspendLayout();
            this.panel25.SuspendLayout();
            this._pnlState.SuspendLayout();
            this.panel7.SuspendLayout();
            this._pnlConfirm.SuspendLayout();
            this.pn_Commands.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbInfo)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel24);
            this.panel2.Controls.Add(this.lb_title);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(943, 48);
            this.panel2.TabIndex = 17;
            // 
            // panel24
            // 
            this.panel24.Controls.Add(this.panel25);
            this.panel24.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel24.Location = new System.Drawing.Point(0, 0);
            this.panel24.Name = "panel24";
            this.panel24.Size = new System.Drawing.Size(105, 48);
            this.panel24.TabIndex = 17;
            // 
            // panel25
            // 
            this.panel25.Controls.Add(this._btnBack);
            this.panel25.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel25.Location = new System.Drawing.Point(0, 6);
            this.panel25.Name = "panel25";
            this.panel25.Size = new System.Drawing.Size(105, 42);
            this.panel25.TabIndex = 0;
            // 
            // _btnBack
            // 
            this._btnBack.Dock = System.Windows.Forms.DockStyle.Left;
            this._btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnBack.Image = global::StationClient.Core.Properties.Resources.back_481;
            this._btnBack.Location = new System.Drawing.Point(0, 0);
            this._btnBack.Name = "_btnBack";
            this._btnBack.Size = new System.Drawing.Size(62, 42);
            this._btnBack.TabIndex = 3;
            this._btnBack.UseVisualStyleBackColor = true;
            this._btnBack.Click += new System.EventHandler(this.button2_Click);
            // 
            // lb_title
            // 
            this.lb_title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_title.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.lb_title.Location = new System.Drawing.Point(0, 0);
            this.lb_title.Name = "lb_title";
            this.lb_title.Size = new System.Drawing.Size(943, 48);
            this.lb_title.TabIndex = 13;
            this.lb_title.Text = "Передача экзаменационных материалов в РЦОИ";
            this.lb_title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cb_Dates
            // 
            this.cb_Dates.BorderColor = System.Drawing.Color.Black;
            this.cb_Dates.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.cb_Dates.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cb_Dates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Dates.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb_Dates.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cb_Dates.FormattingEnabled = true;
            this.cb_Dates.Location = new System.Drawing.Point(5, 23);
            this.cb_Dates.Name = "cb_Dates";
            this.cb_Dates.Size = new System.Drawing.Size(175, 23);
            this.cb_Dates.TabIndex = 29;
            // 
            // _lblNotAuthorized1
            // 
            this._lblNotAuthorized1.Dock = System.Windows.Forms.DockStyle.Top;
            this._lblNotAuthorized1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lblNotAuthorized1.Location = new System.Drawing.Point(0, 0);
            this._lblNotAuthorized1.Name = "_lblNotAuthorized1";
            this._lblNotAuthorized1.Size = new System.Drawing.Size(888, 15);
            this._lblNotAuthorized1.TabIndex = 20;
            this._lblNotAuthorized1.Text = "Во время технической подготовки передайте тестовый пакет в РЦОИ для проверки взаимодействия с РЦОИ";
            // 
            // _pnlState
            // 
            this._pnlState.Controls.Add(this.panel7);
            this._pnlState.Controls.Add(this._pnlConfirm);
            this._pnlState.Controls.Add(this.pbInfo);
            this._pnlState.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._pnlState.Location = new System.Drawing.Point(0, 354);
            this._pnlState.Name = "_pnlState";
            this._pnlState.Size = new System.Drawing.Size(943, 105);
            this._pnlState.TabIndex = 21;
            // 
            // panel7
            // 
            this.panel7.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel7.AutoSize = true;
            this.panel7.Controls.Add(this._lblNotAuthorized2);
            this.panel7.Controls.Add(this._lblNotAuthorized1);
            this.panel7.Location = new System.Drawing.Point(52, 6);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(888, 59);
            this.panel7.TabIndex = 34;
            // 
            // _lblNotAuthorized2
            // 
            this._lblNotAuthorized2.Dock = System.Windows.Forms.DockStyle.Top;
            this._lblNotAuthorized2.ForeColor = System.Drawing.Color.Red;
            this._lblNotAuthorized2.Location = new System.Drawing.Point(0, 15);
            this._lblNotAuthorized2.Name = "_lblNotAuthorized2";
            this._lblNotAuthorized2.Size = new System.Drawing.Size(888, 40);
            this._lblNotAuthorized2.TabIndex = 21;
            this._lblNotAuthorized2.Text = resources.GetString("_lblNotAuthorized2.Text");
            // 
            // _pnlConfirm
            // 
            this._pnlConfirm.Controls.Add(this.pn_Commands);
            this._pnlConfirm.Controls.Add(this.panel5);
            this._pnlConfirm.Controls.Add(this.panel6);
            this._pnlConfirm.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._pnlConfirm.Location = new System.Drawing.Point(0, 65);
            this._pnlConfirm.Name = "_pnlConfirm";
            this._pnlConfirm.Size = new System.Drawing.Size(943, 40);
            this._pnlConfirm.TabIndex = 33;
            // 
            // pn_Commands
            // 
            this.pn_Commands.Controls.Add(this._btnConfirm);
            this.pn_Commands.Controls.Add(this._btnCancel);
            this.pn_Commands.Dock = System.Windows.Forms.DockStyle.Left;
            this.pn_Commands.Location = new System.Drawing.Point(317, 0);
            this.pn_Commands.MaximumSize = new System.Drawing.Size(303, 33);
            this.pn_Commands.MinimumSize = new System.Drawing.Size(303, 33);
            this.pn_Commands.Name = "pn_Commands";
            this.pn_Commands.Size = new System.Drawing.Size(303, 33);
            this.pn_Commands.TabIndex = 33;
            // 
            // _btnConfirm
            // 
            this._btnConfirm.BackColor = System.Drawing.Color.White;
            this._btnConfirm.Dock = System.Windows.Forms.DockStyle.Left;
            this._btnConfirm.Enabled = false;
            this._btnConfirm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnConfirm.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnConfirm.Image = global::StationClient.Core.Properties.Resources.Ok_24;
            this._btnConfirm.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnConfirm.Location = new System.Drawing.Point(0, 0);
            this._btnConfirm.Margin = new System.Windows.Forms.Padding(6);
            this._btnConfirm.Name = "_btnConfirm";
            this._btnConfirm.Size = new System.Drawing.Size(130, 33);
            this._btnConfirm.TabIndex = 6;
            this._btnConfirm.Text = "     Подтвердить";
            this._btnConfirm.UseVisualStyleBackColor = false;
            this._btnConfirm.Click += new System.EventHandler(this._btnConfirm_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.BackColor = System.Drawing.Color.White;
            this._btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnCancel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnCancel.Image = global::StationClient.Core.Properties.Resources.redCross_24;
            this._btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnCancel.Location = new System.Drawing.Point(176, 0);
            this._btnCancel.Margin = new System.Windows.Forms.Padding(6);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(127, 33);
            this._btnCancel.TabIndex = 7;
            this._btnCancel.Text = "Отмена";
            this._btnCancel.UseVisualStyleBackColor = false;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this._lblConfirmDate);
            this.panel5.Controls.Add(this._lblConfirm);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(52, 0);
            this.panel5.MaximumSize = new System.Drawing.Size(265, 28);
            this.panel5.MinimumSize = new System.Drawing.Size(265, 28);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(265, 28);
            this.panel5.TabIndex = 36;
            // 
            // _lblConfirmDate
            // 
            this._lblConfirmDate.AutoSize = true;
            this._lblConfirmDate.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._lblConfirmDate.Location = new System.Drawing.Point(0, 15);
            this._lblConfirmDate.Name = "_lblConfirmDate";
            this._lblConfirmDate.Size = new System.Drawing.Size(105, 13);
            this._lblConfirmDate.TabIndex = 37;
            this._lblConfirmDate.Text = "ДД.ММ.ГГГГ чч:мм";
            // 
            // _lblConfirm
            // 
            this._lblConfirm.AutoSize = true;
            this._lblConfirm.Dock = System.Windows.Forms.DockStyle.Top;
            this._lblConfirm.Location = new System.Drawing.Point(0, 0);
            this._lblConfirm.Name = "_lblConfirm";
            this._lblConfirm.Size = new System.Drawing.Size(263, 13);
            this._lblConfirm.TabIndex = 36;
            this._lblConfirm.Text = "Все пакеты сформированы и отправлены в РЦОИ";
            // 
            // panel6
            // 
            this.panel6.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(52, 40);
            this.panel6.TabIndex = 37;
            this.panel6.Paint += new System.Windows.Forms.PaintEventHandler(this.panel6_Paint);
            // 
            // pbInfo
            // 
            this.pbInfo.Image = global::StationClient.Core.Properties.Resources.info;
            this.pbInfo.Location = new System.Drawing.Point(2, 12);
            this.pbInfo.Margin = new System.Windows.Forms.Padding(0);
            this.pbInfo.Name = "pbInfo";
            this.pbInfo.Size = new System.Drawing.Size(42, 42);
            this.pbInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbInfo.TabIndex = 29;
            this.pbInfo.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 48);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(943, 46);
            this.panel1.TabIndex = 31;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label1);
            this.panel4.Controls.Add(this.cb_Dates);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.panel4.Size = new System.Drawing.Size(180, 46);
            this.panel4.TabIndex = 32;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label1.Location = new System.Drawing.Point(5, 6);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.label1.Size = new System.Drawing.Size(89, 17);
            this.label1.TabIndex = 31;
            this.label1.Text = "Дата экзамена:";
            // 
            // blankUploadButtons1
            // 
            this.blankUploadButtons1.AutoSize = true;
            this.blankUploadButtons1.BackColor = System.Drawing.Color.White;
            this.blankUploadButtons1.ConnectionStatus = Evvetia.DataTransfer.ServerConnectionState.NotAvailable;
            this.blankUploadButtons1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.blankUploadButtons1.Location = new System.Drawing.Point(0, 13);
            this.blankUploadButtons1.Name = "blankUploadButtons1";
            this.blankUploadButtons1.Size = new System.Drawing.Size(702, 33);
            this.blankUploadButtons1.TabIndex = 16;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.blankUploadButtons1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(493, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(702, 46);
            this.panel3.TabIndex = 30;
            // 
            // tb_Detail
            // 
            this.tb_Detail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Detail.Location = new System.Drawing.Point(0, 94);
            this.tb_Detail.Name = "tb_Detail";
            this.tb_Detail.Size = new System.Drawing.Size(943, 260);
            this.tb_Detail.TabIndex = 0;
            // 
            // BlankUploadView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tb_Detail);
            this.Controls.Add(this._pnlState);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "BlankUploadView";
            this.Size = new System.Drawing.Size(943, 459);
            this.panel2.ResumeLayout(false);
            this.panel24.ResumeLayout(false);
            this.panel25.ResumeLayout(false);
            this._pnlState.ResumeLayout(false);
            this._pnlState.PerformLayout();
            this.panel7.ResumeLayout(false);
            this._pnlConfirm.ResumeLayout(false);
            this.pn_Commands.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbInfo)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private BlankUploadButtons blankUploadButtons1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lb_title;
        private BlankUploadDetail tb_Detail;
        private UICommon.BorderControls.ComboBoxWithBorder cb_Dates;
        private System.Windows.Forms.Label _lblNotAuthorized1;
        private System.Windows.Forms.Panel _pnlState;
        private System.Windows.Forms.PictureBox pbInfo;
        private System.Windows.Forms.Panel _pnlConfirm;
        private System.Windows.Forms.Panel pn_Commands;
        private System.Windows.Forms.Button _btnConfirm;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label _lblConfirmDate;
        private System.Windows.Forms.Label _lblConfirm;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel24;
        private System.Windows.Forms.Panel panel25;
        private System.Windows.Forms.Button _btnBack;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Label _lblNotAuthorized2;
    }
}
