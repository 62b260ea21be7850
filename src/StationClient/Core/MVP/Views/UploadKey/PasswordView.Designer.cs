namespace StationClient.Core.MVP.Views.UploadKey
{
    partial class PasswordView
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
            this._lblUser = new System.Windows.Forms.Label();
            this._lblCode = new System.Windows.Forms.Label();
            this._lblStation = new System.Windows.Forms.Label();
            this._lblHint = new System.Windows.Forms.Label();
            this._lblPassword = new System.Windows.Forms.Label();
            this._tbPassword = new System.Windows.Forms.TextBox();
            this._btnAdd = new System.Windows.Forms.Button();
            this._lblDuplicate = new System.Windows.Forms.Label();
            this._lblInternetTransfer = new System.Windows.Forms.Label();
            this._lbPasswords = new System.Windows.Forms.ListBox();
            this._btnDelete = new System.Windows.Forms.Button();
            this._btnSaveKey = new System.Windows.Forms.Button();
            this._btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _lblUser
            // 
            this._lblUser.Location = new System.Drawing.Point(20, 10);
            this._lblUser.Name = "_lblUser";
            this._lblUser.Size = new System.Drawing.Size(860, 20);
            this._lblUser.Text = "";
            this._lblUser.Visible = false;
            // 
            // _lblCode
            // 
            this._lblCode.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            this._lblCode.Location = new System.Drawing.Point(20, 35);
            this._lblCode.Name = "_lblCode";
            this._lblCode.Size = new System.Drawing.Size(860, 30);
            this._lblCode.Text = "Код станции:";
            // 
            // _lblStation
            // 
            this._lblStation.Location = new System.Drawing.Point(20, 70);
            this._lblStation.Name = "_lblStation";
            this._lblStation.Size = new System.Drawing.Size(860, 20);
            this._lblStation.Text = "";
            // 
            // _lblHint
            // 
            this._lblHint.Location = new System.Drawing.Point(20, 95);
            this._lblHint.Name = "_lblHint";
            this._lblHint.Size = new System.Drawing.Size(860, 20);
            this._lblHint.Text = "Сообщите код станции на горячую линию и введите полученные пароли.";
            // 
            // _lblPassword
            // 
            this._lblPassword.Location = new System.Drawing.Point(20, 140);
            this._lblPassword.Name = "_lblPassword";
            this._lblPassword.Size = new System.Drawing.Size(90, 20);
            this._lblPassword.Text = "Пароль";
            // 
            // _tbPassword
            // 
            this._tbPassword.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._tbPassword.Location = new System.Drawing.Point(120, 137);
            this._tbPassword.Name = "_tbPassword";
            this._tbPassword.Size = new System.Drawing.Size(250, 23);
            this._tbPassword.TabIndex = 0;
            this._tbPassword.TextChanged += new System.EventHandler(this.TbPassword_TextChanged);
            // 
            // _btnAdd
            // 
            this._btnAdd.BackColor = System.Drawing.Color.White;
            this._btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnAdd.Location = new System.Drawing.Point(380, 131);
            this._btnAdd.Name = "_btnAdd";
            this._btnAdd.Size = new System.Drawing.Size(120, 35);
            this._btnAdd.TabIndex = 1;
            this._btnAdd.Text = "Добавить";
            this._btnAdd.UseVisualStyleBackColor = false;
            this._btnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
            // 
            // _lblDuplicate
            // 
            this._lblDuplicate.ForeColor = System.Drawing.Color.Red;
            this._lblDuplicate.Location = new System.Drawing.Point(510, 140);
            this._lblDuplicate.Name = "_lblDuplicate";
            this._lblDuplicate.Size = new System.Drawing.Size(370, 20);
            this._lblDuplicate.Text = "Такой пароль уже введён";
            this._lblDuplicate.Visible = false;
            // 
            // _lblInternetTransfer
            // 
            this._lblInternetTransfer.Location = new System.Drawing.Point(20, 175);
            this._lblInternetTransfer.Name = "_lblInternetTransfer";
            this._lblInternetTransfer.Size = new System.Drawing.Size(860, 20);
            this._lblInternetTransfer.Text = "Для каждого предмета введите оба пароля: с типом «П» и с типом «О».";
            this._lblInternetTransfer.Visible = false;
            // 
            // _lbPasswords
            // 
            this._lbPasswords.IntegralHeight = false;
            this._lbPasswords.Location = new System.Drawing.Point(20, 205);
            this._lbPasswords.Name = "_lbPasswords";
            this._lbPasswords.Size = new System.Drawing.Size(480, 170);
            this._lbPasswords.TabIndex = 2;
            this._lbPasswords.SelectedIndexChanged += new System.EventHandler(this.LbPasswords_SelectedIndexChanged);
            // 
            // _btnDelete
            // 
            this._btnDelete.BackColor = System.Drawing.Color.White;
            this._btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnDelete.Location = new System.Drawing.Point(510, 205);
            this._btnDelete.Name = "_btnDelete";
            this._btnDelete.Size = new System.Drawing.Size(120, 35);
            this._btnDelete.TabIndex = 3;
            this._btnDelete.Text = "Удалить";
            this._btnDelete.UseVisualStyleBackColor = false;
            this._btnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
            // 
            // _btnSaveKey
            // 
            this._btnSaveKey.BackColor = System.Drawing.Color.White;
            this._btnSaveKey.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnSaveKey.Location = new System.Drawing.Point(20, 385);
            this._btnSaveKey.Name = "_btnSaveKey";
            this._btnSaveKey.Size = new System.Drawing.Size(200, 41);
            this._btnSaveKey.TabIndex = 4;
            this._btnSaveKey.Text = "Сформировать ключ";
            this._btnSaveKey.UseVisualStyleBackColor = false;
            this._btnSaveKey.Click += new System.EventHandler(this.BtnSaveKey_Click);
            // 
            // _btnClose
            // 
            this._btnClose.BackColor = System.Drawing.Color.White;
            this._btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnClose.Location = new System.Drawing.Point(230, 385);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(130, 41);
            this._btnClose.TabIndex = 5;
            this._btnClose.Text = "Закрыть";
            this._btnClose.UseVisualStyleBackColor = false;
            this._btnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // PasswordView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._btnClose);
            this.Controls.Add(this._btnSaveKey);
            this.Controls.Add(this._btnDelete);
            this.Controls.Add(this._lbPasswords);
            this.Controls.Add(this._lblInternetTransfer);
            this.Controls.Add(this._lblDuplicate);
            this.Controls.Add(this._btnAdd);
            this.Controls.Add(this._tbPassword);
            this.Controls.Add(this._lblPassword);
            this.Controls.Add(this._lblHint);
            this.Controls.Add(this._lblStation);
            this.Controls.Add(this._lblCode);
            this.Controls.Add(this._lblUser);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.Name = "PasswordView";
            this.Size = new System.Drawing.Size(900, 440);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label _lblUser;
        private System.Windows.Forms.Label _lblCode;
        private System.Windows.Forms.Label _lblStation;
        private System.Windows.Forms.Label _lblHint;
        private System.Windows.Forms.Label _lblPassword;
        private System.Windows.Forms.TextBox _tbPassword;
        private System.Windows.Forms.Button _btnAdd;
        private System.Windows.Forms.Label _lblDuplicate;
        private System.Windows.Forms.Label _lblInternetTransfer;
        private System.Windows.Forms.ListBox _lbPasswords;
        private System.Windows.Forms.Button _btnDelete;
        private System.Windows.Forms.Button _btnSaveKey;
        private System.Windows.Forms.Button _btnClose;
    }
}
