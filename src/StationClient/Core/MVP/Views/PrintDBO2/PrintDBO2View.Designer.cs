namespace StationClient.Core.MVP.Views.PrintDBO2
{
    partial class PrintDBO2View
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
            this._pnlTop = new System.Windows.Forms.Panel();
            this._btnBack = new System.Windows.Forms.Button();
            this._lblTitle = new System.Windows.Forms.Label();
            this._pnlPrinter = new System.Windows.Forms.Panel();
            this._lblPrinter = new System.Windows.Forms.Label();
            this._cbPrinters = new System.Windows.Forms.ComboBox();
            this._lblCount = new System.Windows.Forms.Label();
            this._nudCount = new System.Windows.Forms.NumericUpDown();
            this._pnlKinds = new System.Windows.Forms.Panel();
            this._lblStandard = new System.Windows.Forms.Label();
            this._btnReceiveStandard = new System.Windows.Forms.Button();
            this._btnTestStandard = new System.Windows.Forms.Button();
            this._lblChina = new System.Windows.Forms.Label();
            this._btnReceiveChina = new System.Windows.Forms.Button();
            this._btnTestChina = new System.Windows.Forms.Button();
            this._lblPhys = new System.Windows.Forms.Label();
            this._btnReceivePhys = new System.Windows.Forms.Button();
            this._btnTestPhys = new System.Windows.Forms.Button();
            this._pnlState = new System.Windows.Forms.Panel();
            this._pbState = new System.Windows.Forms.PictureBox();
            this._lblState = new System.Windows.Forms.Label();
            this._lblInformation = new System.Windows.Forms.Label();
            this._lblWarning = new System.Windows.Forms.Label();
            this._lblStatistics = new System.Windows.Forms.Label();
            this._dgvStatistics = new System.Windows.Forms.DataGridView();
            this._colDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colNumbers = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colStatus = new System.Windows.Forms.DataGridViewLinkColumn();
            this._pnlTop.SuspendLayout();
            this._pnlPrinter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudCount)).BeginInit();
            this._pnlKinds.SuspendLayout();
            this._pnlState.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dgvStatistics)).BeginInit();
            this.SuspendLayout();
            // 
            // _pnlTop
            // 
            this._pnlTop.Controls.Add(this._btnBack);
            this._pnlTop.Controls.Add(this._lblTitle);
            this._pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._pnlTop.Location = new System.Drawing.Point(0, 0);
            this._pnlTop.Name = "_pnlTop";
            this._pnlTop.Size = new System.Drawing.Size(943, 48);
            this._pnlTop.TabIndex = 0;
            // 
            // _btnBack
            // 
            this._btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnBack.Image = global::StationClient.Core.Properties.Resources.back_481;
            this._btnBack.Location = new System.Drawing.Point(0, 6);
            this._btnBack.Name = "_btnBack";
            this._btnBack.Size = new System.Drawing.Size(62, 42);
            this._btnBack.TabIndex = 0;
            this._btnBack.UseVisualStyleBackColor = true;
            this._btnBack.Click += new System.EventHandler(this._btnBack_Click);
            // 
            // _lblTitle
            // 
            this._lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblTitle.Font = new System.Drawing.Font("Segoe UI", 11F);
            this._lblTitle.Location = new System.Drawing.Point(0, 0);
            this._lblTitle.Name = "_lblTitle";
            this._lblTitle.Size = new System.Drawing.Size(943, 48);
            this._lblTitle.TabIndex = 1;
            this._lblTitle.Text = "Печать дополнительных бланков ответов № 2 (ДБО№2)";
            this._lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _pnlPrinter
            // 
            this._pnlPrinter.Controls.Add(this._nudCount);
            this._pnlPrinter.Controls.Add(this._lblCount);
            this._pnlPrinter.Controls.Add(this._cbPrinters);
            this._pnlPrinter.Controls.Add(this._lblPrinter);
            this._pnlPrinter.Dock = System.Windows.Forms.DockStyle.Top;
            this._pnlPrinter.Location = new System.Drawing.Point(0, 48);
            this._pnlPrinter.Name = "_pnlPrinter";
            this._pnlPrinter.Size = new System.Drawing.Size(943, 40);
            this._pnlPrinter.TabIndex = 1;
            // 
            // _lblPrinter
            // 
            this._lblPrinter.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lblPrinter.Location = new System.Drawing.Point(10, 11);
            this._lblPrinter.Name = "_lblPrinter";
            this._lblPrinter.Size = new System.Drawing.Size(70, 20);
            this._lblPrinter.TabIndex = 0;
            this._lblPrinter.Text = "Принтер:";
            // 
            // _cbPrinters
            // 
            this._cbPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbPrinters.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._cbPrinters.Location = new System.Drawing.Point(85, 8);
            this._cbPrinters.Name = "_cbPrinters";
            this._cbPrinters.Size = new System.Drawing.Size(355, 23);
            this._cbPrinters.TabIndex = 1;
            this._cbPrinters.SelectedIndexChanged += new System.EventHandler(this._cbPrinters_SelectedIndexChanged);
            // 
            // _lblCount
            // 
            this._lblCount.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lblCount.Location = new System.Drawing.Point(470, 11);
            this._lblCount.Name = "_lblCount";
            this._lblCount.Size = new System.Drawing.Size(130, 20);
            this._lblCount.TabIndex = 2;
            this._lblCount.Text = "Количество ДБО№2:";
            // 
            // _nudCount
            // 
            this._nudCount.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._nudCount.Location = new System.Drawing.Point(605, 8);
            this._nudCount.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this._nudCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this._nudCount.Name = "_nudCount";
            this._nudCount.Size = new System.Drawing.Size(60, 23);
            this._nudCount.TabIndex = 3;
            this._nudCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // _pnlKinds
            // 
            this._pnlKinds.Controls.Add(this._btnTestPhys);
            this._pnlKinds.Controls.Add(this._btnReceivePhys);
            this._pnlKinds.Controls.Add(this._lblPhys);
            this._pnlKinds.Controls.Add(this._btnTestChina);
            this._pnlKinds.Controls.Add(this._btnReceiveChina);
            this._pnlKinds.Controls.Add(this._lblChina);
            this._pnlKinds.Controls.Add(this._btnTestStandard);
            this._pnlKinds.Controls.Add(this._btnReceiveStandard);
            this._pnlKinds.Controls.Add(this._lblStandard);
            this._pnlKinds.Dock = System.Windows.Forms.DockStyle.Top;
            this._pnlKinds.Location = new System.Drawing.Point(0, 88);
            this._pnlKinds.Name = "_pnlKinds";
            this._pnlKinds.Size = new System.Drawing.Size(943, 110);
            this._pnlKinds.TabIndex = 2;
            // 
            // _lblStandard
            // 
            this._lblStandard.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lblStandard.Location = new System.Drawing.Point(10, 11);
            this._lblStandard.Name = "_lblStandard";
            this._lblStandard.Size = new System.Drawing.Size(170, 20);
            this._lblStandard.TabIndex = 0;
            this._lblStandard.Text = "Стандартный ДБО№2";
            // 
            // _btnReceiveStandard
            // 
            this._btnReceiveStandard.BackColor = System.Drawing.Color.White;
            this._btnReceiveStandard.Enabled = false;
            this._btnReceiveStandard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnReceiveStandard.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnReceiveStandard.Location = new System.Drawing.Point(185, 5);
            this._btnReceiveStandard.Name = "_btnReceiveStandard";
            this._btnReceiveStandard.Size = new System.Drawing.Size(255, 30);
            this._btnReceiveStandard.TabIndex = 1;
            this._btnReceiveStandard.Text = "Получить номера и напечатать";
            this._btnReceiveStandard.UseVisualStyleBackColor = false;
            this._btnReceiveStandard.Click += new System.EventHandler(this._btnReceiveStandard_Click);
            // 
            // _btnTestStandard
            // 
            this._btnTestStandard.BackColor = System.Drawing.Color.White;
            this._btnTestStandard.Enabled = false;
            this._btnTestStandard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnTestStandard.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnTestStandard.Location = new System.Drawing.Point(450, 5);
            this._btnTestStandard.Name = "_btnTestStandard";
            this._btnTestStandard.Size = new System.Drawing.Size(180, 30);
            this._btnTestStandard.TabIndex = 2;
            this._btnTestStandard.Text = "Тестовая печать";
            this._btnTestStandard.UseVisualStyleBackColor = false;
            this._btnTestStandard.Click += new System.EventHandler(this._btnTestStandard_Click);
            // 
            // _lblChina
            // 
            this._lblChina.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lblChina.Location = new System.Drawing.Point(10, 46);
            this._lblChina.Name = "_lblChina";
            this._lblChina.Size = new System.Drawing.Size(170, 20);
            this._lblChina.TabIndex = 3;
            this._lblChina.Text = "ДБО№2 (китайский язык)";
            // 
            // _btnReceiveChina
            // 
            this._btnReceiveChina.BackColor = System.Drawing.Color.White;
            this._btnReceiveChina.Enabled = false;
            this._btnReceiveChina.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnReceiveChina.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnReceiveChina.Location = new System.Drawing.Point(185, 40);
            this._btnReceiveChina.Name = "_btnReceiveChina";
            this._btnReceiveChina.Size = new System.Drawing.Size(255, 30);
            this._btnReceiveChina.TabIndex = 4;
            this._btnReceiveChina.Text = "Получить номера и напечатать";
            this._btnReceiveChina.UseVisualStyleBackColor = false;
            this._btnReceiveChina.Click += new System.EventHandler(this._btnReceiveChina_Click);
            // 
            // _btnTestChina
            // 
            this._btnTestChina.BackColor = System.Drawing.Color.White;
            this._btnTestChina.Enabled = false;
            this._btnTestChina.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnTestChina.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnTestChina.Location = new System.Drawing.Point(450, 40);
            this._btnTestChina.Name = "_btnTestChina";
            this._btnTestChina.Size = new System.Drawing.Size(180, 30);
            this._btnTestChina.TabIndex = 5;
            this._btnTestChina.Text = "Тестовая печать";
            this._btnTestChina.UseVisualStyleBackColor = false;
            this._btnTestChina.Click += new System.EventHandler(this._btnTestChina_Click);
            // 
            // _lblPhys
            // 
            this._lblPhys.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lblPhys.Location = new System.Drawing.Point(10, 81);
            this._lblPhys.Name = "_lblPhys";
            this._lblPhys.Size = new System.Drawing.Size(170, 20);
            this._lblPhys.TabIndex = 6;
            this._lblPhys.Text = "ДБО№2 (физика)";
            // 
            // _btnReceivePhys
            // 
            this._btnReceivePhys.BackColor = System.Drawing.Color.White;
            this._btnReceivePhys.Enabled = false;
            this._btnReceivePhys.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnReceivePhys.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnReceivePhys.Location = new System.Drawing.Point(185, 75);
            this._btnReceivePhys.Name = "_btnReceivePhys";
            this._btnReceivePhys.Size = new System.Drawing.Size(255, 30);
            this._btnReceivePhys.TabIndex = 7;
            this._btnReceivePhys.Text = "Получить номера и напечатать";
            this._btnReceivePhys.UseVisualStyleBackColor = false;
            this._btnReceivePhys.Click += new System.EventHandler(this._btnReceivePhys_Click);
            // 
            // _btnTestPhys
            // 
            this._btnTestPhys.BackColor = System.Drawing.Color.White;
            this._btnTestPhys.Enabled = false;
            this._btnTestPhys.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnTestPhys.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnTestPhys.Location = new System.Drawing.Point(450, 75);
            this._btnTestPhys.Name = "_btnTestPhys";
            this._btnTestPhys.Size = new System.Drawing.Size(180, 30);
            this._btnTestPhys.TabIndex = 8;
            this._btnTestPhys.Text = "Тестовая печать";
            this._btnTestPhys.UseVisualStyleBackColor = false;
            this._btnTestPhys.Click += new System.EventHandler(this._btnTestPhys_Click);
            // 
            // _pnlState
            // 
            this._pnlState.Controls.Add(this._lblWarning);
            this._pnlState.Controls.Add(this._lblInformation);
            this._pnlState.Controls.Add(this._lblState);
            this._pnlState.Controls.Add(this._pbState);
            this._pnlState.Dock = System.Windows.Forms.DockStyle.Top;
            this._pnlState.Location = new System.Drawing.Point(0, 198);
            this._pnlState.Name = "_pnlState";
            this._pnlState.Size = new System.Drawing.Size(943, 105);
            this._pnlState.TabIndex = 3;
            // 
            // _pbState
            // 
            this._pbState.Image = global::StationClient.Core.Properties.Resources.info;
            this._pbState.Location = new System.Drawing.Point(10, 5);
            this._pbState.Name = "_pbState";
            this._pbState.Size = new System.Drawing.Size(24, 24);
            this._pbState.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._pbState.TabIndex = 0;
            this._pbState.TabStop = false;
            // 
            // _lblState
            // 
            this._lblState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._lblState.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lblState.Location = new System.Drawing.Point(40, 5);
            this._lblState.Name = "_lblState";
            this._lblState.Size = new System.Drawing.Size(890, 35);
            this._lblState.TabIndex = 1;
            // 
            // _lblInformation
            // 
            this._lblInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._lblInformation.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lblInformation.Location = new System.Drawing.Point(40, 42);
            this._lblInformation.Name = "_lblInformation";
            this._lblInformation.Size = new System.Drawing.Size(890, 35);
            this._lblInformation.TabIndex = 2;
            // 
            // _lblWarning
            // 
            this._lblWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._lblWarning.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lblWarning.Location = new System.Drawing.Point(40, 80);
            this._lblWarning.Name = "_lblWarning";
            this._lblWarning.Size = new System.Drawing.Size(890, 20);
            this._lblWarning.TabIndex = 3;
            this._lblWarning.ForeColor = System.Drawing.Color.Red;
            this._lblWarning.Text = "Получено задание на печать бланков распознавания новой волны: напечатайте ДБО№2 и передайте их по назначению.";
            this._lblWarning.Visible = false;
            // 
            // _lblStatistics
            // 
            this._lblStatistics.Dock = System.Windows.Forms.DockStyle.Top;
            this._lblStatistics.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this._lblStatistics.Location = new System.Drawing.Point(0, 303);
            this._lblStatistics.Name = "_lblStatistics";
            this._lblStatistics.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._lblStatistics.Size = new System.Drawing.Size(943, 25);
            this._lblStatistics.TabIndex = 4;
            this._lblStatistics.Text = "Выданные номера ДБО№2";
            this._lblStatistics.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _dgvStatistics
            // 
            this._dgvStatistics.AllowUserToAddRows = false;
            this._dgvStatistics.AllowUserToDeleteRows = false;
            this._dgvStatistics.BackgroundColor = System.Drawing.Color.White;
            this._dgvStatistics.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvStatistics.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colDate,
            this._colType,
            this._colCount,
            this._colNumbers,
            this._colStatus});
            this._dgvStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvStatistics.Location = new System.Drawing.Point(0, 328);
            this._dgvStatistics.MultiSelect = false;
            this._dgvStatistics.Name = "_dgvStatistics";
            this._dgvStatistics.ReadOnly = true;
            this._dgvStatistics.RowHeadersVisible = false;
            this._dgvStatistics.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dgvStatistics.Size = new System.Drawing.Size(943, 232);
            this._dgvStatistics.TabIndex = 5;
            this._dgvStatistics.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgvStatistics_CellContentClick);
            // 
            // _colDate
            // 
            this._colDate.HeaderText = "Дата запроса";
            this._colDate.Name = "_colDate";
            this._colDate.ReadOnly = true;
            this._colDate.Width = 120;
            // 
            // _colType
            // 
            this._colType.HeaderText = "Вид";
            this._colType.Name = "_colType";
            this._colType.ReadOnly = true;
            this._colType.Width = 140;
            // 
            // _colCount
            // 
            this._colCount.HeaderText = "Количество";
            this._colCount.Name = "_colCount";
            this._colCount.ReadOnly = true;
            this._colCount.Width = 85;
            // 
            // _colNumbers
            // 
            this._colNumbers.HeaderText = "Номера";
            this._colNumbers.Name = "_colNumbers";
            this._colNumbers.ReadOnly = true;
            this._colNumbers.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            // 
            // _colStatus
            // 
            this._colStatus.HeaderText = "Результат печати";
            this._colStatus.Name = "_colStatus";
            this._colStatus.ReadOnly = true;
            this._colStatus.Width = 190;
            // 
            // PrintDBO2View
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._dgvStatistics);
            this.Controls.Add(this._lblStatistics);
            this.Controls.Add(this._pnlState);
            this.Controls.Add(this._pnlKinds);
            this.Controls.Add(this._pnlPrinter);
            this.Controls.Add(this._pnlTop);
            this.Name = "PrintDBO2View";
            this.Size = new System.Drawing.Size(943, 560);
            this._pnlTop.ResumeLayout(false);
            this._pnlPrinter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._nudCount)).EndInit();
            this._pnlKinds.ResumeLayout(false);
            this._pnlState.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pbState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dgvStatistics)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel _pnlTop;
        private System.Windows.Forms.Button _btnBack;
        private System.Windows.Forms.Label _lblTitle;
        private System.Windows.Forms.Panel _pnlPrinter;
        private System.Windows.Forms.Label _lblPrinter;
        private System.Windows.Forms.ComboBox _cbPrinters;
        private System.Windows.Forms.Label _lblCount;
        private System.Windows.Forms.NumericUpDown _nudCount;
        private System.Windows.Forms.Panel _pnlKinds;
        private System.Windows.Forms.Label _lblStandard;
        private System.Windows.Forms.Button _btnReceiveStandard;
        private System.Windows.Forms.Button _btnTestStandard;
        private System.Windows.Forms.Label _lblChina;
        private System.Windows.Forms.Button _btnReceiveChina;
        private System.Windows.Forms.Button _btnTestChina;
        private System.Windows.Forms.Label _lblPhys;
        private System.Windows.Forms.Button _btnReceivePhys;
        private System.Windows.Forms.Button _btnTestPhys;
        private System.Windows.Forms.Panel _pnlState;
        private System.Windows.Forms.PictureBox _pbState;
        private System.Windows.Forms.Label _lblState;
        private System.Windows.Forms.Label _lblInformation;
        private System.Windows.Forms.Label _lblWarning;
        private System.Windows.Forms.Label _lblStatistics;
        private System.Windows.Forms.DataGridView _dgvStatistics;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colType;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colNumbers;
        private System.Windows.Forms.DataGridViewLinkColumn _colStatus;
    }
}
