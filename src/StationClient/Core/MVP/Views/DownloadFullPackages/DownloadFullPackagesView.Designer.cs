namespace StationClient.Core.MVP.Views.DownloadFullPackages
{
    partial class DownloadFullPackagesView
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
            this.lb_title = new System.Windows.Forms.Label();
            this._lblConnection = new System.Windows.Forms.Label();
            this._btnBack = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pn_Buttons = new System.Windows.Forms.Panel();
            this._btnDownload = new System.Windows.Forms.Button();
            this._btnSave = new System.Windows.Forms.Button();
            this._btnRefresh = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.clb_Dates = new System.Windows.Forms.CheckedListBox();
            this.label1 = new System.Windows.Forms.Label();
            this._dgvPackages = new System.Windows.Forms.DataGridView();
            this.examDateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.subjectColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.typeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fileSizeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.uploadedProcentColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._fullPackageItemBS = new System.Windows.Forms.BindingSource(this.components);
            this._pnlState = new System.Windows.Forms.Panel();
            this._lblState = new System.Windows.Forms.Label();
            this.pbInfo = new System.Windows.Forms.PictureBox();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pn_Buttons.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvPackages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._fullPackageItemBS)).BeginInit();
            this._pnlState.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lb_title);
            this.panel2.Controls.Add(this._lblConnection);
            this.panel2.Controls.Add(this._btnBack);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.panel2.Size = new System.Drawing.Size(943, 48);
            this.panel2.TabIndex = 0;
            // 
            // lb_title
            // 
            this.lb_title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_title.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.lb_title.Location = new System.Drawing.Point(62, 6);
            this.lb_title.Name = "lb_title";
            this.lb_title.Size = new System.Drawing.Size(641, 42);
            this.lb_title.TabIndex = 1;
            this.lb_title.Text = "Получение интернет-пакетов с ЭМ";
            this.lb_title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _lblConnection
            // 
            this._lblConnection.Dock = System.Windows.Forms.DockStyle.Right;
            this._lblConnection.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblConnection.Location = new System.Drawing.Point(703, 6);
            this._lblConnection.Name = "_lblConnection";
            this._lblConnection.Size = new System.Drawing.Size(240, 42);
            this._lblConnection.TabIndex = 2;
            this._lblConnection.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            // panel1
            // 
            this.panel1.Controls.Add(this.pn_Buttons);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 48);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(943, 96);
            this.panel1.TabIndex = 1;
            // 
            // pn_Buttons
            // 
            this.pn_Buttons.Controls.Add(this._btnRefresh);
            this.pn_Buttons.Controls.Add(this._btnSave);
            this.pn_Buttons.Controls.Add(this._btnDownload);
            this.pn_Buttons.Dock = System.Windows.Forms.DockStyle.Right;
            this.pn_Buttons.Location = new System.Drawing.Point(463, 0);
            this.pn_Buttons.Name = "pn_Buttons";
            this.pn_Buttons.Padding = new System.Windows.Forms.Padding(0, 59, 6, 4);
            this.pn_Buttons.Size = new System.Drawing.Size(480, 96);
            this.pn_Buttons.TabIndex = 1;
            // 
            // _btnDownload
            // 
            this._btnDownload.BackColor = System.Drawing.Color.White;
            this._btnDownload.Dock = System.Windows.Forms.DockStyle.Left;
            this._btnDownload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnDownload.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnDownload.Location = new System.Drawing.Point(0, 59);
            this._btnDownload.Name = "_btnDownload";
            this._btnDownload.Size = new System.Drawing.Size(120, 33);
            this._btnDownload.TabIndex = 0;
            this._btnDownload.Text = "Загрузить";
            this._btnDownload.UseVisualStyleBackColor = false;
            this._btnDownload.Click += new System.EventHandler(this._btnDownload_Click);
            // 
            // _btnSave
            // 
            this._btnSave.BackColor = System.Drawing.Color.White;
            this._btnSave.Dock = System.Windows.Forms.DockStyle.Left;
            this._btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnSave.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnSave.Location = new System.Drawing.Point(120, 59);
            this._btnSave.Name = "_btnSave";
            this._btnSave.Size = new System.Drawing.Size(230, 33);
            this._btnSave.TabIndex = 1;
            this._btnSave.Text = "Сохранить на флеш-накопитель";
            this._btnSave.UseVisualStyleBackColor = false;
            this._btnSave.Click += new System.EventHandler(this._btnSave_Click);
            // 
            // _btnRefresh
            // 
            this._btnRefresh.BackColor = System.Drawing.Color.White;
            this._btnRefresh.Dock = System.Windows.Forms.DockStyle.Left;
            this._btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnRefresh.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnRefresh.Location = new System.Drawing.Point(350, 59);
            this._btnRefresh.Name = "_btnRefresh";
            this._btnRefresh.Size = new System.Drawing.Size(110, 33);
            this._btnRefresh.TabIndex = 2;
            this._btnRefresh.Text = "Обновить";
            this._btnRefresh.UseVisualStyleBackColor = false;
            this._btnRefresh.Click += new System.EventHandler(this._btnRefresh_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.clb_Dates);
            this.panel4.Controls.Add(this.label1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new System.Windows.Forms.Padding(5, 4, 0, 4);
            this.panel4.Size = new System.Drawing.Size(180, 96);
            this.panel4.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(5, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(175, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Даты экзаменов:";
            // 
            // clb_Dates
            // 
            this.clb_Dates.CheckOnClick = true;
            this.clb_Dates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clb_Dates.Enabled = false;
            this.clb_Dates.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.clb_Dates.IntegralHeight = false;
            this.clb_Dates.Location = new System.Drawing.Point(5, 21);
            this.clb_Dates.Name = "clb_Dates";
            this.clb_Dates.Size = new System.Drawing.Size(175, 71);
            this.clb_Dates.TabIndex = 1;
            this.clb_Dates.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clb_Dates_ItemCheck);
            // 
            // _dgvPackages
            // 
            this._dgvPackages.AllowUserToAddRows = false;
            this._dgvPackages.AllowUserToDeleteRows = false;
            this._dgvPackages.AllowUserToResizeRows = false;
            this._dgvPackages.BackgroundColor = System.Drawing.Color.White;
            this._dgvPackages.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvPackages.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.examDateColumn,
            this.subjectColumn,
            this.typeColumn,
            this.fileSizeColumn,
            this.statusColumn,
            this.uploadedProcentColumn});
            this._dgvPackages.DataSource = this._fullPackageItemBS;
            this._dgvPackages.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvPackages.Location = new System.Drawing.Point(0, 144);
            this._dgvPackages.MultiSelect = false;
            this._dgvPackages.Name = "_dgvPackages";
            this._dgvPackages.ReadOnly = true;
            this._dgvPackages.RowHeadersVisible = false;
            this._dgvPackages.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dgvPackages.Size = new System.Drawing.Size(943, 255);
            this._dgvPackages.TabIndex = 2;
            this._dgvPackages.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this._dgvPackages_CellFormatting);
            this._dgvPackages.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this._dgvPackages_CellPainting);
            // 
            // examDateColumn
            // 
            this.examDateColumn.DataPropertyName = "ExamDate";
            this.examDateColumn.DefaultCellStyle.Format = "dd.MM.yyyy";
            this.examDateColumn.HeaderText = "Дата экзамена";
            this.examDateColumn.Name = "examDateColumn";
            this.examDateColumn.ReadOnly = true;
            this.examDateColumn.Width = 100;
            // 
            // subjectColumn
            // 
            this.subjectColumn.DataPropertyName = "Subject";
            this.subjectColumn.HeaderText = "Предмет";
            this.subjectColumn.Name = "subjectColumn";
            this.subjectColumn.ReadOnly = true;
            this.subjectColumn.Width = 230;
            // 
            // typeColumn
            // 
            this.typeColumn.DataPropertyName = "FullPackageType";
            this.typeColumn.HeaderText = "Вид пакета";
            this.typeColumn.Name = "typeColumn";
            this.typeColumn.ReadOnly = true;
            this.typeColumn.Width = 140;
            // 
            // fileSizeColumn
            // 
            this.fileSizeColumn.DataPropertyName = "FileSize";
            this.fileSizeColumn.DefaultCellStyle.Format = "N2";
            this.fileSizeColumn.HeaderText = "Размер, МБ";
            this.fileSizeColumn.Name = "fileSizeColumn";
            this.fileSizeColumn.ReadOnly = true;
            this.fileSizeColumn.Width = 90;
            // 
            // statusColumn
            // 
            this.statusColumn.DataPropertyName = "Status";
            this.statusColumn.HeaderText = "Статус";
            this.statusColumn.Name = "statusColumn";
            this.statusColumn.ReadOnly = true;
            this.statusColumn.Width = 170;
            // 
            // uploadedProcentColumn
            // 
            this.uploadedProcentColumn.DataPropertyName = "UploadedProcent";
            this.uploadedProcentColumn.HeaderText = "Загружено";
            this.uploadedProcentColumn.Name = "uploadedProcentColumn";
            this.uploadedProcentColumn.ReadOnly = true;
            this.uploadedProcentColumn.Width = 180;
            // 
            // _fullPackageItemBS
            // 
            this._fullPackageItemBS.DataSource = typeof(StationClient.Core.MVP.Views.DownloadFullPackages.FullPackageItem);
            this._fullPackageItemBS.CurrentChanged += new System.EventHandler(this._fullPackageItemBS_CurrentChanged);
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
            // _lblState
            // 
            this._lblState.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblState.Location = new System.Drawing.Point(52, 0);
            this._lblState.Name = "_lblState";
            this._lblState.Size = new System.Drawing.Size(891, 60);
            this._lblState.TabIndex = 1;
            this._lblState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbInfo
            // 
            this.pbInfo.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbInfo.Image = global::StationClient.Core.Properties.Resources.info;
            this.pbInfo.Location = new System.Drawing.Point(0, 0);
            this.pbInfo.Name = "pbInfo";
            this.pbInfo.Padding = new System.Windows.Forms.Padding(5);
            this.pbInfo.Size = new System.Drawing.Size(52, 60);
            this.pbInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbInfo.TabIndex = 0;
            this.pbInfo.TabStop = false;
            // 
            // DownloadFullPackagesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._dgvPackages);
            this.Controls.Add(this._pnlState);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "DownloadFullPackagesView";
            this.Size = new System.Drawing.Size(943, 459);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.pn_Buttons.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dgvPackages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._fullPackageItemBS)).EndInit();
            this._pnlState.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbInfo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lb_title;
        private System.Windows.Forms.Label _lblConnection;
        private System.Windows.Forms.Button _btnBack;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pn_Buttons;
        private System.Windows.Forms.Button _btnDownload;
        private System.Windows.Forms.Button _btnSave;
        private System.Windows.Forms.Button _btnRefresh;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.CheckedListBox clb_Dates;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView _dgvPackages;
        private System.Windows.Forms.DataGridViewTextBoxColumn examDateColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn subjectColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn typeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fileSizeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn statusColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn uploadedProcentColumn;
        private System.Windows.Forms.BindingSource _fullPackageItemBS;
        private System.Windows.Forms.Panel _pnlState;
        private System.Windows.Forms.Label _lblState;
        private System.Windows.Forms.PictureBox pbInfo;
    }
}
