/*
 * Modal password prompt shown over a native window given by its handle. The same instance can be
 * asked repeatedly, and each call resets the password box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evvetia.Common.Helper;
using Evvetia.Crypto.UI;

namespace Evvetia.Crypto.WinForm.UI
{
    /// <summary>
    /// Password of a token: OK (Enter) gives the entered password, Cancel (Esc) gives null.
    /// </summary>
    public class LogInForm : Form, ILogin
    {
        private IContainer components;
        private Label lblTitle;
        private Label lblToken;
        private TextBox tbPassword;
        private Button btnOk;
        private Button btnCancel;

        public LogInForm()
        {
            InitializeComponent();
        }

        public string AskPassword(IntPtr owner, string tokenName)
        {
            lblToken.Text = tokenName;
            // ShowDialog hides the form rather than disposing it, so without clearing, the
            // previous call's password would still be in the box.
            tbPassword.Text = string.Empty;
            // Closing through the title bar also yields DialogResult.Cancel and therefore null.
            return ShowDialog(new WindowWrapper(owner)) == DialogResult.OK ? tbPassword.Text : null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblTitle = new Label();
            lblToken = new Label();
            tbPassword = new TextBox();
            btnOk = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // lblTitle
            // 
            lblTitle.AutoSize = true;
            lblTitle.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 204);
            lblTitle.Location = new Point(13, 13);
            lblTitle.Name = "lblTitle";
            lblTitle.TabIndex = 0;
            lblTitle.Text = "Введите пароль к токену:";
            // 
            // lblToken
            // 
            lblToken.AutoEllipsis = true;
            lblToken.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 204);
            lblToken.Location = new Point(13, 36);
            lblToken.Name = "lblToken";
            lblToken.Size = new Size(344, 20);
            lblToken.TabIndex = 1;
            // 
            // tbPassword
            // 
            tbPassword.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 204);
            tbPassword.Location = new Point(16, 64);
            tbPassword.Name = "tbPassword";
            tbPassword.Size = new Size(341, 23);
            tbPassword.TabIndex = 2;
            tbPassword.UseSystemPasswordChar = true;
            // 
            // btnOk
            // 
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.DialogResult = DialogResult.OK;
            btnOk.FlatStyle = FlatStyle.Flat;
            btnOk.Location = new Point(121, 103);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(115, 28);
            btnOk.TabIndex = 3;
            btnOk.Text = "ОК";
            btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.Location = new Point(242, 103);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(115, 28);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "Отмена";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // LogInForm
            // 
            AcceptButton = btnOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(370, 144);
            Controls.Add(lblTitle);
            Controls.Add(lblToken);
            Controls.Add(tbPassword);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LogInForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Токен ОГЭ";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
