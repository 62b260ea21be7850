namespace StationClient.Core.CheckConnectors.MVP.Views
{
    partial class ReserveModeRequestView
    {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnWait = new System.Windows.Forms.Button();
            this.btnSwitchToReserve = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInfo.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblInfo.Location = new System.Drawing.Point(80, 0);
            this.lblInfo.Margin = new System.Windows.Forms.Padding(10);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(492, 80);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Отсутствует соединение с основным федеральным порталом: <адрес>.\r\nДля продолжения " +
    "попыток соединения нажмите \"Продолжить\".\r\nДля переключения на резервный федерал" +
    "ьный портал нажмите \"Переключить\"";
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label2.Location = new System.Drawing.Point(10, 90);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(572, 31);
            this.label2.TabIndex = 1;
            this.label2.Text = "Переключение на основной федеральный портал будет выполнено автоматически при в" +
    "осстановлении подключения.\r\n";
            // 
            // btnWait
            // 
            this.btnWait.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnWait.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWait.Location = new System.Drawing.Point(346, 133);
            this.btnWait.Name = "btnWait";
            this.btnWait.Size = new System.Drawing.Size(115, 28);
            this.btnWait.TabIndex = 2;
            this.btnWait.Text = "Продолжить";
            this.btnWait.UseVisualStyleBackColor = true;
            this.btnWait.Click += new System.EventHandler(this.btnWait_Click);
            // 
            // btnSwitchToReserve
            // 
            this.btnSwitchToReserve.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSwitchToReserve.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSwitchToReserve.Location = new System.Drawing.Point(467, 133);
            this.btnSwitchToReserve.Name = "btnSwitchToReserve";
            this.btnSwitchToReserve.Size = new System.Drawing.Size(115, 28);
            this.btnSwitchToReserve.TabIndex = 3;
            this.btnSwitchToReserve.Text = "Переключиться";
            this.btnSwitchToReserve.UseVisualStyleBackColor = true;
            this.btnSwitchToReserve.Click += new System.EventHandler(this.btnSwitchToReserve_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.ErrorImage = global::StationClient.Core.Properties.Resources.Error;
            this.pictureBox1.Image = global::StationClient.Core.Properties.Resources.Error;
            this.pictureBox1.InitialImage = global::StationClient.Core.Properties.Resources.Error;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.MinimumSize = new System.Drawing.Size(80, 80);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(80, 80);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.lblInfo);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(10, 10);
            this.panel1.MinimumSize = new System.Drawing.Size(0, 80);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(572, 80);
            this.panel1.TabIndex = 5;
            // 
            // ReserveModeRequestView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnSwitchToReserve);
            this.Controls.Add(this.btnWait);
            this.Name = "ReserveModeRequestView";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(592, 171);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnWait;
        private System.Windows.Forms.Button btnSwitchToReserve;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private string message = "Отсутствует соединение с основным федеральным порталом ({0}).\n\r" +
                    "Для продолжения попыток соединения нажмите \"Продолжить\".\n\r" +
                    "Для переключения на резервный федеральный портал ({1}) нажмите \"Переключить\"";
    }
}
