namespace StationClient.Core.MVP.Views.DownloadEm
{
    partial class InvoiceCreator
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this._cbExam = new UICommon.BorderControls.ComboBoxWithBorder();
            this._lblNoExams = new System.Windows.Forms.Label();
            this._cbType = new UICommon.BorderControls.ComboBoxWithBorder();
            this._nud5 = new System.Windows.Forms.NumericUpDown();
            this._nud15 = new System.Windows.Forms.NumericUpDown();
            this._tbPhone = new System.Windows.Forms.TextBox();
            this._tbEmail = new System.Windows.Forms.TextBox();
            this._tbComment = new System.Windows.Forms.TextBox();
            this.pn_Commands = new System.Windows.Forms.Panel();
            this._btnOk = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._nud5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nud15)).BeginInit();
            this.pn_Commands.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Экзамен:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 75);
            this.label2.Name = "label2";
            this.label2.TabIndex = 1;
            this.label2.Text = "Вид заявки:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 135);
            this.label3.Name = "label3";
            this.label3.TabIndex = 2;
            this.label3.Text = "Пакетов по 5 ИК:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 165);
            this.label4.Name = "label4";
            this.label4.TabIndex = 3;
            this.label4.Text = "Пакетов по 15 ИК:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 205);
            this.label5.Name = "label5";
            this.label5.TabIndex = 4;
            this.label5.Text = "Телефон ППЭ:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 235);
            this.label6.Name = "label6";
            this.label6.TabIndex = 5;
            this.label6.Text = "Электронная почта ППЭ:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 265);
            this.label7.Name = "label7";
            this.label7.TabIndex = 6;
            this.label7.Text = "Комментарий:";
            // 
            // _cbExam
            // 
            this._cbExam.Location = new System.Drawing.Point(170, 12);
            this._cbExam.Name = "_cbExam";
            this._cbExam.Size = new System.Drawing.Size(610, 23);
            this._cbExam.TabIndex = 7;
            this._cbExam.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbExam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbExam.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cbExam.FormattingEnabled = true;
            this._cbExam.SelectedIndexChanged += new System.EventHandler(this.Changed);
            // 
            // _lblNoExams
            // 
            this._lblNoExams.AutoSize = true;
            this._lblNoExams.ForeColor = System.Drawing.Color.Red;
            this._lblNoExams.Location = new System.Drawing.Point(170, 40);
            this._lblNoExams.Name = "_lblNoExams";
            this._lblNoExams.TabIndex = 8;
            this._lblNoExams.Text = "На выбранную дату экзаменов нет";
            // 
            // _cbType
            // 
            this._cbType.Location = new System.Drawing.Point(170, 72);
            this._cbType.Name = "_cbType";
            this._cbType.Size = new System.Drawing.Size(610, 23);
            this._cbType.TabIndex = 9;
            this._cbType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cbType.FormattingEnabled = true;
            this._cbType.SelectedIndexChanged += new System.EventHandler(this.Changed);
            // 
            // _nud5
            // 
            this._nud5.Location = new System.Drawing.Point(170, 132);
            this._nud5.Name = "_nud5";
            this._nud5.Size = new System.Drawing.Size(80, 23);
            this._nud5.TabIndex = 10;
            this._nud5.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this._nud5.ValueChanged += new System.EventHandler(this.Changed);
            // 
            // _nud15
            // 
            this._nud15.Location = new System.Drawing.Point(170, 162);
            this._nud15.Name = "_nud15";
            this._nud15.Size = new System.Drawing.Size(80, 23);
            this._nud15.TabIndex = 11;
            this._nud15.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this._nud15.ValueChanged += new System.EventHandler(this.Changed);
            // 
            // _tbPhone
            // 
            this._tbPhone.Location = new System.Drawing.Point(170, 202);
            this._tbPhone.Name = "_tbPhone";
            this._tbPhone.Size = new System.Drawing.Size(300, 23);
            this._tbPhone.TabIndex = 12;
            // 
            // _tbEmail
            // 
            this._tbEmail.Location = new System.Drawing.Point(170, 232);
            this._tbEmail.Name = "_tbEmail";
            this._tbEmail.Size = new System.Drawing.Size(300, 23);
            this._tbEmail.TabIndex = 13;
            // 
            // _tbComment
            // 
            this._tbComment.Location = new System.Drawing.Point(170, 262);
            this._tbComment.Name = "_tbComment";
            this._tbComment.Size = new System.Drawing.Size(610, 120);
            this._tbComment.TabIndex = 14;
            this._tbComment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbComment.Multiline = true;
            // 
            // pn_Commands
            // 
            this.pn_Commands.Controls.Add(this._btnOk);
            this.pn_Commands.Controls.Add(this._btnCancel);
            this.pn_Commands.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pn_Commands.Location = new System.Drawing.Point(0, 407);
            this.pn_Commands.Name = "pn_Commands";
            this.pn_Commands.Padding = new System.Windows.Forms.Padding(6);
            this.pn_Commands.Size = new System.Drawing.Size(800, 45);
            this.pn_Commands.TabIndex = 30;
            // 
            // _btnOk
            // 
            this._btnOk.BackColor = System.Drawing.Color.White;
            this._btnOk.Dock = System.Windows.Forms.DockStyle.Right;
            this._btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnOk.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnOk.Image = global::StationClient.Core.Properties.Resources.Ok_24;
            this._btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnOk.Location = new System.Drawing.Point(534, 6);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(130, 33);
            this._btnOk.TabIndex = 0;
            this._btnOk.Text = "     Создать";
            this._btnOk.UseVisualStyleBackColor = false;
            this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.BackColor = System.Drawing.Color.White;
            this._btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnCancel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnCancel.Image = global::StationClient.Core.Properties.Resources.redCross_24;
            this._btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnCancel.Location = new System.Drawing.Point(664, 6);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(130, 33);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "Отмена";
            this._btnCancel.UseVisualStyleBackColor = false;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // InvoiceCreator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this._cbExam);
            this.Controls.Add(this._lblNoExams);
            this.Controls.Add(this._cbType);
            this.Controls.Add(this._nud5);
            this.Controls.Add(this._nud15);
            this.Controls.Add(this._tbPhone);
            this.Controls.Add(this._tbEmail);
            this.Controls.Add(this._tbComment);
            this.Controls.Add(this.pn_Commands);
            this.Name = "InvoiceCreator";
            this.Size = new System.Drawing.Size(800, 452);
            ((System.ComponentModel.ISupportInitialize)(this._nud5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nud15)).EndInit();
            this.pn_Commands.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private UICommon.BorderControls.ComboBoxWithBorder _cbExam;
        private System.Windows.Forms.Label _lblNoExams;
        private UICommon.BorderControls.ComboBoxWithBorder _cbType;
        private System.Windows.Forms.NumericUpDown _nud5;
        private System.Windows.Forms.NumericUpDown _nud15;
        private System.Windows.Forms.TextBox _tbPhone;
        private System.Windows.Forms.TextBox _tbEmail;
        private System.Windows.Forms.TextBox _tbComment;
        private System.Windows.Forms.Panel pn_Commands;
        private System.Windows.Forms.Button _btnOk;
        private System.Windows.Forms.Button _btnCancel;
    }
}
