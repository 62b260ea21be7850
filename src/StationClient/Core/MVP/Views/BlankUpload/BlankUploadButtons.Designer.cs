namespace StationClient.Core.MVP.Views.BlankUpload
{
    partial class BlankUploadButtons
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pn_Commands = new System.Windows.Forms.Panel();
            this.bt_Voice = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnAnswers = new System.Windows.Forms.Button();
            this.panel7 = new System.Windows.Forms.Panel();
            this.btnBlanks = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.bt_start = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.bt_StopUpload = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bt_delete = new System.Windows.Forms.Button();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btRefresh = new System.Windows.Forms.Button();
            this.panel6 = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.extendControlsOgeEge1 = new Clients.Common.ContainerControls.ExtendControlsOgeEge();
            this.pn_Commands.SuspendLayout();
            this.SuspendLayout();
            // 
            // pn_Commands
            // 
            this.pn_Commands.Controls.Add(this.bt_Voice);
            this.pn_Commands.Controls.Add(this.panel3);
            this.pn_Commands.Controls.Add(this.btnAnswers);
            this.pn_Commands.Controls.Add(this.panel7);
            this.pn_Commands.Controls.Add(this.btnBlanks);
            this.pn_Commands.Controls.Add(this.panel4);
            this.pn_Commands.Controls.Add(this.bt_start);
            this.pn_Commands.Controls.Add(this.panel2);
            this.pn_Commands.Controls.Add(this.bt_StopUpload);
            this.pn_Commands.Controls.Add(this.panel1);
            this.pn_Commands.Controls.Add(this.bt_delete);
            this.pn_Commands.Controls.Add(this.panel5);
            this.pn_Commands.Controls.Add(this.btRefresh);
            this.pn_Commands.Controls.Add(this.panel6);
            this.pn_Commands.Dock = System.Windows.Forms.DockStyle.Top;
            this.pn_Commands.Location = new System.Drawing.Point(0, 0);
            this.pn_Commands.Margin = new System.Windows.Forms.Padding(4);
            this.pn_Commands.Name = "pn_Commands";
            this.pn_Commands.Size = new System.Drawing.Size(1225, 41);
            this.pn_Commands.TabIndex = 4;
            // 
            // bt_Voice
            // 
            this.bt_Voice.BackColor = System.Drawing.Color.White;
            this.bt_Voice.Dock = System.Windows.Forms.DockStyle.Right;
            this.bt_Voice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_Voice.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.bt_Voice.Image = global::StationClient.Core.Properties.Resources.UploadAudio1;
            this.bt_Voice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bt_Voice.Location = new System.Drawing.Point(307, 0);
            this.bt_Voice.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.bt_Voice.Name = "bt_Voice";
            this.bt_Voice.Size = new System.Drawing.Size(200, 41);
            this.bt_Voice.TabIndex = 16;
            this.extendControlsOgeEge1.SetTechnology(this.bt_Voice, Evvetia.Common.Configurations.UiTechnology.Ege);
            this.bt_Voice.Text = "    Аудиозаписи";
            this.bt_Voice.UseVisualStyleBackColor = false;
            this.bt_Voice.Visible = false;
            this.bt_Voice.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(507, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(32, 41);
            this.panel3.TabIndex = 8;
            // 
            // btnAnswers
            // 
            this.btnAnswers.BackColor = System.Drawing.Color.White;
            this.btnAnswers.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnAnswers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAnswers.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnAnswers.Image = global::StationClient.Core.Properties.Resources.UploadAnswers;
            this.btnAnswers.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAnswers.Location = new System.Drawing.Point(539, 0);
            this.btnAnswers.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.btnAnswers.Name = "btnAnswers";
            this.btnAnswers.Size = new System.Drawing.Size(200, 41);
            this.btnAnswers.TabIndex = 20;
            this.btnAnswers.Text = "     Аудиоответы";
            this.btnAnswers.UseVisualStyleBackColor = false;
            this.btnAnswers.Click += new System.EventHandler(this.btnAnswers_Click);
            // 
            // panel7
            // 
            this.panel7.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel7.Location = new System.Drawing.Point(739, 0);
            this.panel7.Margin = new System.Windows.Forms.Padding(4);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(32, 41);
            this.panel7.TabIndex = 21;
            // 
            // btnBlanks
            // 
            this.btnBlanks.BackColor = System.Drawing.Color.White;
            this.btnBlanks.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnBlanks.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBlanks.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnBlanks.Image = global::StationClient.Core.Properties.Resources.UploadBlanks;
            this.btnBlanks.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBlanks.Location = new System.Drawing.Point(771, 0);
            this.btnBlanks.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.btnBlanks.Name = "btnBlanks";
            this.btnBlanks.Size = new System.Drawing.Size(200, 41);
            this.btnBlanks.TabIndex = 6;
            this.btnBlanks.Text = "Бланки";
            this.btnBlanks.UseVisualStyleBackColor = false;
            this.btnBlanks.Click += new System.EventHandler(this.btnBlanks_Click);
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel4.Location = new System.Drawing.Point(971, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(32, 41);
            this.panel4.TabIndex = 15;
            // 
            // bt_start
            // 
            this.bt_start.BackColor = System.Drawing.Color.White;
            this.bt_start.Dock = System.Windows.Forms.DockStyle.Right;
            this.bt_start.Enabled = false;
            this.bt_start.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_start.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.bt_start.Image = global::StationClient.Core.Properties.Resources.play_circle2;
            this.bt_start.Location = new System.Drawing.Point(1003, 0);
            this.bt_start.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.bt_start.Name = "bt_start";
            this.bt_start.Size = new System.Drawing.Size(44, 41);
            this.bt_start.TabIndex = 14;
            this.toolTip1.SetToolTip(this.bt_start, "Возобновить загрузку");
            this.bt_start.UseVisualStyleBackColor = false;
            this.bt_start.Click += new System.EventHandler(this.bt_start_Click);
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(1047, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(13, 41);
            this.panel2.TabIndex = 11;
            // 
            // bt_StopUpload
            // 
            this.bt_StopUpload.BackColor = System.Drawing.Color.White;
            this.bt_StopUpload.Dock = System.Windows.Forms.DockStyle.Right;
            this.bt_StopUpload.Enabled = false;
            this.bt_StopUpload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_StopUpload.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.bt_StopUpload.Image = global::StationClient.Core.Properties.Resources.pause2;
            this.bt_StopUpload.Location = new System.Drawing.Point(1060, 0);
            this.bt_StopUpload.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.bt_StopUpload.Name = "bt_StopUpload";
            this.bt_StopUpload.Size = new System.Drawing.Size(44, 41);
            this.bt_StopUpload.TabIndex = 10;
            this.toolTip1.SetToolTip(this.bt_StopUpload, "Приостановить загрузку");
            this.bt_StopUpload.UseVisualStyleBackColor = false;
            this.bt_StopUpload.Click += new System.EventHandler(this.bt_StopUpload_Click);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(1104, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(13, 41);
            this.panel1.TabIndex = 13;
            // 
            // bt_delete
            // 
            this.bt_delete.BackColor = System.Drawing.Color.White;
            this.bt_delete.Dock = System.Windows.Forms.DockStyle.Right;
            this.bt_delete.Enabled = false;
            this.bt_delete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_delete.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.bt_delete.Image = global::StationClient.Core.Properties.Resources.deleteFiles3;
            this.bt_delete.Location = new System.Drawing.Point(1117, 0);
            this.bt_delete.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.bt_delete.Name = "bt_delete";
            this.bt_delete.Size = new System.Drawing.Size(44, 41);
            this.bt_delete.TabIndex = 12;
            this.toolTip1.SetToolTip(this.bt_delete, "Удалить файлы");
            this.bt_delete.UseVisualStyleBackColor = false;
            this.bt_delete.Click += new System.EventHandler(this.bt_delete_Click);
            // 
            // panel5
            // 
            this.panel5.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel5.Location = new System.Drawing.Point(1161, 0);
            this.panel5.Margin = new System.Windows.Forms.Padding(4);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(13, 41);
            this.panel5.TabIndex = 18;
            // 
            // btRefresh
            // 
            this.btRefresh.BackColor = System.Drawing.Color.White;
            this.btRefresh.Dock = System.Windows.Forms.DockStyle.Right;
            this.btRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btRefresh.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btRefresh.Image = global::StationClient.Core.Properties.Resources.reload_32;
            this.btRefresh.Location = new System.Drawing.Point(1174, 0);
            this.btRefresh.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.btRefresh.Name = "btRefresh";
            this.btRefresh.Size = new System.Drawing.Size(44, 41);
            this.btRefresh.TabIndex = 17;
            this.toolTip1.SetToolTip(this.btRefresh, "Обновить");
            this.btRefresh.UseVisualStyleBackColor = false;
            this.btRefresh.Click += new System.EventHandler(this.btRefresh_Click);
            // 
            // panel6
            // 
            this.panel6.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel6.Location = new System.Drawing.Point(1218, 0);
            this.panel6.Margin = new System.Windows.Forms.Padding(4);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(7, 41);
            this.panel6.TabIndex = 19;
            // 
            // BlankUploadButtons
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pn_Commands);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "BlankUploadButtons";
            this.Size = new System.Drawing.Size(1225, 41);
            this.pn_Commands.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pn_Commands;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnBlanks;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button bt_StopUpload;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button bt_delete;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button bt_start;
        private System.Windows.Forms.Button bt_Voice;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button btRefresh;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Button btnAnswers;
        private System.Windows.Forms.Panel panel7;
        private Clients.Common.ContainerControls.ExtendControlsOgeEge extendControlsOgeEge1;
    }
}
