namespace StationClientOge.View;

partial class MainControl
{
  /// <summary>
  /// Required designer variable.
  /// </summary>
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
    this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
    this.btnSettings = new System.Windows.Forms.Button();
    this.btnKeys = new System.Windows.Forms.Button();
    this.btnBlankUpload = new System.Windows.Forms.Button();
    this.btnActsUpload = new System.Windows.Forms.Button();
    this.btnTransferFiles = new System.Windows.Forms.Button();
    this.btnDownloadEm = new System.Windows.Forms.Button();
    this.btnFullPackages = new System.Windows.Forms.Button();
    this.btnPrintDbo2 = new System.Windows.Forms.Button();
    this.tlpButtons.SuspendLayout();
    this.SuspendLayout();
    // 
    // tlpButtons
    // 
    this.tlpButtons.ColumnCount = 2;
    this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
    this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
    this.tlpButtons.Controls.Add(this.btnSettings, 0, 0);
    this.tlpButtons.Controls.Add(this.btnKeys, 1, 0);
    this.tlpButtons.Controls.Add(this.btnBlankUpload, 0, 1);
    this.tlpButtons.Controls.Add(this.btnActsUpload, 1, 1);
    this.tlpButtons.Controls.Add(this.btnTransferFiles, 0, 2);
    this.tlpButtons.Controls.Add(this.btnDownloadEm, 1, 2);
    this.tlpButtons.Controls.Add(this.btnFullPackages, 0, 3);
    this.tlpButtons.Controls.Add(this.btnPrintDbo2, 1, 3);
    this.tlpButtons.Dock = System.Windows.Forms.DockStyle.Fill;
    this.tlpButtons.Location = new System.Drawing.Point(0, 0);
    this.tlpButtons.Name = "tlpButtons";
    this.tlpButtons.Padding = new System.Windows.Forms.Padding(40);
    this.tlpButtons.RowCount = 4;
    this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
    this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
    this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
    this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
    this.tlpButtons.Size = new System.Drawing.Size(1000, 600);
    this.tlpButtons.TabIndex = 0;
    // 
    // btnSettings
    // 
    this.btnSettings.BackColor = System.Drawing.Color.White;
    this.btnSettings.Dock = System.Windows.Forms.DockStyle.Fill;
    this.btnSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this.btnSettings.Font = new System.Drawing.Font("Segoe UI", 12F);
    this.btnSettings.Margin = new System.Windows.Forms.Padding(20);
    this.btnSettings.Name = "btnSettings";
    this.btnSettings.TabIndex = 0;
    this.btnSettings.Text = "Настройки";
    this.btnSettings.UseVisualStyleBackColor = false;
    this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
    // 
    // btnKeys
    // 
    this.btnKeys.BackColor = System.Drawing.Color.White;
    this.btnKeys.Dock = System.Windows.Forms.DockStyle.Fill;
    this.btnKeys.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this.btnKeys.Font = new System.Drawing.Font("Segoe UI", 12F);
    this.btnKeys.Margin = new System.Windows.Forms.Padding(20);
    this.btnKeys.Name = "btnKeys";
    this.btnKeys.TabIndex = 1;
    this.btnKeys.Text = "Авторизация и ключ";
    this.btnKeys.UseVisualStyleBackColor = false;
    this.btnKeys.Click += new System.EventHandler(this.btnKeys_Click);
    // 
    // btnBlankUpload
    // 
    this.btnBlankUpload.BackColor = System.Drawing.Color.White;
    this.btnBlankUpload.Dock = System.Windows.Forms.DockStyle.Fill;
    this.btnBlankUpload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this.btnBlankUpload.Font = new System.Drawing.Font("Segoe UI", 12F);
    this.btnBlankUpload.Margin = new System.Windows.Forms.Padding(20);
    this.btnBlankUpload.Name = "btnBlankUpload";
    this.btnBlankUpload.TabIndex = 2;
    this.btnBlankUpload.Text = "Передача бланков в РЦОИ";
    this.btnBlankUpload.UseVisualStyleBackColor = false;
    this.btnBlankUpload.Click += new System.EventHandler(this.btnBlankUpload_Click);
    // 
    // btnActsUpload
    // 
    this.btnActsUpload.BackColor = System.Drawing.Color.White;
    this.btnActsUpload.Dock = System.Windows.Forms.DockStyle.Fill;
    this.btnActsUpload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this.btnActsUpload.Font = new System.Drawing.Font("Segoe UI", 12F);
    this.btnActsUpload.Margin = new System.Windows.Forms.Padding(20);
    this.btnActsUpload.Name = "btnActsUpload";
    this.btnActsUpload.TabIndex = 3;
    this.btnActsUpload.Text = "Передача статусов, актов и журналов";
    this.btnActsUpload.UseVisualStyleBackColor = false;
    this.btnActsUpload.Click += new System.EventHandler(this.btnActsUpload_Click);
    // 
    // btnTransferFiles
    // 
    this.btnTransferFiles.BackColor = System.Drawing.Color.White;
    this.btnTransferFiles.Dock = System.Windows.Forms.DockStyle.Fill;
    this.btnTransferFiles.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this.btnTransferFiles.Font = new System.Drawing.Font("Segoe UI", 12F);
    this.btnTransferFiles.Margin = new System.Windows.Forms.Padding(20);
    this.btnTransferFiles.Name = "btnTransferFiles";
    this.btnTransferFiles.TabIndex = 4;
    this.btnTransferFiles.Text = "Файлы из РЦОИ";
    this.btnTransferFiles.UseVisualStyleBackColor = false;
    this.btnTransferFiles.Click += new System.EventHandler(this.btnTransferFiles_Click);
    // 
    // btnDownloadEm
    // 
    this.btnDownloadEm.BackColor = System.Drawing.Color.White;
    this.btnDownloadEm.Dock = System.Windows.Forms.DockStyle.Fill;
    this.btnDownloadEm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this.btnDownloadEm.Font = new System.Drawing.Font("Segoe UI", 12F);
    this.btnDownloadEm.Margin = new System.Windows.Forms.Padding(20);
    this.btnDownloadEm.Name = "btnDownloadEm";
    this.btnDownloadEm.TabIndex = 5;
    this.btnDownloadEm.Text = "Заявки и пакеты с ЭМ";
    this.btnDownloadEm.UseVisualStyleBackColor = false;
    this.btnDownloadEm.Click += new System.EventHandler(this.btnDownloadEm_Click);
    // 
    // btnFullPackages
    // 
    this.btnFullPackages.BackColor = System.Drawing.Color.White;
    this.btnFullPackages.Dock = System.Windows.Forms.DockStyle.Fill;
    this.btnFullPackages.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this.btnFullPackages.Font = new System.Drawing.Font("Segoe UI", 12F);
    this.btnFullPackages.Margin = new System.Windows.Forms.Padding(20);
    this.btnFullPackages.Name = "btnFullPackages";
    this.btnFullPackages.TabIndex = 6;
    this.btnFullPackages.Text = "Интернет-пакеты с ЭМ";
    this.btnFullPackages.UseVisualStyleBackColor = false;
    this.btnFullPackages.Click += new System.EventHandler(this.btnFullPackages_Click);
    // 
    // btnPrintDbo2
    // 
    this.btnPrintDbo2.BackColor = System.Drawing.Color.White;
    this.btnPrintDbo2.Dock = System.Windows.Forms.DockStyle.Fill;
    this.btnPrintDbo2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this.btnPrintDbo2.Font = new System.Drawing.Font("Segoe UI", 12F);
    this.btnPrintDbo2.Margin = new System.Windows.Forms.Padding(20);
    this.btnPrintDbo2.Name = "btnPrintDbo2";
    this.btnPrintDbo2.TabIndex = 7;
    this.btnPrintDbo2.Text = "Печать дополнительных бланков ответов №2";
    this.btnPrintDbo2.UseVisualStyleBackColor = false;
    this.btnPrintDbo2.Click += new System.EventHandler(this.btnPrintDbo2_Click);
    // 
    // MainControl
    // 
    this.BackColor = System.Drawing.Color.White;
    this.Controls.Add(this.tlpButtons);
    this.Name = "MainControl";
    this.Size = new System.Drawing.Size(1000, 600);
    this.tlpButtons.ResumeLayout(false);
    this.ResumeLayout(false);
  }

  #endregion

  private System.Windows.Forms.TableLayoutPanel tlpButtons;
  private System.Windows.Forms.Button btnSettings;
  private System.Windows.Forms.Button btnKeys;
  private System.Windows.Forms.Button btnBlankUpload;
  private System.Windows.Forms.Button btnActsUpload;
  private System.Windows.Forms.Button btnTransferFiles;
  private System.Windows.Forms.Button btnDownloadEm;
  private System.Windows.Forms.Button btnFullPackages;
  private System.Windows.Forms.Button btnPrintDbo2;
}
