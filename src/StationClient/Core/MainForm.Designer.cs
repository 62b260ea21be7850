namespace StationClient.Core
{
    partial class MainForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssReserveFederalPortal = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssFederalPortal = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssFullPackage = new System.Windows.Forms.ToolStripStatusLabel();
            this.ttsReserveChanelHavent = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pn_container = new System.Windows.Forms.Panel();
            this.pn_Header = new System.Windows.Forms.Panel();
            this._lblAuthorixedState = new System.Windows.Forms.Label();
            this.lblPositionAndReserve = new System.Windows.Forms.Label();
            this._lblPpe = new System.Windows.Forms.Label();
            this._lblRegion = new System.Windows.Forms.Label();
            this.statusStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pn_Header.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.tssReserveFederalPortal,
            this.tssFederalPortal,
            this.tssFullPackage,
            this.ttsReserveChanelHavent});
            this.statusStrip1.Location = new System.Drawing.Point(0, 912);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 19, 0);
            this.statusStrip1.Size = new System.Drawing.Size(1344, 26);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(185, 20);
            this.toolStripStatusLabel1.Text = "Состояние подключения:";
            // 
            // tssReserveFederalPortal
            // 
            this.tssReserveFederalPortal.Image = global::StationClient.Core.Properties.Resources.clip_16;
            this.tssReserveFederalPortal.Margin = new System.Windows.Forms.Padding(10, 3, 0, 2);
            this.tssReserveFederalPortal.Name = "tssReserveFederalPortal";
            this.tssReserveFederalPortal.Size = new System.Drawing.Size(178, 21);
            this.tssReserveFederalPortal.Text = "федеральный портал";
            this.tssReserveFederalPortal.Visible = false;
            // 
            // tssFederalPortal
            // 
            this.tssFederalPortal.Image = global::StationClient.Core.Properties.Resources.clip_16;
            this.tssFederalPortal.Margin = new System.Windows.Forms.Padding(10, 3, 0, 2);
            this.tssFederalPortal.Name = "tssFederalPortal";
            this.tssFederalPortal.Size = new System.Drawing.Size(178, 21);
            this.tssFederalPortal.Text = "федеральный портал";
            // 
            // tssFullPackage
            // 
            this.tssFullPackage.Image = global::StationClient.Core.Properties.Resources.clip_16;
            this.tssFullPackage.Margin = new System.Windows.Forms.Padding(10, 3, 0, 2);
            this.tssFullPackage.Name = "tssFullPackage";
            this.tssFullPackage.Size = new System.Drawing.Size(161, 21);
            this.tssFullPackage.Text = "Сервис выдачи ЭМ";
            this.tssFullPackage.Visible = false;
            // 
            // ttsReserveChanelHavent
            // 
            this.ttsReserveChanelHavent.ForeColor = System.Drawing.Color.Red;
            this.ttsReserveChanelHavent.Name = "ttsReserveChanelHavent";
            this.ttsReserveChanelHavent.Size = new System.Drawing.Size(211, 20);
            this.ttsReserveChanelHavent.Text = "Резервный канал отсутствует";
            this.ttsReserveChanelHavent.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pn_container);
            this.panel1.Controls.Add(this.pn_Header);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1344, 912);
            this.panel1.TabIndex = 4;
            // 
            // pn_container
            // 
            this.pn_container.BackColor = System.Drawing.Color.White;
            this.pn_container.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pn_container.Location = new System.Drawing.Point(0, 25);
            this.pn_container.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pn_container.Name = "pn_container";
            this.pn_container.Size = new System.Drawing.Size(1344, 887);
            this.pn_container.TabIndex = 6;
            // 
            // pn_Header
            // 
            this.pn_Header.Controls.Add(this._lblAuthorixedState);
            this.pn_Header.Controls.Add(this.lblPositionAndReserve);
            this.pn_Header.Controls.Add(this._lblPpe);
            this.pn_Header.Controls.Add(this._lblRegion);
            this.pn_Header.Dock = System.Windows.Forms.DockStyle.Top;
            this.pn_Header.Location = new System.Drawing.Point(0, 0);
            this.pn_Header.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pn_Header.Name = "pn_Header";
            this.pn_Header.Size = new System.Drawing.Size(1344, 25);
            this.pn_Header.TabIndex = 9;
            // 
            // _lblAuthorixedState
            // 
            this._lblAuthorixedState.AutoSize = true;
            this._lblAuthorixedState.Dock = System.Windows.Forms.DockStyle.Left;
            this._lblAuthorixedState.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._lblAuthorixedState.ForeColor = System.Drawing.Color.Black;
            this._lblAuthorixedState.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblAuthorixedState.Location = new System.Drawing.Point(406, 0);
            this._lblAuthorixedState.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblAuthorixedState.Name = "_lblAuthorixedState";
            this._lblAuthorixedState.Size = new System.Drawing.Size(109, 23);
            this._lblAuthorixedState.TabIndex = 8;
            this._lblAuthorixedState.Text = "00000000000";
            // 
            // lblPositionAndReserve
            // 
            this.lblPositionAndReserve.AutoSize = true;
            this.lblPositionAndReserve.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblPositionAndReserve.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblPositionAndReserve.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPositionAndReserve.Location = new System.Drawing.Point(249, 0);
            this.lblPositionAndReserve.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPositionAndReserve.Name = "lblPositionAndReserve";
            this.lblPositionAndReserve.Padding = new System.Windows.Forms.Padding(0, 0, 7, 0);
            this.lblPositionAndReserve.Size = new System.Drawing.Size(157, 23);
            this.lblPositionAndReserve.TabIndex = 10;
            this.lblPositionAndReserve.Text = "№ компьютера: 0";
            // 
            // _lblPpe
            // 
            this._lblPpe.AutoSize = true;
            this._lblPpe.Dock = System.Windows.Forms.DockStyle.Left;
            this._lblPpe.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._lblPpe.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblPpe.Location = new System.Drawing.Point(153, 0);
            this._lblPpe.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblPpe.Name = "_lblPpe";
            this._lblPpe.Padding = new System.Windows.Forms.Padding(0, 0, 7, 0);
            this._lblPpe.Size = new System.Drawing.Size(96, 23);
            this._lblPpe.TabIndex = 7;
            this._lblPpe.Text = "ППЭ: 0000";
            // 
            // _lblRegion
            // 
            this._lblRegion.AutoSize = true;
            this._lblRegion.Dock = System.Windows.Forms.DockStyle.Left;
            this._lblRegion.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._lblRegion.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblRegion.Location = new System.Drawing.Point(0, 0);
            this._lblRegion.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblRegion.Name = "_lblRegion";
            this._lblRegion.Padding = new System.Windows.Forms.Padding(0, 0, 7, 0);
            this._lblRegion.Size = new System.Drawing.Size(153, 23);
            this._lblRegion.TabIndex = 9;
            this._lblRegion.Text = "Регион: 00 - 2222";
            this._lblRegion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1344, 938);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MinimumSize = new System.Drawing.Size(1359, 897);
            this.Name = "MainForm";
            this.Text = "Станция авторизации";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.pn_Header.ResumeLayout(false);
            this.pn_Header.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pn_container;
        private System.Windows.Forms.Label _lblPpe;
        private System.Windows.Forms.Panel pn_Header;
        private System.Windows.Forms.Label _lblAuthorixedState;
        private System.Windows.Forms.Label _lblRegion;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel tssFederalPortal;
        private System.Windows.Forms.ToolStripStatusLabel tssReserveFederalPortal;
        private System.Windows.Forms.Label lblPositionAndReserve;
        private System.Windows.Forms.ToolStripStatusLabel ttsReserveChanelHavent;
        private System.Windows.Forms.ToolStripStatusLabel tssFullPackage;
    }
}
