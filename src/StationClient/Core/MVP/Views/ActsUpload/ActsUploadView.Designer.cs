namespace StationClient.Core.MVP.Views.ActsUpload
{
    partial class ActsUploadView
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
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel25 = new System.Windows.Forms.Panel();
            this._btnBack = new System.Windows.Forms.Button();
            this.lb_title = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.cb_Dates = new UICommon.BorderControls.ComboBoxWithBorder();
            this._btnUpload = new System.Windows.Forms.Button();
            this._pnlState = new System.Windows.Forms.Panel();
            this._lblInfo = new System.Windows.Forms.Label();
            this.pbInfo = new System.Windows.Forms.PictureBox();
            this._pnlStatuses = new System.Windows.Forms.Panel();
            this._clbStatuses = new System.Windows.Forms.CheckedListBox();
            this._lblNeedConfirmation = new System.Windows.Forms.Label();
            this._lblLastStatus = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._pnlStatusCommands = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this._tbFio = new System.Windows.Forms.TextBox();
            this._btnSendStatus = new System.Windows.Forms.Button();
            this._btnCancelStatus = new System.Windows.Forms.Button();
            this._pnlHistory = new System.Windows.Forms.Panel();
            this._tcHistory = new System.Windows.Forms.TabControl();
            this._tpUploaded = new System.Windows.Forms.TabPage();
            this._dgvUploaded = new System.Windows.Forms.DataGridView();
            this._clmnStationType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._clmnSubject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._clmnAuditorium = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._clmnReserve = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._clmnPosition = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._clmnActUploded = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._clmnActState = new System.Windows.Forms.DataGridViewImageColumn();
            this._clmnProtocolUploded = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._clmnProtocolState = new System.Windows.Forms.DataGridViewImageColumn();
            this._tpStatuses = new System.Windows.Forms.TabPage();
            this._dgvStatuses = new System.Windows.Forms.DataGridView();
            this._clmnStatusName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._clmnFio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._clmnCreateDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._clmnStartDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._clmnLastDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._clmnState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._pnlUploadInfo = new System.Windows.Forms.Panel();
            this._lblProtocols = new System.Windows.Forms.Label();
            this._lblActs = new System.Windows.Forms.Label();
            this._lblError = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.panel25.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this._pnlState.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbInfo)).BeginInit();
            this._pnlStatuses.SuspendLayout();
            this._pnlStatusCommands.SuspendLayout();
            this._pnlHistory.SuspendLayout();
            this._tcHistory.SuspendLayout();
            this._tpUploaded.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvUploaded)).BeginInit();
            this._tpStatuses.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvStatuses)).BeginInit();
            this._pnlUploadInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lb_title);
            this.panel2.Controls.Add(this.panel25);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(943, 48);
            this.panel2.TabIndex = 0;
            // 
            // panel25
            // 
            this.panel25.Controls.Add(this._btnBack);
            this.panel25.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel25.Location = new System.Drawing.Point(0, 0);
            this.panel25.Name = "panel25";
            this.panel25.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.panel25.Size = new System.Drawing.Size(105, 48);
            this.panel25.TabIndex = 0;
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
            this.lb_title.Text = "Передача статусов, актов и журналов в мониторинг";
            this.lb_title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._btnUpload);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 48);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(943, 46);
            this.panel1.TabIndex = 1;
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
            this.panel4.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label1.Location = new System.Drawing.Point(5, 6);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.label1.Size = new System.Drawing.Size(89, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Дата экзамена:";
            // 
            // cb_Dates
            // 
            this.cb_Dates.BorderColor = System.Drawing.Color.Black;
            this.cb_Dates.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.cb_Dates.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cb_Dates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Dates.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb_Dates.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cb_Dates.FormattingEnabled = true;
            this.cb_Dates.Location = new System.Drawing.Point(5, 23);
            this.cb_Dates.Name = "cb_Dates";
            this.cb_Dates.Size = new System.Drawing.Size(175, 23);
            this.cb_Dates.TabIndex = 1;
            // 
            // _btnUpload
            // 
            this._btnUpload.BackColor = System.Drawing.Color.White;
            this._btnUpload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnUpload.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnUpload.Image = global::StationClient.Core.Properties.Resources.addfiles16;
            this._btnUpload.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnUpload.Location = new System.Drawing.Point(340, 11);
            this._btnUpload.Name = "_btnUpload";
            this._btnUpload.Size = new System.Drawing.Size(210, 33);
            this._btnUpload.TabIndex = 1;
            this._btnUpload.Text = "Передать акты и журналы";
            this._btnUpload.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnUpload.UseVisualStyleBackColor = false;
            this._btnUpload.Click += new System.EventHandler(this._btnUpload_Click);
            // 
            // _pnlState
            // 
            this._pnlState.Controls.Add(this._lblInfo);
            this._pnlState.Controls.Add(this.pbInfo);
            this._pnlState.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._pnlState.Location = new System.Drawing.Point(0, 499);
            this._pnlState.Name = "_pnlState";
            this._pnlState.Padding = new System.Windows.Forms.Padding(2, 6, 2, 2);
            this._pnlState.Size = new System.Drawing.Size(943, 60);
            this._pnlState.TabIndex = 4;
            // 
            // _lblInfo
            // 
            this._lblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblInfo.Location = new System.Drawing.Point(50, 6);
            this._lblInfo.Name = "_lblInfo";
            this._lblInfo.Size = new System.Drawing.Size(891, 52);
            this._lblInfo.TabIndex = 1;
            // 
            // pbInfo
            // 
            this.pbInfo.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbInfo.Image = global::StationClient.Core.Properties.Resources.info;
            this.pbInfo.Location = new System.Drawing.Point(2, 6);
            this.pbInfo.Name = "pbInfo";
            this.pbInfo.Size = new System.Drawing.Size(48, 52);
            this.pbInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbInfo.TabIndex = 0;
            this.pbInfo.TabStop = false;
            // 
            // _pnlStatuses
            // 
            this._pnlStatuses.Controls.Add(this._clbStatuses);
            this._pnlStatuses.Controls.Add(this._lblNeedConfirmation);
            this._pnlStatuses.Controls.Add(this._lblLastStatus);
            this._pnlStatuses.Controls.Add(this.label2);
            this._pnlStatuses.Controls.Add(this._pnlStatusCommands);
            this._pnlStatuses.Dock = System.Windows.Forms.DockStyle.Left;
            this._pnlStatuses.Location = new System.Drawing.Point(0, 94);
            this._pnlStatuses.Name = "_pnlStatuses";
            this._pnlStatuses.Padding = new System.Windows.Forms.Padding(5);
            this._pnlStatuses.Size = new System.Drawing.Size(330, 405);
            this._pnlStatuses.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(5, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(320, 20);
            this.label2.TabIndex = 0;
            this.label2.Text = "Статусы ППЭ:";
            // 
            // _lblLastStatus
            // 
            this._lblLastStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this._lblLastStatus.Location = new System.Drawing.Point(5, 25);
            this._lblLastStatus.Name = "_lblLastStatus";
            this._lblLastStatus.Size = new System.Drawing.Size(320, 34);
            this._lblLastStatus.TabIndex = 1;
            this._lblLastStatus.Text = "Статусы не передавались";
            // 
            // _lblNeedConfirmation
            // 
            this._lblNeedConfirmation.Dock = System.Windows.Forms.DockStyle.Top;
            this._lblNeedConfirmation.ForeColor = System.Drawing.Color.Red;
            this._lblNeedConfirmation.Location = new System.Drawing.Point(5, 59);
            this._lblNeedConfirmation.Name = "_lblNeedConfirmation";
            this._lblNeedConfirmation.Size = new System.Drawing.Size(320, 48);
            this._lblNeedConfirmation.TabIndex = 2;
            this._lblNeedConfirmation.Text = "Статус о передаче пакетов будет доступен после подтверждения передачи всех пакетов в РЦОИ на странице передачи ЭМ в РЦОИ.";
            this._lblNeedConfirmation.Visible = false;
            // 
            // _clbStatuses
            // 
            this._clbStatuses.CheckOnClick = true;
            this._clbStatuses.Dock = System.Windows.Forms.DockStyle.Fill;
            this._clbStatuses.FormattingEnabled = true;
            this._clbStatuses.IntegralHeight = false;
            this._clbStatuses.Location = new System.Drawing.Point(5, 107);
            this._clbStatuses.Name = "_clbStatuses";
            this._clbStatuses.Size = new System.Drawing.Size(320, 188);
            this._clbStatuses.TabIndex = 3;
            this._clbStatuses.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this._clbStatuses_ItemCheck);
            // 
            // _pnlStatusCommands
            // 
            this._pnlStatusCommands.Controls.Add(this.label3);
            this._pnlStatusCommands.Controls.Add(this._tbFio);
            this._pnlStatusCommands.Controls.Add(this._btnSendStatus);
            this._pnlStatusCommands.Controls.Add(this._btnCancelStatus);
            this._pnlStatusCommands.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._pnlStatusCommands.Location = new System.Drawing.Point(5, 295);
            this._pnlStatusCommands.Name = "_pnlStatusCommands";
            this._pnlStatusCommands.Size = new System.Drawing.Size(320, 105);
            this._pnlStatusCommands.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(180, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "ФИО передающего статус:";
            // 
            // _tbFio
            // 
            this._tbFio.Location = new System.Drawing.Point(0, 26);
            this._tbFio.Name = "_tbFio";
            this._tbFio.Size = new System.Drawing.Size(318, 20);
            this._tbFio.TabIndex = 1;
            this._tbFio.TextChanged += new System.EventHandler(this._tbFio_TextChanged);
            // 
            // _btnSendStatus
            // 
            this._btnSendStatus.BackColor = System.Drawing.Color.White;
            this._btnSendStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnSendStatus.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnSendStatus.Image = global::StationClient.Core.Properties.Resources.Ok_24;
            this._btnSendStatus.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnSendStatus.Location = new System.Drawing.Point(0, 60);
            this._btnSendStatus.Name = "_btnSendStatus";
            this._btnSendStatus.Size = new System.Drawing.Size(150, 36);
            this._btnSendStatus.TabIndex = 2;
            this._btnSendStatus.Text = "     Передать статус";
            this._btnSendStatus.UseVisualStyleBackColor = false;
            this._btnSendStatus.Click += new System.EventHandler(this._btnSendStatus_Click);
            // 
            // _btnCancelStatus
            // 
            this._btnCancelStatus.BackColor = System.Drawing.Color.White;
            this._btnCancelStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnCancelStatus.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnCancelStatus.Image = global::StationClient.Core.Properties.Resources.redCross_24;
            this._btnCancelStatus.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnCancelStatus.Location = new System.Drawing.Point(158, 60);
            this._btnCancelStatus.Name = "_btnCancelStatus";
            this._btnCancelStatus.Size = new System.Drawing.Size(160, 36);
            this._btnCancelStatus.TabIndex = 3;
            this._btnCancelStatus.Text = "      Отменить последний";
            this._btnCancelStatus.UseVisualStyleBackColor = false;
            this._btnCancelStatus.Click += new System.EventHandler(this._btnCancelStatus_Click);
            // 
            // _pnlHistory
            // 
            this._pnlHistory.Controls.Add(this._tcHistory);
            this._pnlHistory.Controls.Add(this._pnlUploadInfo);
            this._pnlHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlHistory.Location = new System.Drawing.Point(330, 94);
            this._pnlHistory.Name = "_pnlHistory";
            this._pnlHistory.Padding = new System.Windows.Forms.Padding(5);
            this._pnlHistory.Size = new System.Drawing.Size(613, 405);
            this._pnlHistory.TabIndex = 3;
            // 
            // _pnlUploadInfo
            // 
            this._pnlUploadInfo.Controls.Add(this._lblError);
            this._pnlUploadInfo.Controls.Add(this._lblProtocols);
            this._pnlUploadInfo.Controls.Add(this._lblActs);
            this._pnlUploadInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this._pnlUploadInfo.Location = new System.Drawing.Point(5, 5);
            this._pnlUploadInfo.Name = "_pnlUploadInfo";
            this._pnlUploadInfo.Size = new System.Drawing.Size(603, 58);
            this._pnlUploadInfo.TabIndex = 0;
            // 
            // _lblActs
            // 
            this._lblActs.Dock = System.Windows.Forms.DockStyle.Top;
            this._lblActs.Location = new System.Drawing.Point(0, 0);
            this._lblActs.Name = "_lblActs";
            this._lblActs.Size = new System.Drawing.Size(603, 18);
            this._lblActs.TabIndex = 0;
            this._lblActs.Text = "Акты: не передавались";
            // 
            // _lblProtocols
            // 
            this._lblProtocols.Dock = System.Windows.Forms.DockStyle.Top;
            this._lblProtocols.Location = new System.Drawing.Point(0, 18);
            this._lblProtocols.Name = "_lblProtocols";
            this._lblProtocols.Size = new System.Drawing.Size(603, 18);
            this._lblProtocols.TabIndex = 1;
            this._lblProtocols.Text = "Журналы и протоколы: не передавались";
            // 
            // _lblError
            // 
            this._lblError.Dock = System.Windows.Forms.DockStyle.Top;
            this._lblError.ForeColor = System.Drawing.Color.Red;
            this._lblError.Location = new System.Drawing.Point(0, 36);
            this._lblError.Name = "_lblError";
            this._lblError.Size = new System.Drawing.Size(603, 18);
            this._lblError.TabIndex = 2;
            // 
            // _tcHistory
            // 
            this._tcHistory.Controls.Add(this._tpUploaded);
            this._tcHistory.Controls.Add(this._tpStatuses);
            this._tcHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tcHistory.Location = new System.Drawing.Point(5, 63);
            this._tcHistory.Name = "_tcHistory";
            this._tcHistory.SelectedIndex = 0;
            this._tcHistory.Size = new System.Drawing.Size(603, 337);
            this._tcHistory.TabIndex = 1;
            // 
            // _tpUploaded
            // 
            this._tpUploaded.Controls.Add(this._dgvUploaded);
            this._tpUploaded.Location = new System.Drawing.Point(4, 22);
            this._tpUploaded.Name = "_tpUploaded";
            this._tpUploaded.Size = new System.Drawing.Size(595, 311);
            this._tpUploaded.TabIndex = 0;
            this._tpUploaded.Text = "Переданные акты и журналы";
            this._tpUploaded.UseVisualStyleBackColor = true;
            // 
            // _dgvUploaded
            // 
            this._dgvUploaded.AllowUserToAddRows = false;
            this._dgvUploaded.AllowUserToDeleteRows = false;
            this._dgvUploaded.BackgroundColor = System.Drawing.Color.White;
            this._dgvUploaded.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvUploaded.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._clmnStationType,
            this._clmnSubject,
            this._clmnAuditorium,
            this._clmnReserve,
            this._clmnPosition,
            this._clmnActUploded,
            this._clmnActState,
            this._clmnProtocolUploded,
            this._clmnProtocolState});
            this._dgvUploaded.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvUploaded.Location = new System.Drawing.Point(0, 0);
            this._dgvUploaded.MultiSelect = false;
            this._dgvUploaded.Name = "_dgvUploaded";
            this._dgvUploaded.ReadOnly = true;
            this._dgvUploaded.RowHeadersVisible = false;
            this._dgvUploaded.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dgvUploaded.Size = new System.Drawing.Size(595, 311);
            this._dgvUploaded.TabIndex = 0;
            this._dgvUploaded.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgvUploaded_CellClick);
            this._dgvUploaded.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this._dgvUploaded_CellFormatting);
            // 
            // _clmnStationType
            // 
            this._clmnStationType.DataPropertyName = "StationTypeDescription";
            this._clmnStationType.HeaderText = "Станция";
            this._clmnStationType.Name = "_clmnStationType";
            this._clmnStationType.Width = 150;
            // 
            // _clmnSubject
            // 
            this._clmnSubject.DataPropertyName = "Subject";
            this._clmnSubject.HeaderText = "Предмет";
            this._clmnSubject.Name = "_clmnSubject";
            this._clmnSubject.Width = 120;
            // 
            // _clmnAuditorium
            // 
            this._clmnAuditorium.DataPropertyName = "AuditoriumCode";
            this._clmnAuditorium.DefaultCellStyle.Format = "0000";
            this._clmnAuditorium.HeaderText = "Аудитория";
            this._clmnAuditorium.Name = "_clmnAuditorium";
            this._clmnAuditorium.Width = 70;
            // 
            // _clmnReserve
            // 
            this._clmnReserve.DataPropertyName = "Reserve";
            this._clmnReserve.HeaderText = "Р";
            this._clmnReserve.Name = "_clmnReserve";
            this._clmnReserve.Width = 25;
            // 
            // _clmnPosition
            // 
            this._clmnPosition.DataPropertyName = "PositionNumber";
            this._clmnPosition.HeaderText = "№ компьютера";
            this._clmnPosition.Name = "_clmnPosition";
            this._clmnPosition.Width = 80;
            // 
            // _clmnActUploded
            // 
            this._clmnActUploded.DataPropertyName = "ActUploded";
            this._clmnActUploded.HeaderText = "Акт";
            this._clmnActUploded.Name = "_clmnActUploded";
            this._clmnActUploded.Width = 120;
            // 
            // _clmnActState
            // 
            this._clmnActState.DataPropertyName = "ActStateImage";
            this._clmnActState.HeaderText = "";
            this._clmnActState.Name = "_clmnActState";
            this._clmnActState.ToolTipText = "Удалить акт, ещё не принятый в мониторинг";
            this._clmnActState.Width = 24;
            // 
            // _clmnProtocolUploded
            // 
            this._clmnProtocolUploded.DataPropertyName = "ProtocolUploded";
            this._clmnProtocolUploded.HeaderText = "Журнал / протокол";
            this._clmnProtocolUploded.Name = "_clmnProtocolUploded";
            this._clmnProtocolUploded.Width = 120;
            // 
            // _clmnProtocolState
            // 
            this._clmnProtocolState.DataPropertyName = "ProtocolStateImage";
            this._clmnProtocolState.HeaderText = "";
            this._clmnProtocolState.Name = "_clmnProtocolState";
            this._clmnProtocolState.ToolTipText = "Удалить журнал, ещё не принятый в мониторинг";
            this._clmnProtocolState.Width = 24;
            // 
            // _tpStatuses
            // 
            this._tpStatuses.Controls.Add(this._dgvStatuses);
            this._tpStatuses.Location = new System.Drawing.Point(4, 22);
            this._tpStatuses.Name = "_tpStatuses";
            this._tpStatuses.Size = new System.Drawing.Size(595, 311);
            this._tpStatuses.TabIndex = 1;
            this._tpStatuses.Text = "История статусов";
            this._tpStatuses.UseVisualStyleBackColor = true;
            // 
            // _dgvStatuses
            // 
            this._dgvStatuses.AllowUserToAddRows = false;
            this._dgvStatuses.AllowUserToDeleteRows = false;
            this._dgvStatuses.BackgroundColor = System.Drawing.Color.White;
            this._dgvStatuses.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvStatuses.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._clmnStatusName,
            this._clmnFio,
            this._clmnCreateDate,
            this._clmnStartDate,
            this._clmnLastDate,
            this._clmnState});
            this._dgvStatuses.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvStatuses.Location = new System.Drawing.Point(0, 0);
            this._dgvStatuses.Name = "_dgvStatuses";
            this._dgvStatuses.ReadOnly = true;
            this._dgvStatuses.RowHeadersVisible = false;
            this._dgvStatuses.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dgvStatuses.Size = new System.Drawing.Size(595, 311);
            this._dgvStatuses.TabIndex = 0;
            // 
            // _clmnStatusName
            // 
            this._clmnStatusName.HeaderText = "Статус";
            this._clmnStatusName.Name = "_clmnStatusName";
            this._clmnStatusName.Width = 180;
            // 
            // _clmnFio
            // 
            this._clmnFio.HeaderText = "ФИО";
            this._clmnFio.Name = "_clmnFio";
            this._clmnFio.Width = 120;
            // 
            // _clmnCreateDate
            // 
            this._clmnCreateDate.HeaderText = "Передан";
            this._clmnCreateDate.Name = "_clmnCreateDate";
            this._clmnCreateDate.Width = 115;
            // 
            // _clmnStartDate
            // 
            this._clmnStartDate.HeaderText = "Начало выполнения";
            this._clmnStartDate.Name = "_clmnStartDate";
            this._clmnStartDate.Width = 115;
            // 
            // _clmnLastDate
            // 
            this._clmnLastDate.HeaderText = "Выполнен";
            this._clmnLastDate.Name = "_clmnLastDate";
            this._clmnLastDate.Width = 115;
            // 
            // _clmnState
            // 
            this._clmnState.HeaderText = "";
            this._clmnState.Name = "_clmnState";
            this._clmnState.Width = 70;
            // 
            // ActsUploadView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._pnlHistory);
            this.Controls.Add(this._pnlStatuses);
            this.Controls.Add(this._pnlState);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "ActsUploadView";
            this.Size = new System.Drawing.Size(943, 559);
            this.panel2.ResumeLayout(false);
            this.panel25.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this._pnlState.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbInfo)).EndInit();
            this._pnlStatuses.ResumeLayout(false);
            this._pnlStatusCommands.ResumeLayout(false);
            this._pnlStatusCommands.PerformLayout();
            this._pnlHistory.ResumeLayout(false);
            this._tcHistory.ResumeLayout(false);
            this._tpUploaded.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dgvUploaded)).EndInit();
            this._tpStatuses.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dgvStatuses)).EndInit();
            this._pnlUploadInfo.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel25;
        private System.Windows.Forms.Button _btnBack;
        private System.Windows.Forms.Label lb_title;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label1;
        private UICommon.BorderControls.ComboBoxWithBorder cb_Dates;
        private System.Windows.Forms.Button _btnUpload;
        private System.Windows.Forms.Panel _pnlState;
        private System.Windows.Forms.Label _lblInfo;
        private System.Windows.Forms.PictureBox pbInfo;
        private System.Windows.Forms.Panel _pnlStatuses;
        private System.Windows.Forms.CheckedListBox _clbStatuses;
        private System.Windows.Forms.Label _lblNeedConfirmation;
        private System.Windows.Forms.Label _lblLastStatus;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel _pnlStatusCommands;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox _tbFio;
        private System.Windows.Forms.Button _btnSendStatus;
        private System.Windows.Forms.Button _btnCancelStatus;
        private System.Windows.Forms.Panel _pnlHistory;
        private System.Windows.Forms.TabControl _tcHistory;
        private System.Windows.Forms.TabPage _tpUploaded;
        private System.Windows.Forms.DataGridView _dgvUploaded;
        private System.Windows.Forms.DataGridViewTextBoxColumn _clmnStationType;
        private System.Windows.Forms.DataGridViewTextBoxColumn _clmnSubject;
        private System.Windows.Forms.DataGridViewTextBoxColumn _clmnAuditorium;
        private System.Windows.Forms.DataGridViewTextBoxColumn _clmnReserve;
        private System.Windows.Forms.DataGridViewTextBoxColumn _clmnPosition;
        private System.Windows.Forms.DataGridViewTextBoxColumn _clmnActUploded;
        private System.Windows.Forms.DataGridViewImageColumn _clmnActState;
        private System.Windows.Forms.DataGridViewTextBoxColumn _clmnProtocolUploded;
        private System.Windows.Forms.DataGridViewImageColumn _clmnProtocolState;
        private System.Windows.Forms.TabPage _tpStatuses;
        private System.Windows.Forms.DataGridView _dgvStatuses;
        private System.Windows.Forms.DataGridViewTextBoxColumn _clmnStatusName;
        private System.Windows.Forms.DataGridViewTextBoxColumn _clmnFio;
        private System.Windows.Forms.DataGridViewTextBoxColumn _clmnCreateDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn _clmnStartDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn _clmnLastDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn _clmnState;
        private System.Windows.Forms.Panel _pnlUploadInfo;
        private System.Windows.Forms.Label _lblProtocols;
        private System.Windows.Forms.Label _lblActs;
        private System.Windows.Forms.Label _lblError;
    }
}
