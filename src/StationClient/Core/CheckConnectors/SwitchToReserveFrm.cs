/*
 * Modal dialog asking whether to keep retrying the main portal or switch to the reserve one. The
 * two-argument constructor fills the message with both server names. Closing returns Yes for
 * switching and No for waiting, and with no control box the buttons are the only way out.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using StationClient.Core.Properties;

namespace StationClient.Core.CheckConnectors
{
	public class SwitchToReserveFrm : Form
	{
		private IContainer components;
		private Label label2;
		private Panel panel1;
		private Label lblInfo;
		private PictureBox pictureBox1;
		private Button btnSwitchToReserve;
		private Button btnWait;

		string message = "Отсутствует соединение с основным федеральным порталом ({0}).\n\rДля продолжения попыток соединения нажмите \"Продолжить\".\n\rДля переключения на резервный федеральный портал ({1})\nнажмите \"Переключиться\".";

		public SwitchToReserveFrm()
		{
			InitializeComponent();
		}

		public SwitchToReserveFrm(string mainServer, string reserveServer) : this()
		{
			// Relies on this() having run InitializeComponent so that lblInfo exists, and
			// overwrites its designer text. The message placeholders take the main server ({0})
			// and then the reserve server ({1}).
			lblInfo.Text = string.Format(message, mainServer, reserveServer);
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
			label2 = new Label();
			panel1 = new Panel();
			lblInfo = new Label();
			pictureBox1 = new PictureBox();
			btnSwitchToReserve = new Button();
			btnWait = new Button();
			panel1.SuspendLayout();
			((ISupportInitialize)pictureBox1).BeginInit();
			SuspendLayout();
			// 
			// label2
			// 
			label2.Dock = DockStyle.Top;
			label2.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 204);
			label2.ForeColor = SystemColors.ControlDarkDark;
			label2.Location = new Point(10, 90);
			label2.Name = "label2";
			label2.Size = new Size(639, 31);
			label2.TabIndex = 6;
			label2.Text = "Переключение на основной федеральный портал будет выполнено автоматически при восстановлении подключения.\r\n";
			// 
			// panel1
			// 
			panel1.AutoSize = true;
			panel1.Controls.Add(lblInfo);
			panel1.Controls.Add(pictureBox1);
			panel1.Dock = DockStyle.Top;
			panel1.Location = new Point(10, 10);
			panel1.MinimumSize = new Size(0, 80);
			panel1.Name = "panel1";
			panel1.Size = new Size(639, 80);
			panel1.TabIndex = 9;
			// 
			// lblInfo
			// 
			lblInfo.Dock = DockStyle.Fill;
			lblInfo.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 204);
			lblInfo.Location = new Point(80, 0);
			lblInfo.Margin = new Padding(10);
			lblInfo.Name = "lblInfo";
			lblInfo.Size = new Size(559, 80);
			lblInfo.TabIndex = 0;
			lblInfo.Text = "Отсутствует соединение с основным федеральным порталом: <адрес>.\r\nДля ожидания соединения нажмите \"Продолжить\".\r\nДля переключения на резервный федеральный портал нажмите \"Переключить\"";
			// 
			// pictureBox1
			// 
			pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
			pictureBox1.Dock = DockStyle.Left;
			pictureBox1.ErrorImage = Resources.Error;
			pictureBox1.Image = Resources.Error;
			pictureBox1.InitialImage = Resources.Error;
			pictureBox1.Location = new Point(0, 0);
			pictureBox1.MinimumSize = new Size(80, 80);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new Size(80, 80);
			pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
			pictureBox1.TabIndex = 4;
			pictureBox1.TabStop = false;
			// 
			// btnSwitchToReserve
			// 
			btnSwitchToReserve.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnSwitchToReserve.DialogResult = DialogResult.Yes;
			btnSwitchToReserve.FlatStyle = FlatStyle.Flat;
			btnSwitchToReserve.Location = new Point(531, 133);
			btnSwitchToReserve.Name = "btnSwitchToReserve";
			btnSwitchToReserve.Size = new Size(115, 28);
			btnSwitchToReserve.TabIndex = 8;
			btnSwitchToReserve.Text = "Переключиться";
			btnSwitchToReserve.UseVisualStyleBackColor = true;
			// 
			// btnWait
			// 
			btnWait.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnWait.DialogResult = DialogResult.No;
			btnWait.FlatStyle = FlatStyle.Flat;
			btnWait.Location = new Point(410, 133);
			btnWait.Name = "btnWait";
			btnWait.Size = new Size(115, 28);
			btnWait.TabIndex = 7;
			btnWait.Text = "Продолжить";
			btnWait.UseVisualStyleBackColor = true;
			// 
			// SwitchToReserveFrm
			// 
			AcceptButton = btnSwitchToReserve;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btnWait;
			ClientSize = new Size(659, 174);
			ControlBox = false;
			Controls.Add(label2);
			Controls.Add(panel1);
			Controls.Add(btnSwitchToReserve);
			Controls.Add(btnWait);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			Name = "SwitchToReserveFrm";
			Padding = new Padding(10);
			ShowIcon = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Соединение с федеральным порталом отсутствует";
			TopMost = true;
			panel1.ResumeLayout(false);
			((ISupportInitialize)pictureBox1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		private delegate DialogResult InvokeDelegate(Form parent);
	}
}
