namespace StationClient.Core.MVP.Views.BlankUpload
{
    partial class BlankUploadFileSelector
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
            this.label1 = new System.Windows.Forms.Label();
            this._btnAddFiles = new System.Windows.Forms.Button();
            this._icFiles = new UICommon.ItemsContainer();
            this._btnDeleteFiles = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.bt_checkConnect = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this._btnUpload = new System.Windows.Forms.Button();
            this.pn_Commands = new System.Windows.Forms.Panel();
            this._chRepete = new System.Windows.Forms.CheckBox();
            this._lblError = new System.Windows.Forms.Label();
            this._tbComment = new System.Windows.Forms.TextBox();
            this.pn_Commands.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.label1.Location = new System.Drawing.Point(4, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(163, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Файлы для передачи в РЦОИ:";
            // 
            // _btnAddFiles
            // 
            this._btnAddFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnAddFiles.BackColor = System.Drawing.Color.White;
            this._btnAddFiles.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnAddFiles.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnAddFiles.Image = global::StationClient.Core.Properties.Resources.addfiles16;
            this._btnAddFiles.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnAddFiles.Location = new System.Drawing.Point(337, 4);
            this._btnAddFiles.Margin = new System.Windows.Forms.Padding(6);
            this._btnAddFiles.Name = "_btnAddFiles";
            this._btnAddFiles.Size = new System.Drawing.Size(110, 33);
            this._btnAddFiles.TabIndex = 7;
            this._btnAddFiles.Text = "Добавить";
            this._btnAddFiles.UseVisualStyleBackColor = false;
            this._btnAddFiles.Click += new System.EventHandler(this.btnAddFiles_Click);
            // 
            // _icFiles
            // 
            this._icFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._icFiles.Location = new System.Drawing.Point(7, 46);
            this._icFiles.MultiSelect = true;
            this._icFiles.Name = "_icFiles";
            this._icFiles.Size = new System.Drawing.Size(562, 191);
            this._icFiles.TabIndex = 9;
            this._icFiles.VisibleStationCode = false;
            // 
            // _btnDeleteFiles
            // 
            this._btnDeleteFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnDeleteFiles.BackColor = System.Drawing.Color.White;
            this._btnDeleteFiles.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnDeleteFiles.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnDeleteFiles.Image = global::StationClient.Core.Properties.Resources.deletefiles16;
            this._btnDeleteFiles.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnDeleteFiles.Location = new System.Drawing.Point(459, 4);
            this._btnDeleteFiles.Margin = new System.Windows.Forms.Padding(6);
            this._btnDeleteFiles.Name = "_btnDeleteFiles";
            this._btnDeleteFiles.Size = new System.Drawing.Size(110, 33);
            this._btnDeleteFiles.TabIndex = 10;
            this._btnDeleteFiles.Text = "Удалить";
            this._btnDeleteFiles.UseVisualStyleBackColor = false;
            this._btnDeleteFiles.Click += new System.EventHandler(this._btnDeleteFiles_Click);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.label2.Location = new System.Drawing.Point(4, 242);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Комментарий:";
            // 
            // bt_checkConnect
            // 
            this.bt_checkConnect.BackColor = System.Drawing.Color.White;
            this.bt_checkConnect.Dock = System.Windows.Forms.DockStyle.Right;
            this.bt_checkConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_checkConnect.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.bt_checkConnect.Image = global::StationClient.Core.Properties.Resources.redCross_24;
            this.bt_checkConnect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bt_checkConnect.Location = new System.Drawing.Point(435, 0);
            this.bt_checkConnect.Margin = new System.Windows.Forms.Padding(6);
            this.bt_checkConnect.Name = "bt_checkConnect";
            this.bt_checkConnect.Size = new System.Drawing.Size(127, 34);
            this.bt_checkConnect.TabIndex = 7;
            this.bt_checkConnect.Text = "Отмена";
            this.bt_checkConnect.UseVisualStyleBackColor = false;
            this.bt_checkConnect.Click += new System.EventHandler(this.bt_checkConnect_Click);
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(402, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(33, 34);
            this.panel3.TabIndex = 8;
            // 
            // _btnUpload
            // 
            this._btnUpload.BackColor = System.Drawing.Color.White;
            this._btnUpload.Dock = System.Windows.Forms.DockStyle.Left;
            this._btnUpload.Enabled = false;
            this._btnUpload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnUpload.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnUpload.Image = global::StationClient.Core.Properties.Resources.Ok_24;
            this._btnUpload.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnUpload.Location = new System.Drawing.Point(0, 0);
            this._btnUpload.Margin = new System.Windows.Forms.Padding(6);
            this._btnUpload.Name = "_btnUpload";
            this._btnUpload.Size = new System.Drawing.Size(130, 34);
            this._btnUpload.TabIndex = 6;
            this._btnUpload.Text = "Передать";
            this._btnUpload.UseVisualStyleBackColor = false;
            this._btnUpload.Click += new System.EventHandler(this.button1_Click);
            // 
            // pn_Commands
            // 
            this.pn_Commands.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pn_Commands.Controls.Add(this._btnUpload);
            this.pn_Commands.Controls.Add(this.panel3);
            this.pn_Commands.Controls.Add(this.bt_checkConnect);
            this.pn_Commands.Location = new System.Drawing.Point(7, 359);
            this.pn_Commands.Name = "pn_Commands";
            this.pn_Commands.Size = new System.Drawing.Size(562, 34);
            this.pn_Commands.TabIndex = 8;
            // 
            // _chRepete
            // 
            this._chRepete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._chRepete.AutoSize = true;
            this._chRepete.Location = new System.Drawing.Point(7, 310);
            this._chRepete.Name = "_chRepete";
            this._chRepete.Size = new System.Drawing.Size(260, 19);
            this._chRepete.TabIndex = 12;
            this._chRepete.Text = "Разрешить передачу пакетов повторно";
            this._chRepete.UseVisualStyleBackColor = true;
            this._chRepete.Visible = false;
            this._chRepete.CheckedChanged += new System.EventHandler(this._chRepete_CheckedChanged);
            // 
            // _lblError
            // 
            this._lblError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lblError.AutoSize = true;
            this._lblError.ForeColor = System.Drawing.Color.Red;
            this._lblError.Location = new System.Drawing.Point(4, 327);
            this._lblError.Name = "_lblError";
            this._lblError.Size = new System.Drawing.Size(433, 30);
            this._lblError.TabIndex = 13;
            this._lblError.Text = "Внимание! Обнаружены файлы, передача которых запрещена. \r\nОписание причины см. по ссылке \"Подробнее\" соответствующего файла.";
            this._lblError.Visible = false;
            // 
            // _tbComment
            // 
            this._tbComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbComment.BackColor = System.Drawing.Color.White;
            this._tbComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._tbComment.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._tbComment.Location = new System.Drawing.Point(7, 257);
            this._tbComment.MaxLength = 255;
            this._tbComment.Multiline = true;
            this._tbComment.Name = "_tbComment";
            this._tbComment.Size = new System.Drawing.Size(562, 51);
            this._tbComment.TabIndex = 14;
            this._tbComment.KeyDown += new System.Windows.Forms.KeyEventHandler(this._tbComment_KeyDown);
            this._tbComment.KeyUp += new System.Windows.Forms.KeyEventHandler(this._tbComment_KeyUp);
            // 
            // BlankUploadFileSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._tbComment);
            this.Controls.Add(this._lblError);
            this.Controls.Add(this._chRepete);
            this.Controls.Add(this._btnDeleteFiles);
            this.Controls.Add(this._icFiles);
            this.Controls.Add(this.pn_Commands);
            this.Controls.Add(this._btnAddFiles);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.Name = "BlankUploadFileSelector";
            this.Size = new System.Drawing.Size(575, 400);
            this.pn_Commands.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button _btnAddFiles;
        private UICommon.ItemsContainer _icFiles;
        private System.Windows.Forms.Button _btnDeleteFiles;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button bt_checkConnect;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button _btnUpload;
        private System.Windows.Forms.Panel pn_Commands;
        private System.Windows.Forms.CheckBox _chRepete;
        private System.Windows.Forms.Label _lblError;
        private System.Windows.Forms.TextBox _tbComment;
    }
}
