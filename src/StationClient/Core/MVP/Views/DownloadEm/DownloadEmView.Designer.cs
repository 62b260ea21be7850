namespace StationClient.Core.MVP.Views.DownloadEm
{
    partial class DownloadEmView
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
            this._btnCreate = new System.Windows.Forms.Button();
            this._btnDownload = new System.Windows.Forms.Button();
            this._btnSave = new System.Windows.Forms.Button();
            this._btnRefresh = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.cb_Dates = new UICommon.BorderControls.ComboBoxWithBorder();
            this.label1 = new System.Windows.Forms.Label();
            this._dgvInvoices = new System.Windows.Forms.DataGridView();
            this.numberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.packageTypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.subjectColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.package5CountColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.package15CountColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.packageNumbersColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.uploadedProcentColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._emFileItemBS = new System.Windows.Forms.BindingSource(this.components);
            this._pnlState = new System.Windows.Forms.Panel();
            this._lblState = new System.Windows.Forms.Label();
            this.pbInfo = new System.Windows.Forms.PictureBox();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pn_Buttons.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvInvoices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._emFileItemBS)).BeginInit();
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
            this.lb_title.Size = new System.Drawing.Size(601, 42);
            this.lb_title.TabIndex = 1;
            this.lb_title.Text = "Получение экзаменационных материалов";
            this.lb_title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _lblConnection
            // 
            this._lblConnection.Dock = System.Windows.Forms.DockStyle.Right;
            this._lblConnection.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblConnection.Location = new System.Drawing.Point(663, 6);
            this._lblConnection.Name = "_lblConnection";
            this._lblConnection.Size = new System.Drawing.Size(280, 42);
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
            this.panel1.Size = new System.Drawing.Size(943, 50);
            this.panel1.TabIndex = 1;
            // 
            // pn_Buttons
            // 
            this.pn_Buttons.Controls.Add(this._btnRefresh);
            this.pn_Buttons.Controls.Add(this._btnSave);
            this.pn_Buttons.Controls.Add(this._btnDownload);
            this.pn_Buttons.Controls.Add(this._btnCreate);
            this.pn_Buttons.Dock = System.Windows.Forms.DockStyle.Right;
            this.pn_Buttons.Location = new System.Drawing.Point(343, 0);
            this.pn_Buttons.Name = "pn_Buttons";
            this.pn_Buttons.Padding = new System.Windows.Forms.Padding(0, 13, 6, 4);
            this.pn_Buttons.Size = new System.Drawing.Size(600, 50);
            this.pn_Buttons.TabIndex = 1;
            // 
            // _btnCreate
            // 
            this._btnCreate.BackColor = System.Drawing.Color.White;
            this._btnCreate.Dock = System.Windows.Forms.DockStyle.Left;
            this._btnCreate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnCreate.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnCreate.Location = new System.Drawing.Point(0, 13);
            this._btnCreate.Name = "_btnCreate";
            this._btnCreate.Size = new System.Drawing.Size(130, 33);
            this._btnCreate.TabIndex = 0;
            this._btnCreate.Text = "Создать заявку";
            this._btnCreate.UseVisualStyleBackColor = false;
            this._btnCreate.Click += new System.EventHandler(this._btnCreate_Click);
            // 
            // _btnDownload
            // 
            this._btnDownload.BackColor = System.Drawing.Color.White;
            this._btnDownload.Dock = System.Windows.Forms.DockStyle.Left;
            this._btnDownload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnDownload.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnDownload.Location = new System.Drawing.Point(130, 13);
            this._btnDownload.Name = "_btnDownload";
            this._btnDownload.Size = new System.Drawing.Size(110, 33);
            this._btnDownload.TabIndex = 1;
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
            this._btnSave.Location = new System.Drawing.Point(240, 13);
            this._btnSave.Name = "_btnSave";
            this._btnSave.Size = new System.Drawing.Size(230, 33);
            this._btnSave.TabIndex = 2;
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
            this._btnRefresh.Location = new System.Drawing.Point(470, 13);
            this._btnRefresh.Name = "_btnRefresh";
            this._btnRefresh.Size = new System.Drawing.Size(110, 33);
            this._btnRefresh.TabIndex = 3;
            this._btnRefresh.Text = "Обновить";
            this._btnRefresh.UseVisualStyleBackColor = false;
            this._btnRefresh.Click += new System.EventHandler(this._btnRefresh_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label1);
            this.panel4.Controls.Add(this.cb_Dates);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.panel4.Size = new System.Drawing.Size(180, 50);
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
            this.cb_Dates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Dates.Enabled = false;
            this.cb_Dates.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb_Dates.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cb_Dates.FormattingEnabled = true;
            this.cb_Dates.Location = new System.Drawing.Point(5, 23);
            this.cb_Dates.Name = "cb_Dates";
            this.cb_Dates.Size = new System.Drawing.Size(170, 23);
            this.cb_Dates.TabIndex = 1;
            this.cb_Dates.SelectedIndexChanged += new System.EventHandler(this.cb_Dates_SelectedIndexChanged);
            // 
            // _dgvInvoices
            // 
            this._dgvInvoices.AllowUserToAddRows = false;
            this._dgvInvoices.AllowUserToDeleteRows = false;
            this._dgvInvoices.AllowUserToResizeRows = false;
            this._dgvInvoices.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._dgvInvoices.BackgroundColor = System.Drawing.Color.White;
            this._dgvInvoices.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvInvoices.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.numberColumn,
            this.packageTypeColumn,
            this.subjectColumn,
            this.package5CountColumn,
            this.package15CountColumn,
            this.packageNumbersColumn,
            this.statusColumn,
            this.uploadedProcentColumn});
            this._dgvInvoices.DataSource = this._emFileItemBS;
            this._dgvInvoices.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvInvoices.Location = new System.Drawing.Point(0, 98);
            this._dgvInvoices.MultiSelect = false;
            this._dgvInvoices.Name = "_dgvInvoices";
            this._dgvInvoices.ReadOnly = true;
            this._dgvInvoices.RowHeadersVisible = false;
            this._dgvInvoices.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dgvInvoices.Size = new System.Drawing.Size(943, 301);
            this._dgvInvoices.TabIndex = 2;
            // 
            // numberColumn
            // 
            this.numberColumn.DataPropertyName = "Number";
            this.numberColumn.HeaderText = "Номер";
            this.numberColumn.Name = "numberColumn";
            this.numberColumn.ReadOnly = true;
            this.numberColumn.Width = 70;
            // 
            // packageTypeColumn
            // 
            this.packageTypeColumn.DataPropertyName = "PackageType";
            this.packageTypeColumn.HeaderText = "Вид заявки";
            this.packageTypeColumn.Name = "packageTypeColumn";
            this.packageTypeColumn.ReadOnly = true;
            this.packageTypeColumn.Width = 160;
            // 
            // subjectColumn
            // 
            this.subjectColumn.DataPropertyName = "Subject";
            this.subjectColumn.HeaderText = "Предмет";
            this.subjectColumn.Name = "subjectColumn";
            this.subjectColumn.ReadOnly = true;
            this.subjectColumn.Width = 170;
            // 
            // package5CountColumn
            // 
            this.package5CountColumn.DataPropertyName = "Package5Count";
            this.package5CountColumn.HeaderText = "По 5 ИК";
            this.package5CountColumn.Name = "package5CountColumn";
            this.package5CountColumn.ReadOnly = true;
            this.package5CountColumn.Width = 60;
            // 
            // package15CountColumn
            // 
            this.package15CountColumn.DataPropertyName = "Package15Count";
            this.package15CountColumn.HeaderText = "По 15 ИК";
            this.package15CountColumn.Name = "package15CountColumn";
            this.package15CountColumn.ReadOnly = true;
            this.package15CountColumn.Width = 60;
            // 
            // packageNumbersColumn
            // 
            this.packageNumbersColumn.DataPropertyName = "PackageNumbers";
            this.packageNumbersColumn.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.packageNumbersColumn.HeaderText = "Номера пакетов";
            this.packageNumbersColumn.Name = "packageNumbersColumn";
            this.packageNumbersColumn.ReadOnly = true;
            this.packageNumbersColumn.Width = 170;
            // 
            // statusColumn
            // 
            this.statusColumn.DataPropertyName = "Status";
            this.statusColumn.HeaderText = "Статус";
            this.statusColumn.Name = "statusColumn";
            this.statusColumn.ReadOnly = true;
            this.statusColumn.Width = 130;
            // 
            // uploadedProcentColumn
            // 
            this.uploadedProcentColumn.DataPropertyName = "UploadedProcent";
            this.uploadedProcentColumn.DefaultCellStyle.Format = "N0";
            this.uploadedProcentColumn.HeaderText = "Загружено, %";
            this.uploadedProcentColumn.Name = "uploadedProcentColumn";
            this.uploadedProcentColumn.ReadOnly = true;
            this.uploadedProcentColumn.Width = 90;
            // 
            // _emFileItemBS
            // 
            this._emFileItemBS.DataSource = typeof(StationClient.Core.MVP.Views.DownloadEm.EmFileItem);
            this._emFileItemBS.CurrentChanged += new System.EventHandler(this._emFileItemBS_CurrentChanged);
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
            // DownloadEmView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._dgvInvoices);
            this.Controls.Add(this._pnlState);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "DownloadEmView";
            this.Size = new System.Drawing.Size(943, 459);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.pn_Buttons.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvInvoices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._emFileItemBS)).EndInit();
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
        private System.Windows.Forms.Button _btnCreate;
        private System.Windows.Forms.Button _btnDownload;
        private System.Windows.Forms.Button _btnSave;
        private System.Windows.Forms.Button _btnRefresh;
        private System.Windows.Forms.Panel panel4;
        private UICommon.BorderControls.ComboBoxWithBorder cb_Dates;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView _dgvInvoices;
        private System.Windows.Forms.DataGridViewTextBoxColumn numberColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn packageTypeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn subjectColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn package5CountColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn package15CountColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn packageNumbersColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn statusColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn uploadedProcentColumn;
        private System.Windows.Forms.BindingSource _emFileItemBS;
        private System.Windows.Forms.Panel _pnlState;
        private System.Windows.Forms.Label _lblState;
        private System.Windows.Forms.PictureBox pbInfo;
    }
}
