namespace StationClient.Core.MVP.Views.PrintDBO2
{
    partial class EvvetiaWindowView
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
            this._lblTitle = new System.Windows.Forms.Label();
            this._lblBold = new System.Windows.Forms.Label();
            this._lblQuestion = new System.Windows.Forms.Label();
            this._lblAdditional = new System.Windows.Forms.Label();
            this.pn_Commands = new System.Windows.Forms.Panel();
            this._btnNo = new System.Windows.Forms.Button();
            this._btnYes = new System.Windows.Forms.Button();
            this.pn_Commands.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblTitle
            // 
            this._lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this._lblTitle.Font = new System.Drawing.Font("Segoe UI", 11F);
            this._lblTitle.Location = new System.Drawing.Point(10, 10);
            this._lblTitle.Name = "_lblTitle";
            this._lblTitle.Size = new System.Drawing.Size(540, 30);
            this._lblTitle.TabIndex = 0;
            this._lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _lblBold
            // 
            this._lblBold.Dock = System.Windows.Forms.DockStyle.Top;
            this._lblBold.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this._lblBold.Location = new System.Drawing.Point(10, 40);
            this._lblBold.Name = "_lblBold";
            this._lblBold.Size = new System.Drawing.Size(540, 40);
            this._lblBold.TabIndex = 1;
            this._lblBold.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _lblQuestion
            // 
            this._lblQuestion.Dock = System.Windows.Forms.DockStyle.Top;
            this._lblQuestion.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lblQuestion.Location = new System.Drawing.Point(10, 80);
            this._lblQuestion.Name = "_lblQuestion";
            this._lblQuestion.Size = new System.Drawing.Size(540, 30);
            this._lblQuestion.TabIndex = 2;
            this._lblQuestion.Text = "ДБО№2 напечатаны корректно?";
            this._lblQuestion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _lblAdditional
            // 
            this._lblAdditional.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblAdditional.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._lblAdditional.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this._lblAdditional.Location = new System.Drawing.Point(10, 110);
            this._lblAdditional.Name = "_lblAdditional";
            this._lblAdditional.Size = new System.Drawing.Size(540, 170);
            this._lblAdditional.TabIndex = 3;
            this._lblAdditional.Visible = false;
            // 
            // pn_Commands
            // 
            this.pn_Commands.Controls.Add(this._btnYes);
            this.pn_Commands.Controls.Add(this._btnNo);
            this.pn_Commands.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pn_Commands.Location = new System.Drawing.Point(10, 280);
            this.pn_Commands.Name = "pn_Commands";
            this.pn_Commands.Size = new System.Drawing.Size(540, 40);
            this.pn_Commands.TabIndex = 4;
            // 
            // _btnNo
            // 
            this._btnNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnNo.BackColor = System.Drawing.Color.White;
            this._btnNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnNo.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnNo.Location = new System.Drawing.Point(410, 6);
            this._btnNo.Name = "_btnNo";
            this._btnNo.Size = new System.Drawing.Size(130, 30);
            this._btnNo.TabIndex = 1;
            this._btnNo.Text = "Нет, брак";
            this._btnNo.UseVisualStyleBackColor = false;
            this._btnNo.Click += new System.EventHandler(this._btnNo_Click);
            // 
            // _btnYes
            // 
            this._btnYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnYes.BackColor = System.Drawing.Color.White;
            this._btnYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnYes.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._btnYes.Location = new System.Drawing.Point(270, 6);
            this._btnYes.Name = "_btnYes";
            this._btnYes.Size = new System.Drawing.Size(130, 30);
            this._btnYes.TabIndex = 0;
            this._btnYes.Text = "Да";
            this._btnYes.UseVisualStyleBackColor = false;
            this._btnYes.Click += new System.EventHandler(this._btnYes_Click);
            // 
            // EvvetiaWindowView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._lblAdditional);
            this.Controls.Add(this._lblQuestion);
            this.Controls.Add(this._lblBold);
            this.Controls.Add(this._lblTitle);
            this.Controls.Add(this.pn_Commands);
            this.Name = "EvvetiaWindowView";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(560, 330);
            this.pn_Commands.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label _lblTitle;
        private System.Windows.Forms.Label _lblBold;
        private System.Windows.Forms.Label _lblQuestion;
        private System.Windows.Forms.Label _lblAdditional;
        private System.Windows.Forms.Panel pn_Commands;
        private System.Windows.Forms.Button _btnNo;
        private System.Windows.Forms.Button _btnYes;
    }
}
