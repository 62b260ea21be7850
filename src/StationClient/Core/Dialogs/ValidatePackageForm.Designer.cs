namespace StationClient.Core.Dialogs
{
    partial class ValidatePackageForm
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
            this._dgvExams = new System.Windows.Forms.DataGridView();
            this._clmnSubject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._clmnExcluded = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._clmnNote = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._pnlResponsible = new System.Windows.Forms.Panel();
            this._tbResponsible = new System.Windows.Forms.TextBox();
            this._lblResponsible = new System.Windows.Forms.Label();
            this._lblError = new System.Windows.Forms.Label();
            this._pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOk = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._dgvExams)).BeginInit();
            this._pnlResponsible.SuspendLayout();
            this._pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblHeader
            // 
            this._lblHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this._lblHeader.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lblHeader.Location = new System.Drawing.Point(10, 10);
            this._lblHeader.Name = "_lblHeader";
            this._lblHeader.Size = new System.Drawing.Size(664, 40);
            this._lblHeader.TabIndex = 0;
            // 
            // _dgvExams
            // 
            this._dgvExams.AllowUserToAddRows = false;
            this._dgvExams.AllowUserToDeleteRows = false;
            this._dgvExams.AutoGenerateColumns = false;
            this._dgvExams.BackgroundColor = System.Drawing.Color.White;
            this._dgvExams.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._clmnSubject,
            this._clmnExcluded,
            this._clmnNote});
            this._dgvExams.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvExams.Location = new System.Drawing.Point(10, 50);
            this._dgvExams.Name = "_dgvExams";
            this._dgvExams.RowHeadersVisible = false;
            this._dgvExams.Size = new System.Drawing.Size(664, 215);
            this._dgvExams.TabIndex = 1;
            // 
            // _clmnSubject
            // 
            this._clmnSubject.DataPropertyName = "Subject";
            this._clmnSubject.HeaderText = "Предмет";
            this._clmnSubject.Name = "_clmnSubject";
            this._clmnSubject.ReadOnly = true;
            this._clmnSubject.Width = 160;
            // 
            // _clmnExcluded
            // 
            this._clmnExcluded.DataPropertyName = "ExcludedAuditories";
            this._clmnExcluded.HeaderText = "Отсутствуют в пакетах";
            this._clmnExcluded.Name = "_clmnExcluded";
            this._clmnExcluded.ReadOnly = true;
            this._clmnExcluded.Width = 200;
            // 
            // _clmnNote
            // 
            this._clmnNote.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._clmnNote.DataPropertyName = "Note";
            this._clmnNote.HeaderText = "Примечание";
            this._clmnNote.Name = "_clmnNote";
            // 
            // _pnlResponsible
            // 
            this._pnlResponsible.Controls.Add(this._tbResponsible);
            this._pnlResponsible.Controls.Add(this._lblResponsible);
            this._pnlResponsible.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._pnlResponsible.Location = new System.Drawing.Point(10, 265);
            this._pnlResponsible.Name = "_pnlResponsible";
            this._pnlResponsible.Size = new System.Drawing.Size(664, 40);
            this._pnlResponsible.TabIndex = 2;
            // 
            // _tbResponsible
            // 
            this._tbResponsible.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tbResponsible.Location = new System.Drawing.Point(120, 0);
            this._tbResponsible.Name = "_tbResponsible";
            this._tbResponsible.Size = new System.Drawing.Size(544, 20);
            this._tbResponsible.TabIndex = 1;
            // 
            // _lblResponsible
            // 
            this._lblResponsible.Dock = System.Windows.Forms.DockStyle.Left;
            this._lblResponsible.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lblResponsible.Location = new System.Drawing.Point(0, 0);
            this._lblResponsible.Name = "_lblResponsible";
            this._lblResponsible.Size = new System.Drawing.Size(120, 40);
            this._lblResponsible.TabIndex = 0;
            this._lblResponsible.Text = "Ответственный:";
            // 
            // _lblError
            // 
            this._lblError.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._lblError.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lblError.ForeColor = System.Drawing.Color.Red;
            this._lblError.Location = new System.Drawing.Point(10, 305);
            this._lblError.Name = "_lblError";
            this._lblError.Size = new System.Drawing.Size(664, 20);
            this._lblError.TabIndex = 3;
            this._lblError.Text = "Укажите ответственного и примечание для предметов с отсутствующими аудиториями.";
            this._lblError.Visible = false;
            // 
            // _pnlButtons
            // 
            this._pnlButtons.Controls.Add(this._btnCancel);
            this._pnlButtons.Controls.Add(this._btnOk);
            this._pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._pnlButtons.Location = new System.Drawing.Point(10, 325);
            this._pnlButtons.Name = "_pnlButtons";
            this._pnlButtons.Size = new System.Drawing.Size(664, 36);
            this._pnlButtons.TabIndex = 4;
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(130, 28);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "Отмена";
            // 
            // _btnOk
            // 
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(130, 28);
            this._btnOk.TabIndex = 0;
            this._btnOk.Text = "Передать";
            this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
            // 
            // ValidatePackageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(684, 371);
            this.Controls.Add(this._dgvExams);
            this.Controls.Add(this._lblHeader);
            this.Controls.Add(this._pnlResponsible);
            this.Controls.Add(this._lblError);
            this.Controls.Add(this._pnlButtons);
            this.MinimizeBox = false;
            this.Name = "ValidatePackageForm";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Проверка комплектности пакетов";
            ((System.ComponentModel.ISupportInitialize)(this._dgvExams)).EndInit();
            this._pnlResponsible.ResumeLayout(false);
            this._pnlResponsible.PerformLayout();
            this._pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label _lblHeader;
        private System.Windows.Forms.DataGridView _dgvExams;
        private System.Windows.Forms.DataGridViewTextBoxColumn _clmnSubject;
        private System.Windows.Forms.DataGridViewTextBoxColumn _clmnExcluded;
        private System.Windows.Forms.DataGridViewTextBoxColumn _clmnNote;
        private System.Windows.Forms.Panel _pnlResponsible;
        private System.Windows.Forms.TextBox _tbResponsible;
        private System.Windows.Forms.Label _lblResponsible;
        private System.Windows.Forms.Label _lblError;
        private System.Windows.Forms.FlowLayoutPanel _pnlButtons;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOk;
    }
}
