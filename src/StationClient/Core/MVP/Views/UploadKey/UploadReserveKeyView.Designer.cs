namespace StationClient.Core.MVP.Views.UploadKey
{
    partial class UploadReserveKeyView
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
            this._lblRequestType = new System.Windows.Forms.Label();
            this._cbRequestType = new System.Windows.Forms.ComboBox();
            this._lblSubject = new System.Windows.Forms.Label();
            this._cbSubject = new System.Windows.Forms.ComboBox();
            this._lblAuditorium = new System.Windows.Forms.Label();
            this._cbAuditorium = new System.Windows.Forms.ComboBox();
            this._lblPosition = new System.Windows.Forms.Label();
            this._cbPosition = new System.Windows.Forms.ComboBox();
            this._lblIkCount = new System.Windows.Forms.Label();
            this._nudIkCount = new System.Windows.Forms.NumericUpDown();
            this._lblMaxIk = new System.Windows.Forms.Label();
            this._lblDbo2Count = new System.Windows.Forms.Label();
            this._nudDbo2Count = new System.Windows.Forms.NumericUpDown();
            this._lblAvailable = new System.Windows.Forms.Label();
            this._btnGetKey = new System.Windows.Forms.Button();
            this._btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _lblRequestType
            // 
            this._lblRequestType.Location = new System.Drawing.Point(20, 20);
            this._lblRequestType.Name = "_lblRequestType";
            this._lblRequestType.Size = new System.Drawing.Size(150, 20);
            this._lblRequestType.Text = "Вид запроса";
            // 
            // _cbRequestType
            // 
            this._cbRequestType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbRequestType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cbRequestType.Location = new System.Drawing.Point(180, 17);
            this._cbRequestType.Name = "_cbRequestType";
            this._cbRequestType.Size = new System.Drawing.Size(300, 23);
            this._cbRequestType.TabIndex = 0;
            this._cbRequestType.SelectedIndexChanged += new System.EventHandler(this.CbRequestType_SelectedIndexChanged);
            // 
            // _lblSubject
            // 
            this._lblSubject.Location = new System.Drawing.Point(20, 55);
            this._lblSubject.Name = "_lblSubject";
            this._lblSubject.Size = new System.Drawing.Size(150, 20);
            this._lblSubject.Text = "Предмет";
            // 
            // _cbSubject
            // 
            this._cbSubject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbSubject.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cbSubject.Location = new System.Drawing.Point(180, 52);
            this._cbSubject.Name = "_cbSubject";
            this._cbSubject.Size = new System.Drawing.Size(300, 23);
            this._cbSubject.TabIndex = 1;
            this._cbSubject.SelectedIndexChanged += new System.EventHandler(this.CbSubject_SelectedIndexChanged);
            // 
            // _lblAuditorium
            // 
            this._lblAuditorium.Location = new System.Drawing.Point(20, 90);
            this._lblAuditorium.Name = "_lblAuditorium";
            this._lblAuditorium.Size = new System.Drawing.Size(150, 20);
            this._lblAuditorium.Text = "Аудитория";
            // 
            // _cbAuditorium
            // 
            this._cbAuditorium.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbAuditorium.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cbAuditorium.Location = new System.Drawing.Point(180, 87);
            this._cbAuditorium.Name = "_cbAuditorium";
            this._cbAuditorium.Size = new System.Drawing.Size(120, 23);
            this._cbAuditorium.TabIndex = 2;
            this._cbAuditorium.SelectedIndexChanged += new System.EventHandler(this.CbAuditorium_SelectedIndexChanged);
            // 
            // _lblPosition
            // 
            this._lblPosition.Location = new System.Drawing.Point(20, 125);
            this._lblPosition.Name = "_lblPosition";
            this._lblPosition.Size = new System.Drawing.Size(150, 20);
            this._lblPosition.Text = "Место станции";
            // 
            // _cbPosition
            // 
            this._cbPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbPosition.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cbPosition.Location = new System.Drawing.Point(180, 122);
            this._cbPosition.Name = "_cbPosition";
            this._cbPosition.Size = new System.Drawing.Size(120, 23);
            this._cbPosition.TabIndex = 3;
            this._cbPosition.SelectedIndexChanged += new System.EventHandler(this.CbPosition_SelectedIndexChanged);
            // 
            // _lblIkCount
            // 
            this._lblIkCount.Location = new System.Drawing.Point(20, 160);
            this._lblIkCount.Name = "_lblIkCount";
            this._lblIkCount.Size = new System.Drawing.Size(150, 20);
            this._lblIkCount.Text = "Число ИК";
            // 
            // _nudIkCount
            // 
            this._nudIkCount.Location = new System.Drawing.Point(180, 157);
            this._nudIkCount.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this._nudIkCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this._nudIkCount.Name = "_nudIkCount";
            this._nudIkCount.Size = new System.Drawing.Size(80, 23);
            this._nudIkCount.TabIndex = 4;
            this._nudIkCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // _lblMaxIk
            // 
            this._lblMaxIk.Location = new System.Drawing.Point(270, 160);
            this._lblMaxIk.Name = "_lblMaxIk";
            this._lblMaxIk.Size = new System.Drawing.Size(200, 20);
            this._lblMaxIk.Text = "";
            // 
            // _lblDbo2Count
            // 
            this._lblDbo2Count.Location = new System.Drawing.Point(20, 195);
            this._lblDbo2Count.Name = "_lblDbo2Count";
            this._lblDbo2Count.Size = new System.Drawing.Size(150, 20);
            this._lblDbo2Count.Text = "Число ДБО №2";
            this._lblDbo2Count.Visible = false;
            // 
            // _nudDbo2Count
            // 
            this._nudDbo2Count.Location = new System.Drawing.Point(180, 192);
            this._nudDbo2Count.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this._nudDbo2Count.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this._nudDbo2Count.Name = "_nudDbo2Count";
            this._nudDbo2Count.Size = new System.Drawing.Size(80, 23);
            this._nudDbo2Count.TabIndex = 5;
            this._nudDbo2Count.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this._nudDbo2Count.Visible = false;
            // 
            // _lblAvailable
            // 
            this._lblAvailable.Location = new System.Drawing.Point(20, 230);
            this._lblAvailable.Name = "_lblAvailable";
            this._lblAvailable.Size = new System.Drawing.Size(460, 20);
            this._lblAvailable.Text = "";
            // 
            // _btnGetKey
            // 
            this._btnGetKey.BackColor = System.Drawing.Color.White;
            this._btnGetKey.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnGetKey.Location = new System.Drawing.Point(180, 265);
            this._btnGetKey.Name = "_btnGetKey";
            this._btnGetKey.Size = new System.Drawing.Size(170, 41);
            this._btnGetKey.TabIndex = 6;
            this._btnGetKey.Text = "Получить ключ";
            this._btnGetKey.UseVisualStyleBackColor = false;
            this._btnGetKey.Click += new System.EventHandler(this.BtnGetKey_Click);
            // 
            // _btnClose
            // 
            this._btnClose.BackColor = System.Drawing.Color.White;
            this._btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnClose.Location = new System.Drawing.Point(360, 265);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(120, 41);
            this._btnClose.TabIndex = 7;
            this._btnClose.Text = "Закрыть";
            this._btnClose.UseVisualStyleBackColor = false;
            this._btnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // UploadReserveKeyView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._btnClose);
            this.Controls.Add(this._btnGetKey);
            this.Controls.Add(this._lblAvailable);
            this.Controls.Add(this._nudDbo2Count);
            this.Controls.Add(this._lblDbo2Count);
            this.Controls.Add(this._lblMaxIk);
            this.Controls.Add(this._nudIkCount);
            this.Controls.Add(this._lblIkCount);
            this.Controls.Add(this._cbPosition);
            this.Controls.Add(this._lblPosition);
            this.Controls.Add(this._cbAuditorium);
            this.Controls.Add(this._lblAuditorium);
            this.Controls.Add(this._cbSubject);
            this.Controls.Add(this._lblSubject);
            this.Controls.Add(this._cbRequestType);
            this.Controls.Add(this._lblRequestType);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.Name = "UploadReserveKeyView";
            this.Size = new System.Drawing.Size(560, 360);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label _lblRequestType;
        private System.Windows.Forms.ComboBox _cbRequestType;
        private System.Windows.Forms.Label _lblSubject;
        private System.Windows.Forms.ComboBox _cbSubject;
        private System.Windows.Forms.Label _lblAuditorium;
        private System.Windows.Forms.ComboBox _cbAuditorium;
        private System.Windows.Forms.Label _lblPosition;
        private System.Windows.Forms.ComboBox _cbPosition;
        private System.Windows.Forms.Label _lblIkCount;
        private System.Windows.Forms.NumericUpDown _nudIkCount;
        private System.Windows.Forms.Label _lblMaxIk;
        private System.Windows.Forms.Label _lblDbo2Count;
        private System.Windows.Forms.NumericUpDown _nudDbo2Count;
        private System.Windows.Forms.Label _lblAvailable;
        private System.Windows.Forms.Button _btnGetKey;
        private System.Windows.Forms.Button _btnClose;
    }
}
