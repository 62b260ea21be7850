namespace StationClient.Core.MVP.Views.TransferFiles
{
    partial class TransferFilesView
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
            this.components = new System.ComponentModel.Container();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel24 = new System.Windows.Forms.Panel();
            this._btnBack = new System.Windows.Forms.Button();
            this.lb_title = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.cb_Dates = new UICommon.BorderControls.ComboBoxWithBorder();
            this.pn_Commands = new System.Windows.Forms.FlowLayoutPanel();
            this._btnPlay = new System.Windows.Forms.Button();
            this._btnPlayAll = new System.Windows.Forms.Button();
            this._btnPause = new System.Windows.Forms.Button();
            this._btnSave = new System.Windows.Forms.Button();
            this._btnSaveInternetPackage = new System.Windows.Forms.Button();
            this._btnDelete = new System.Windows.Forms.Button();
            this._btnRefresh = new System.Windows.Forms.Button();
            this._pnlState = new System.Windows.Forms.Panel();
            this.pbInfo = new System.Windows.Forms.PictureBox();
            this._lblState = new System.Windows.Forms.Label();
            this._dgvFiles = new System.Windows.Forms.DataGridView();
            this.clmnFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnFileSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnCreateDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnUploadedProcent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnLastSave = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnCommentRCOI = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._headerTransferFileItemBS = new System.Windows.Forms.BindingSource(this.components);
            System.Windows.Forms.DataGridViewCellStyle clmnFileSizeStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle clmnCreateDateStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle clmnUploadedProcentStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle clmnLastSaveStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.pn_Commands.SuspendLayout();
            this._pnlState.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dgvFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._headerTransferFileItemBS)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lb_title);
            this.panel2.Controls.Add(this.panel24);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(943, 48);
            this.panel2.TabIndex = 0;
            // 
            // panel24
            // 
            this.panel24.Controls.Add(this._btnBack);
            this.panel24.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel24.Location = new System.Drawing.Point(0, 0);
            this.panel24.Name = "panel24";
            this.panel24.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.panel24.Size = new System.Drawing.Size(105, 48);
            this.panel24.TabIndex = 0;
            // 
            // _btnBack
            // 
            this._btnBack.Dock = System.Windows.Forms.DockStyle.Left;
            this._btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnBack.Image = global::StationClient.Core.Properties.Resources.back_481;
            this._btnBack.Location = new System.Drawing.Point(0, 6);
            this._btnBack.Name = "_btnBack";
            this._btnBack.Size = new System.Drawing.Size(62, 42);
            this._btnBack.TabIndex = 0;
            this._btnBack.UseVisualStyleBackColor = true;
            this._btnBack.Click += new System.EventHandler(this._btnBack_Click);
            // 
            // lb_title
            // 
            this.lb_title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_title.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.lb_title.Location = new System.Drawing.Point(105, 0);
            this.lb_title.Name = "lb_title";
            this.lb_title.Size = new System.Drawing.Size(838, 48);
            this.lb_title.TabIndex = 1;
            this.lb_title.Text = "Получение файлов из РЦОИ";
            this.lb_title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pn_Commands);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 48);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(943, 87);
            this.panel1.TabIndex = 1;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label1);
            this.panel4.Controls.Add(this.cb_Dates);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.panel4.Size = new System.Drawing.Size(943, 46);
            this.panel4.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Дата экзамена:";
            // 
            // cb_Dates
            // 
            this.cb_Dates.BorderColor = System.Drawing.Color.Black;
            this.cb_Dates.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.cb_Dates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Dates.Enabled = false;
            this.cb_Dates.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb_Dates.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cb_Dates.FormattingEnabled = true;
            this.cb_Dates.Location = new System.Drawing.Point(5, 23);
            this.cb_Dates.Name = "cb_Dates";
            this.cb_Dates.Size = new System.Drawing.Size(175, 23);
            this.cb_Dates.TabIndex = 1;
            // 
            // pn_Commands
            // 
            this.pn_Commands.Controls.Add(this._btnPlay);
            this.pn_Commands.Controls.Add(this._btnPlayAll);
            this.pn_Commands.Controls.Add(this._btnPause);
            this.pn_Commands.Controls.Add(this._btnSave);
            this.pn_Commands.Controls.Add(this._btnSaveInternetPackage);
            this.pn_Commands.Controls.Add(this._btnDelete);
            this.pn_Commands.Controls.Add(this._btnRefresh);
            this.pn_Commands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pn_Commands.Location = new System.Drawing.Point(0, 46);
            this.pn_Commands.Name = "pn_Commands";
            this.pn_Commands.Padding = new System.Windows.Forms.Padding(2, 4, 0, 0);
            this.pn_Commands.Size = new System.Drawing.Size(943, 41);
            this.pn_Commands.TabIndex = 1;
            this.pn_Commands.WrapContents = false;
            // 
            // _btnPlay
            // 
            this._btnPlay.BackColor = System.Drawing.Color.White;
            this._btnPlay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnPlay.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnPlay.Image = global::StationClient.Core.Properties.Resources.play_circle2;
            this._btnPlay.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnPlay.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this._btnPlay.Name = "_btnPlay";
            this._btnPlay.Size = new System.Drawing.Size(100, 33);
            this._btnPlay.TabIndex = 0;
            this._btnPlay.Text = "    Скачать";
            this._btnPlay.UseVisualStyleBackColor = false;
            this._btnPlay.Click += new System.EventHandler(this._btnPlay_Click);
            // 
            // _btnPlayAll
            // 
            this._btnPlayAll.BackColor = System.Drawing.Color.White;
            this._btnPlayAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnPlayAll.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnPlayAll.Image = global::StationClient.Core.Properties.Resources.play_circle2;
            this._btnPlayAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnPlayAll.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this._btnPlayAll.Name = "_btnPlayAll";
            this._btnPlayAll.Size = new System.Drawing.Size(115, 33);
            this._btnPlayAll.TabIndex = 1;
            this._btnPlayAll.Text = "    Скачать все";
            this._btnPlayAll.UseVisualStyleBackColor = false;
            this._btnPlayAll.Click += new System.EventHandler(this._btnPlayAll_Click);
            // 
            // _btnPause
            // 
            this._btnPause.BackColor = System.Drawing.Color.White;
            this._btnPause.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnPause.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnPause.Image = global::StationClient.Core.Properties.Resources.pause2;
            this._btnPause.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnPause.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this._btnPause.Name = "_btnPause";
            this._btnPause.Size = new System.Drawing.Size(125, 33);
            this._btnPause.TabIndex = 2;
            this._btnPause.Text = "    Приостановить";
            this._btnPause.UseVisualStyleBackColor = false;
            this._btnPause.Click += new System.EventHandler(this._btnPause_Click);
            // 
            // _btnSave
            // 
            this._btnSave.BackColor = System.Drawing.Color.White;
            this._btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnSave.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnSave.Image = global::StationClient.Core.Properties.Resources.Ok_24;
            this._btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnSave.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this._btnSave.Name = "_btnSave";
            this._btnSave.Size = new System.Drawing.Size(105, 33);
            this._btnSave.TabIndex = 3;
            this._btnSave.Text = "    Сохранить";
            this._btnSave.UseVisualStyleBackColor = false;
            this._btnSave.Click += new System.EventHandler(this._btnSave_Click);
            // 
            // _btnSaveInternetPackage
            // 
            this._btnSaveInternetPackage.BackColor = System.Drawing.Color.White;
            this._btnSaveInternetPackage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnSaveInternetPackage.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnSaveInternetPackage.Image = global::StationClient.Core.Properties.Resources.UploadBlanks;
            this._btnSaveInternetPackage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnSaveInternetPackage.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this._btnSaveInternetPackage.Name = "_btnSaveInternetPackage";
            this._btnSaveInternetPackage.Size = new System.Drawing.Size(135, 33);
            this._btnSaveInternetPackage.TabIndex = 4;
            this._btnSaveInternetPackage.Text = "    Интернет-пакеты";
            this._btnSaveInternetPackage.UseVisualStyleBackColor = false;
            this._btnSaveInternetPackage.Click += new System.EventHandler(this._btnSaveInternetPackage_Click);
            // 
            // _btnDelete
            // 
            this._btnDelete.BackColor = System.Drawing.Color.White;
            this._btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnDelete.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnDelete.Image = global::StationClient.Core.Properties.Resources.deletefiles16;
            this._btnDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnDelete.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this._btnDelete.Name = "_btnDelete";
            this._btnDelete.Size = new System.Drawing.Size(95, 33);
            this._btnDelete.TabIndex = 5;
            this._btnDelete.Text = "    Удалить";
            this._btnDelete.UseVisualStyleBackColor = false;
            this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
            // 
            // _btnRefresh
            // 
            this._btnRefresh.BackColor = System.Drawing.Color.White;
            this._btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnRefresh.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnRefresh.Image = global::StationClient.Core.Properties.Resources.reload_32;
            this._btnRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnRefresh.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this._btnRefresh.Name = "_btnRefresh";
            this._btnRefresh.Size = new System.Drawing.Size(105, 33);
            this._btnRefresh.TabIndex = 6;
            this._btnRefresh.Text = "    Обновить";
            this._btnRefresh.UseVisualStyleBackColor = false;
            this._btnRefresh.Click += new System.EventHandler(this._btnRefresh_Click);
            // 
            // _pnlState
            // 
            this._pnlState.Controls.Add(this._lblState);
            this._pnlState.Controls.Add(this.pbInfo);
            this._pnlState.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._pnlState.Location = new System.Drawing.Point(0, 399);
            this._pnlState.Name = "_pnlState";
            this._pnlState.Size = new System.Drawing.Size(943, 60);
            this._pnlState.TabIndex = 3;
            // 
            // pbInfo
            // 
            this.pbInfo.Image = global::StationClient.Core.Properties.Resources.info;
            this.pbInfo.Location = new System.Drawing.Point(2, 9);
            this.pbInfo.Margin = new System.Windows.Forms.Padding(0);
            this.pbInfo.Name = "pbInfo";
            this.pbInfo.Size = new System.Drawing.Size(42, 42);
            this.pbInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbInfo.TabIndex = 0;
            this.pbInfo.TabStop = false;
            // 
            // _lblState
            // 
            this._lblState.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblState.ForeColor = System.Drawing.Color.Red;
            this._lblState.Location = new System.Drawing.Point(52, 6);
            this._lblState.Name = "_lblState";
            this._lblState.Size = new System.Drawing.Size(888, 48);
            this._lblState.TabIndex = 1;
            this._lblState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _dgvFiles
            // 
            this._dgvFiles.AllowUserToAddRows = false;
            this._dgvFiles.AllowUserToDeleteRows = false;
            this._dgvFiles.AllowUserToResizeRows = false;
            this._dgvFiles.AutoGenerateColumns = false;
            this._dgvFiles.BackgroundColor = System.Drawing.Color.White;
            this._dgvFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvFiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnFileName,
            this.clmnFileSize,
            this.clmnCreateDate,
            this.clmnStatus,
            this.clmnUploadedProcent,
            this.clmnLastSave,
            this.clmnCommentRCOI});
            this._dgvFiles.DataSource = this._headerTransferFileItemBS;
            this._dgvFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvFiles.Location = new System.Drawing.Point(0, 135);
            this._dgvFiles.Name = "_dgvFiles";
            this._dgvFiles.ReadOnly = true;
            this._dgvFiles.RowHeadersVisible = false;
            this._dgvFiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dgvFiles.Size = new System.Drawing.Size(943, 264);
            this._dgvFiles.TabIndex = 2;
            this._dgvFiles.SelectionChanged += new System.EventHandler(this._dgvFiles_SelectionChanged);
            // 
            // clmnFileName
            // 
            this.clmnFileName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.clmnFileName.DataPropertyName = "FileName";
            this.clmnFileName.HeaderText = "Имя файла";
            this.clmnFileName.Name = "clmnFileName";
            this.clmnFileName.ReadOnly = true;
            // 
            // clmnFileSize
            // 
            this.clmnFileSize.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clmnFileSize.DataPropertyName = "FileSize";
            clmnFileSizeStyle.Format = "N2";
            clmnFileSizeStyle.NullValue = null;
            this.clmnFileSize.DefaultCellStyle = clmnFileSizeStyle;
            this.clmnFileSize.HeaderText = "Размер, МБ";
            this.clmnFileSize.Name = "clmnFileSize";
            this.clmnFileSize.ReadOnly = true;
            this.clmnFileSize.Width = 90;
            // 
            // clmnCreateDate
            // 
            this.clmnCreateDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clmnCreateDate.DataPropertyName = "CreateDate";
            clmnCreateDateStyle.Format = "dd.MM.yyyy HH:mm";
            clmnCreateDateStyle.NullValue = null;
            this.clmnCreateDate.DefaultCellStyle = clmnCreateDateStyle;
            this.clmnCreateDate.HeaderText = "Дата создания";
            this.clmnCreateDate.Name = "clmnCreateDate";
            this.clmnCreateDate.ReadOnly = true;
            this.clmnCreateDate.Width = 115;
            // 
            // clmnStatus
            // 
            this.clmnStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clmnStatus.DataPropertyName = "Status";
            this.clmnStatus.HeaderText = "Статус";
            this.clmnStatus.Name = "clmnStatus";
            this.clmnStatus.ReadOnly = true;
            this.clmnStatus.Width = 150;
            // 
            // clmnUploadedProcent
            // 
            this.clmnUploadedProcent.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clmnUploadedProcent.DataPropertyName = "UploadedProcent";
            clmnUploadedProcentStyle.Format = "N2";
            clmnUploadedProcentStyle.NullValue = null;
            this.clmnUploadedProcent.DefaultCellStyle = clmnUploadedProcentStyle;
            this.clmnUploadedProcent.HeaderText = "Получено, %";
            this.clmnUploadedProcent.Name = "clmnUploadedProcent";
            this.clmnUploadedProcent.ReadOnly = true;
            this.clmnUploadedProcent.Width = 90;
            // 
            // clmnLastSave
            // 
            this.clmnLastSave.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clmnLastSave.DataPropertyName = "LastSave";
            clmnLastSaveStyle.Format = "dd.MM.yyyy HH:mm";
            clmnLastSaveStyle.NullValue = null;
            this.clmnLastSave.DefaultCellStyle = clmnLastSaveStyle;
            this.clmnLastSave.HeaderText = "Дата сохранения";
            this.clmnLastSave.Name = "clmnLastSave";
            this.clmnLastSave.ReadOnly = true;
            this.clmnLastSave.Width = 115;
            // 
            // clmnCommentRCOI
            // 
            this.clmnCommentRCOI.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.clmnCommentRCOI.DataPropertyName = "CommentRCOI";
            this.clmnCommentRCOI.HeaderText = "Комментарий РЦОИ";
            this.clmnCommentRCOI.Name = "clmnCommentRCOI";
            this.clmnCommentRCOI.ReadOnly = true;
            // 
            // _headerTransferFileItemBS
            // 
            this._headerTransferFileItemBS.DataSource = typeof(StationClient.Core.MVP.Views.TransferFiles.HeaderTransferFileItem);
            // 
            // TransferFilesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._dgvFiles);
            this.Controls.Add(this._pnlState);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "TransferFilesView";
            this.Size = new System.Drawing.Size(943, 459);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.pn_Commands.ResumeLayout(false);
            this._pnlState.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dgvFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._headerTransferFileItemBS)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel24;
        private System.Windows.Forms.Button _btnBack;
        private System.Windows.Forms.Label lb_title;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label1;
        private UICommon.BorderControls.ComboBoxWithBorder cb_Dates;
        private System.Windows.Forms.FlowLayoutPanel pn_Commands;
        private System.Windows.Forms.Button _btnPlay;
        private System.Windows.Forms.Button _btnPlayAll;
        private System.Windows.Forms.Button _btnPause;
        private System.Windows.Forms.Button _btnSave;
        private System.Windows.Forms.Button _btnSaveInternetPackage;
        private System.Windows.Forms.Button _btnDelete;
        private System.Windows.Forms.Button _btnRefresh;
        private System.Windows.Forms.Panel _pnlState;
        private System.Windows.Forms.PictureBox pbInfo;
        private System.Windows.Forms.Label _lblState;
        private System.Windows.Forms.DataGridView _dgvFiles;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnFileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnFileSize;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnCreateDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnUploadedProcent;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnLastSave;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnCommentRCOI;
        private System.Windows.Forms.BindingSource _headerTransferFileItemBS;
    }
}
