namespace StationClient.Core.MVP.Views.UploadKey
{
    partial class KeyLoaderView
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
            this._pnlTitle = new System.Windows.Forms.Panel();
            this._btnBack = new System.Windows.Forms.Button();
            this._lblTitle = new System.Windows.Forms.Label();
            this._lblDates = new System.Windows.Forms.Label();
            this._cbDates = new System.Windows.Forms.ComboBox();
            this._lblContainers = new System.Windows.Forms.Label();
            this._cbContainers = new System.Windows.Forms.ComboBox();
            this._lblNoToken = new System.Windows.Forms.Label();
            this._lblPassword = new System.Windows.Forms.Label();
            this._tbPassword = new System.Windows.Forms.TextBox();
            this._lblError = new System.Windows.Forms.Label();
            this._btnAuthorize = new System.Windows.Forms.Button();
            this._btnMainKey = new System.Windows.Forms.Button();
            this._btnReserveKey = new System.Windows.Forms.Button();
            this._btnPasswordKey = new System.Windows.Forms.Button();
            this._lblConnection = new System.Windows.Forms.Label();
            this._pnlTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pnlTitle
            // 
            this._pnlTitle.Controls.Add(this._lblTitle);
            this._pnlTitle.Controls.Add(this._btnBack);
            this._pnlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this._pnlTitle.Location = new System.Drawing.Point(0, 0);
            this._pnlTitle.Name = "_pnlTitle";
            this._pnlTitle.Size = new System.Drawing.Size(943, 48);
            this._pnlTitle.TabIndex = 0;
            // 
            // _btnBack
            // 
            this._btnBack.Dock = System.Windows.Forms.DockStyle.Left;
            this._btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnBack.Image = global::StationClient.Core.Properties.Resources.back_481;
            this._btnBack.Location = new System.Drawing.Point(0, 0);
            this._btnBack.Name = "_btnBack";
            this._btnBack.Size = new System.Drawing.Size(62, 48);
            this._btnBack.TabIndex = 0;
            this._btnBack.UseVisualStyleBackColor = true;
            this._btnBack.Click += new System.EventHandler(this.BtnBack_Click);
            // 
            // _lblTitle
            // 
            this._lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblTitle.Font = new System.Drawing.Font("Segoe UI", 11F);
            this._lblTitle.Location = new System.Drawing.Point(62, 0);
            this._lblTitle.Name = "_lblTitle";
            this._lblTitle.Size = new System.Drawing.Size(881, 48);
            this._lblTitle.TabIndex = 1;
            this._lblTitle.Text = "Авторизация станции и получение ключей доступа к ЭМ";
            this._lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _lblDates
            // 
            this._lblDates.Location = new System.Drawing.Point(30, 73);
            this._lblDates.Name = "_lblDates";
            this._lblDates.Size = new System.Drawing.Size(160, 20);
            this._lblDates.Text = "Дата экзамена";
            // 
            // _cbDates
            // 
            this._cbDates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbDates.Enabled = false;
            this._cbDates.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cbDates.Location = new System.Drawing.Point(200, 70);
            this._cbDates.Name = "_cbDates";
            this._cbDates.Size = new System.Drawing.Size(175, 23);
            this._cbDates.TabIndex = 2;
            this._cbDates.SelectedIndexChanged += new System.EventHandler(this.CbDates_SelectedIndexChanged);
            // 
            // _lblContainers
            // 
            this._lblContainers.Location = new System.Drawing.Point(30, 113);
            this._lblContainers.Name = "_lblContainers";
            this._lblContainers.Size = new System.Drawing.Size(160, 20);
            this._lblContainers.Text = "Токен";
            // 
            // _cbContainers
            // 
            this._cbContainers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbContainers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cbContainers.Location = new System.Drawing.Point(200, 110);
            this._cbContainers.Name = "_cbContainers";
            this._cbContainers.Size = new System.Drawing.Size(400, 23);
            this._cbContainers.TabIndex = 3;
            this._cbContainers.SelectedIndexChanged += new System.EventHandler(this.Token_Changed);
            // 
            // _lblNoToken
            // 
            this._lblNoToken.Location = new System.Drawing.Point(610, 113);
            this._lblNoToken.Name = "_lblNoToken";
            this._lblNoToken.Size = new System.Drawing.Size(330, 20);
            this._lblNoToken.ForeColor = System.Drawing.Color.Red;
            this._lblNoToken.Text = "Токен не загружен: загрузите его на странице «Настройки»";
            // 
            // _lblPassword
            // 
            this._lblPassword.Location = new System.Drawing.Point(30, 153);
            this._lblPassword.Name = "_lblPassword";
            this._lblPassword.Size = new System.Drawing.Size(160, 20);
            this._lblPassword.Text = "Пароль к токену";
            // 
            // _tbPassword
            // 
            this._tbPassword.Location = new System.Drawing.Point(200, 150);
            this._tbPassword.Name = "_tbPassword";
            this._tbPassword.Size = new System.Drawing.Size(250, 23);
            this._tbPassword.TabIndex = 4;
            this._tbPassword.UseSystemPasswordChar = true;
            this._tbPassword.TextChanged += new System.EventHandler(this.Token_Changed);
            // 
            // _lblError
            // 
            this._lblError.Location = new System.Drawing.Point(200, 183);
            this._lblError.Name = "_lblError";
            this._lblError.Size = new System.Drawing.Size(700, 40);
            this._lblError.ForeColor = System.Drawing.Color.Red;
            this._lblError.Visible = false;
            this._lblError.Text = "";
            // 
            // _btnAuthorize
            // 
            this._btnAuthorize.BackColor = System.Drawing.Color.White;
            this._btnAuthorize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnAuthorize.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnAuthorize.Location = new System.Drawing.Point(30, 235);
            this._btnAuthorize.Name = "_btnAuthorize";
            this._btnAuthorize.Size = new System.Drawing.Size(180, 41);
            this._btnAuthorize.TabIndex = 5;
            this._btnAuthorize.Text = "Авторизация";
            this._btnAuthorize.UseVisualStyleBackColor = false;
            this._btnAuthorize.Click += new System.EventHandler(this.BtnAuthorize_Click);
            // 
            // _btnMainKey
            // 
            this._btnMainKey.BackColor = System.Drawing.Color.White;
            this._btnMainKey.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnMainKey.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnMainKey.Location = new System.Drawing.Point(225, 235);
            this._btnMainKey.Name = "_btnMainKey";
            this._btnMainKey.Size = new System.Drawing.Size(180, 41);
            this._btnMainKey.TabIndex = 6;
            this._btnMainKey.Text = "Основной ключ";
            this._btnMainKey.UseVisualStyleBackColor = false;
            this._btnMainKey.Click += new System.EventHandler(this.BtnMainKey_Click);
            // 
            // _btnReserveKey
            // 
            this._btnReserveKey.BackColor = System.Drawing.Color.White;
            this._btnReserveKey.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnReserveKey.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnReserveKey.Location = new System.Drawing.Point(420, 235);
            this._btnReserveKey.Name = "_btnReserveKey";
            this._btnReserveKey.Size = new System.Drawing.Size(180, 41);
            this._btnReserveKey.TabIndex = 7;
            this._btnReserveKey.Text = "Резервный ключ";
            this._btnReserveKey.UseVisualStyleBackColor = false;
            this._btnReserveKey.Click += new System.EventHandler(this.BtnReserveKey_Click);
            // 
            // _btnPasswordKey
            // 
            this._btnPasswordKey.BackColor = System.Drawing.Color.White;
            this._btnPasswordKey.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnPasswordKey.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnPasswordKey.Location = new System.Drawing.Point(615, 235);
            this._btnPasswordKey.Name = "_btnPasswordKey";
            this._btnPasswordKey.Size = new System.Drawing.Size(180, 41);
            this._btnPasswordKey.TabIndex = 8;
            this._btnPasswordKey.Text = "Ключ по паролям";
            this._btnPasswordKey.UseVisualStyleBackColor = false;
            this._btnPasswordKey.Click += new System.EventHandler(this.BtnPasswordKey_Click);
            // 
            // _lblConnection
            // 
            this._lblConnection.Location = new System.Drawing.Point(30, 300);
            this._lblConnection.Name = "_lblConnection";
            this._lblConnection.Size = new System.Drawing.Size(600, 20);
            this._lblConnection.ForeColor = System.Drawing.Color.Red;
            this._lblConnection.Text = "Федеральный портал: нет соединения";
            // 
            // KeyLoaderView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._lblConnection);
            this.Controls.Add(this._btnPasswordKey);
            this.Controls.Add(this._btnReserveKey);
            this.Controls.Add(this._btnMainKey);
            this.Controls.Add(this._btnAuthorize);
            this.Controls.Add(this._lblError);
            this.Controls.Add(this._tbPassword);
            this.Controls.Add(this._lblPassword);
            this.Controls.Add(this._lblNoToken);
            this.Controls.Add(this._cbContainers);
            this.Controls.Add(this._lblContainers);
            this.Controls.Add(this._cbDates);
            this.Controls.Add(this._lblDates);
            this.Controls.Add(this._pnlTitle);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.Name = "KeyLoaderView";
            this.Size = new System.Drawing.Size(943, 460);
            this._pnlTitle.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel _pnlTitle;
        private System.Windows.Forms.Button _btnBack;
        private System.Windows.Forms.Label _lblTitle;
        private System.Windows.Forms.Label _lblDates;
        private System.Windows.Forms.ComboBox _cbDates;
        private System.Windows.Forms.Label _lblContainers;
        private System.Windows.Forms.ComboBox _cbContainers;
        private System.Windows.Forms.Label _lblNoToken;
        private System.Windows.Forms.Label _lblPassword;
        private System.Windows.Forms.TextBox _tbPassword;
        private System.Windows.Forms.Label _lblError;
        private System.Windows.Forms.Button _btnAuthorize;
        private System.Windows.Forms.Button _btnMainKey;
        private System.Windows.Forms.Button _btnReserveKey;
        private System.Windows.Forms.Button _btnPasswordKey;
        private System.Windows.Forms.Label _lblConnection;
    }
}
