namespace StationClient.Core.MVP.Views.Settings
{
    partial class SettingsOgeView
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
            this.gbStation = new System.Windows.Forms.GroupBox();
            this.lblRegion = new System.Windows.Forms.Label();
            this.cbRegion = new System.Windows.Forms.ComboBox();
            this.lblStationCode = new System.Windows.Forms.Label();
            this.tbStationCode = new System.Windows.Forms.TextBox();
            this.lblPosition = new System.Windows.Forms.Label();
            this.tbPosition = new System.Windows.Forms.TextBox();
            this.chkIsReserve = new System.Windows.Forms.CheckBox();
            this.lblAuthorized = new System.Windows.Forms.Label();
            this.gbFederal = new System.Windows.Forms.GroupBox();
            this.lblWave = new System.Windows.Forms.Label();
            this.cbWave = new System.Windows.Forms.ComboBox();
            this.lblAttemptCount = new System.Windows.Forms.Label();
            this.nudAttemptCount = new System.Windows.Forms.NumericUpDown();
            this.lblFederalAdress = new System.Windows.Forms.Label();
            this.tbFederalAdress = new System.Windows.Forms.TextBox();
            this.btnCheckFederal = new System.Windows.Forms.Button();
            this.lblFederalState = new System.Windows.Forms.Label();
            this.lblReserveFederalAddress = new System.Windows.Forms.Label();
            this.tbReserveFederalAddress = new System.Windows.Forms.TextBox();
            this.btnCheckReserveFederal = new System.Windows.Forms.Button();
            this.lblReserveFederalState = new System.Windows.Forms.Label();
            this.lblFullPackageUrl = new System.Windows.Forms.Label();
            this.tbFullPackageUrl = new System.Windows.Forms.TextBox();
            this.btnCheckFullPackage = new System.Windows.Forms.Button();
            this.lblFullPackageState = new System.Windows.Forms.Label();
            this.lblMainChannel = new System.Windows.Forms.Label();
            this.cbMainChannel = new System.Windows.Forms.ComboBox();
            this.lblReserveChannel = new System.Windows.Forms.Label();
            this.cbReserveChannel = new System.Windows.Forms.ComboBox();
            this.lblFederalError = new System.Windows.Forms.Label();
            this.gbRegion = new System.Windows.Forms.GroupBox();
            this.lblRegionAdress = new System.Windows.Forms.Label();
            this.tbRegionAdress = new System.Windows.Forms.TextBox();
            this.btnCheckRegion = new System.Windows.Forms.Button();
            this.lblRegionState = new System.Windows.Forms.Label();
            this.btnGetSettings = new System.Windows.Forms.Button();
            this.lblRegionAdressReceiveDate = new System.Windows.Forms.Label();
            this.btnGetCertificate = new System.Windows.Forms.Button();
            this.lblCertificatesReceiveDate = new System.Windows.Forms.Label();
            this.lblRegionError = new System.Windows.Forms.Label();
            this.gbProxy = new System.Windows.Forms.GroupBox();
            this.chkUseProxy = new System.Windows.Forms.CheckBox();
            this.lblProxyLogin = new System.Windows.Forms.Label();
            this.tbProxyLogin = new System.Windows.Forms.TextBox();
            this.lblProxyPassword = new System.Windows.Forms.Label();
            this.tbProxyPassword = new System.Windows.Forms.TextBox();
            this.gbToken = new System.Windows.Forms.GroupBox();
            this.lblTokenFile = new System.Windows.Forms.Label();
            this.lblTokenState = new System.Windows.Forms.Label();
            this.btnLoadToken = new System.Windows.Forms.Button();
            this.btnDeleteToken = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.gbStation.SuspendLayout();
            this.gbFederal.SuspendLayout();
            this.gbRegion.SuspendLayout();
            this.gbProxy.SuspendLayout();
            this.gbToken.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAttemptCount)).BeginInit();
            this.SuspendLayout();
            // 
            // gbStation
            // 
            this.gbStation.Controls.Add(this.lblRegion);
            this.gbStation.Controls.Add(this.cbRegion);
            this.gbStation.Controls.Add(this.lblStationCode);
            this.gbStation.Controls.Add(this.tbStationCode);
            this.gbStation.Controls.Add(this.lblPosition);
            this.gbStation.Controls.Add(this.tbPosition);
            this.gbStation.Controls.Add(this.chkIsReserve);
            this.gbStation.Controls.Add(this.lblAuthorized);
            this.gbStation.Location = new System.Drawing.Point(10, 10);
            this.gbStation.Name = "gbStation";
            this.gbStation.Size = new System.Drawing.Size(860, 85);
            this.gbStation.TabIndex = 0;
            this.gbStation.Text = "Станция";
            // 
            // lblRegion
            // 
            this.lblRegion.Location = new System.Drawing.Point(10, 22);
            this.lblRegion.Name = "lblRegion";
            this.lblRegion.Size = new System.Drawing.Size(60, 23);
            this.lblRegion.TabIndex = 0;
            this.lblRegion.Text = "Регион";
            this.lblRegion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbRegion
            // 
            this.cbRegion.Location = new System.Drawing.Point(70, 22);
            this.cbRegion.Name = "cbRegion";
            this.cbRegion.Size = new System.Drawing.Size(260, 23);
            this.cbRegion.TabIndex = 1;
            this.cbRegion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblStationCode
            // 
            this.lblStationCode.Location = new System.Drawing.Point(345, 22);
            this.lblStationCode.Name = "lblStationCode";
            this.lblStationCode.Size = new System.Drawing.Size(65, 23);
            this.lblStationCode.TabIndex = 2;
            this.lblStationCode.Text = "Код ППЭ";
            this.lblStationCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbStationCode
            // 
            this.tbStationCode.Location = new System.Drawing.Point(410, 22);
            this.tbStationCode.Name = "tbStationCode";
            this.tbStationCode.Size = new System.Drawing.Size(70, 23);
            this.tbStationCode.TabIndex = 3;
            this.tbStationCode.MaxLength = 6;
            // 
            // lblPosition
            // 
            this.lblPosition.Location = new System.Drawing.Point(495, 22);
            this.lblPosition.Name = "lblPosition";
            this.lblPosition.Size = new System.Drawing.Size(95, 23);
            this.lblPosition.TabIndex = 4;
            this.lblPosition.Text = "№ компьютера";
            this.lblPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPosition
            // 
            this.tbPosition.Location = new System.Drawing.Point(590, 22);
            this.tbPosition.Name = "tbPosition";
            this.tbPosition.Size = new System.Drawing.Size(50, 23);
            this.tbPosition.TabIndex = 5;
            this.tbPosition.MaxLength = 3;
            // 
            // chkIsReserve
            // 
            this.chkIsReserve.Location = new System.Drawing.Point(655, 22);
            this.chkIsReserve.Name = "chkIsReserve";
            this.chkIsReserve.Size = new System.Drawing.Size(195, 23);
            this.chkIsReserve.TabIndex = 6;
            this.chkIsReserve.Text = "Резервная станция";
            this.chkIsReserve.UseVisualStyleBackColor = true;
            // 
            // lblAuthorized
            // 
            this.lblAuthorized.Location = new System.Drawing.Point(10, 52);
            this.lblAuthorized.Name = "lblAuthorized";
            this.lblAuthorized.Size = new System.Drawing.Size(840, 23);
            this.lblAuthorized.TabIndex = 7;
            this.lblAuthorized.Text = "";
            this.lblAuthorized.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbFederal
            // 
            this.gbFederal.Controls.Add(this.lblWave);
            this.gbFederal.Controls.Add(this.cbWave);
            this.gbFederal.Controls.Add(this.lblAttemptCount);
            this.gbFederal.Controls.Add(this.nudAttemptCount);
            this.gbFederal.Controls.Add(this.lblFederalAdress);
            this.gbFederal.Controls.Add(this.tbFederalAdress);
            this.gbFederal.Controls.Add(this.btnCheckFederal);
            this.gbFederal.Controls.Add(this.lblFederalState);
            this.gbFederal.Controls.Add(this.lblReserveFederalAddress);
            this.gbFederal.Controls.Add(this.tbReserveFederalAddress);
            this.gbFederal.Controls.Add(this.btnCheckReserveFederal);
            this.gbFederal.Controls.Add(this.lblReserveFederalState);
            this.gbFederal.Controls.Add(this.lblFullPackageUrl);
            this.gbFederal.Controls.Add(this.tbFullPackageUrl);
            this.gbFederal.Controls.Add(this.btnCheckFullPackage);
            this.gbFederal.Controls.Add(this.lblFullPackageState);
            this.gbFederal.Controls.Add(this.lblMainChannel);
            this.gbFederal.Controls.Add(this.cbMainChannel);
            this.gbFederal.Controls.Add(this.lblReserveChannel);
            this.gbFederal.Controls.Add(this.cbReserveChannel);
            this.gbFederal.Controls.Add(this.lblFederalError);
            this.gbFederal.Location = new System.Drawing.Point(10, 100);
            this.gbFederal.Name = "gbFederal";
            this.gbFederal.Size = new System.Drawing.Size(860, 215);
            this.gbFederal.TabIndex = 1;
            this.gbFederal.Text = "Федеральный портал";
            // 
            // lblWave
            // 
            this.lblWave.Location = new System.Drawing.Point(10, 22);
            this.lblWave.Name = "lblWave";
            this.lblWave.Size = new System.Drawing.Size(150, 23);
            this.lblWave.TabIndex = 0;
            this.lblWave.Text = "Этап";
            this.lblWave.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbWave
            // 
            this.cbWave.Location = new System.Drawing.Point(160, 22);
            this.cbWave.Name = "cbWave";
            this.cbWave.Size = new System.Drawing.Size(200, 23);
            this.cbWave.TabIndex = 1;
            this.cbWave.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblAttemptCount
            // 
            this.lblAttemptCount.Location = new System.Drawing.Point(400, 22);
            this.lblAttemptCount.Name = "lblAttemptCount";
            this.lblAttemptCount.Size = new System.Drawing.Size(160, 23);
            this.lblAttemptCount.TabIndex = 2;
            this.lblAttemptCount.Text = "Попыток подключения";
            this.lblAttemptCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudAttemptCount
            // 
            this.nudAttemptCount.Location = new System.Drawing.Point(570, 22);
            this.nudAttemptCount.Name = "nudAttemptCount";
            this.nudAttemptCount.Size = new System.Drawing.Size(60, 23);
            this.nudAttemptCount.TabIndex = 3;
            this.nudAttemptCount.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // lblFederalAdress
            // 
            this.lblFederalAdress.Location = new System.Drawing.Point(10, 52);
            this.lblFederalAdress.Name = "lblFederalAdress";
            this.lblFederalAdress.Size = new System.Drawing.Size(150, 23);
            this.lblFederalAdress.TabIndex = 4;
            this.lblFederalAdress.Text = "Адрес портала";
            this.lblFederalAdress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbFederalAdress
            // 
            this.tbFederalAdress.Location = new System.Drawing.Point(160, 52);
            this.tbFederalAdress.Name = "tbFederalAdress";
            this.tbFederalAdress.Size = new System.Drawing.Size(400, 23);
            this.tbFederalAdress.TabIndex = 5;
            // 
            // btnCheckFederal
            // 
            this.btnCheckFederal.Location = new System.Drawing.Point(570, 51);
            this.btnCheckFederal.Name = "btnCheckFederal";
            this.btnCheckFederal.Size = new System.Drawing.Size(100, 25);
            this.btnCheckFederal.TabIndex = 6;
            this.btnCheckFederal.Text = "Проверить";
            this.btnCheckFederal.UseVisualStyleBackColor = true;
            // 
            // lblFederalState
            // 
            this.lblFederalState.Location = new System.Drawing.Point(680, 52);
            this.lblFederalState.Name = "lblFederalState";
            this.lblFederalState.Size = new System.Drawing.Size(170, 23);
            this.lblFederalState.TabIndex = 7;
            this.lblFederalState.Text = "";
            this.lblFederalState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblReserveFederalAddress
            // 
            this.lblReserveFederalAddress.Location = new System.Drawing.Point(10, 82);
            this.lblReserveFederalAddress.Name = "lblReserveFederalAddress";
            this.lblReserveFederalAddress.Size = new System.Drawing.Size(150, 23);
            this.lblReserveFederalAddress.TabIndex = 8;
            this.lblReserveFederalAddress.Text = "Резервный адрес";
            this.lblReserveFederalAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbReserveFederalAddress
            // 
            this.tbReserveFederalAddress.Location = new System.Drawing.Point(160, 82);
            this.tbReserveFederalAddress.Name = "tbReserveFederalAddress";
            this.tbReserveFederalAddress.Size = new System.Drawing.Size(400, 23);
            this.tbReserveFederalAddress.TabIndex = 9;
            // 
            // btnCheckReserveFederal
            // 
            this.btnCheckReserveFederal.Location = new System.Drawing.Point(570, 81);
            this.btnCheckReserveFederal.Name = "btnCheckReserveFederal";
            this.btnCheckReserveFederal.Size = new System.Drawing.Size(100, 25);
            this.btnCheckReserveFederal.TabIndex = 10;
            this.btnCheckReserveFederal.Text = "Проверить";
            this.btnCheckReserveFederal.UseVisualStyleBackColor = true;
            // 
            // lblReserveFederalState
            // 
            this.lblReserveFederalState.Location = new System.Drawing.Point(680, 82);
            this.lblReserveFederalState.Name = "lblReserveFederalState";
            this.lblReserveFederalState.Size = new System.Drawing.Size(170, 23);
            this.lblReserveFederalState.TabIndex = 11;
            this.lblReserveFederalState.Text = "";
            this.lblReserveFederalState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFullPackageUrl
            // 
            this.lblFullPackageUrl.Location = new System.Drawing.Point(10, 112);
            this.lblFullPackageUrl.Name = "lblFullPackageUrl";
            this.lblFullPackageUrl.Size = new System.Drawing.Size(150, 23);
            this.lblFullPackageUrl.TabIndex = 12;
            this.lblFullPackageUrl.Text = "Полные пакеты";
            this.lblFullPackageUrl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbFullPackageUrl
            // 
            this.tbFullPackageUrl.Location = new System.Drawing.Point(160, 112);
            this.tbFullPackageUrl.Name = "tbFullPackageUrl";
            this.tbFullPackageUrl.Size = new System.Drawing.Size(400, 23);
            this.tbFullPackageUrl.TabIndex = 13;
            // 
            // btnCheckFullPackage
            // 
            this.btnCheckFullPackage.Location = new System.Drawing.Point(570, 111);
            this.btnCheckFullPackage.Name = "btnCheckFullPackage";
            this.btnCheckFullPackage.Size = new System.Drawing.Size(100, 25);
            this.btnCheckFullPackage.TabIndex = 14;
            this.btnCheckFullPackage.Text = "Проверить";
            this.btnCheckFullPackage.UseVisualStyleBackColor = true;
            // 
            // lblFullPackageState
            // 
            this.lblFullPackageState.Location = new System.Drawing.Point(680, 112);
            this.lblFullPackageState.Name = "lblFullPackageState";
            this.lblFullPackageState.Size = new System.Drawing.Size(170, 23);
            this.lblFullPackageState.TabIndex = 15;
            this.lblFullPackageState.Text = "";
            this.lblFullPackageState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMainChannel
            // 
            this.lblMainChannel.Location = new System.Drawing.Point(10, 142);
            this.lblMainChannel.Name = "lblMainChannel";
            this.lblMainChannel.Size = new System.Drawing.Size(150, 23);
            this.lblMainChannel.TabIndex = 16;
            this.lblMainChannel.Text = "Основной канал";
            this.lblMainChannel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbMainChannel
            // 
            this.cbMainChannel.Location = new System.Drawing.Point(160, 142);
            this.cbMainChannel.Name = "cbMainChannel";
            this.cbMainChannel.Size = new System.Drawing.Size(250, 23);
            this.cbMainChannel.TabIndex = 17;
            this.cbMainChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblReserveChannel
            // 
            this.lblReserveChannel.Location = new System.Drawing.Point(430, 142);
            this.lblReserveChannel.Name = "lblReserveChannel";
            this.lblReserveChannel.Size = new System.Drawing.Size(130, 23);
            this.lblReserveChannel.TabIndex = 18;
            this.lblReserveChannel.Text = "Резервный канал";
            this.lblReserveChannel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbReserveChannel
            // 
            this.cbReserveChannel.Location = new System.Drawing.Point(570, 142);
            this.cbReserveChannel.Name = "cbReserveChannel";
            this.cbReserveChannel.Size = new System.Drawing.Size(250, 23);
            this.cbReserveChannel.TabIndex = 19;
            this.cbReserveChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblFederalError
            // 
            this.lblFederalError.Location = new System.Drawing.Point(10, 175);
            this.lblFederalError.Name = "lblFederalError";
            this.lblFederalError.Size = new System.Drawing.Size(840, 30);
            this.lblFederalError.TabIndex = 20;
            this.lblFederalError.ForeColor = System.Drawing.Color.Red;
            // 
            // gbRegion
            // 
            this.gbRegion.Controls.Add(this.lblRegionAdress);
            this.gbRegion.Controls.Add(this.tbRegionAdress);
            this.gbRegion.Controls.Add(this.btnCheckRegion);
            this.gbRegion.Controls.Add(this.lblRegionState);
            this.gbRegion.Controls.Add(this.btnGetSettings);
            this.gbRegion.Controls.Add(this.lblRegionAdressReceiveDate);
            this.gbRegion.Controls.Add(this.btnGetCertificate);
            this.gbRegion.Controls.Add(this.lblCertificatesReceiveDate);
            this.gbRegion.Controls.Add(this.lblRegionError);
            this.gbRegion.Location = new System.Drawing.Point(10, 320);
            this.gbRegion.Name = "gbRegion";
            this.gbRegion.Size = new System.Drawing.Size(860, 145);
            this.gbRegion.TabIndex = 2;
            this.gbRegion.Text = "РЦОИ";
            // 
            // lblRegionAdress
            // 
            this.lblRegionAdress.Location = new System.Drawing.Point(10, 22);
            this.lblRegionAdress.Name = "lblRegionAdress";
            this.lblRegionAdress.Size = new System.Drawing.Size(150, 23);
            this.lblRegionAdress.TabIndex = 0;
            this.lblRegionAdress.Text = "Адрес РЦОИ";
            this.lblRegionAdress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRegionAdress
            // 
            this.tbRegionAdress.Location = new System.Drawing.Point(160, 22);
            this.tbRegionAdress.Name = "tbRegionAdress";
            this.tbRegionAdress.Size = new System.Drawing.Size(400, 23);
            this.tbRegionAdress.TabIndex = 1;
            // 
            // btnCheckRegion
            // 
            this.btnCheckRegion.Location = new System.Drawing.Point(570, 21);
            this.btnCheckRegion.Name = "btnCheckRegion";
            this.btnCheckRegion.Size = new System.Drawing.Size(100, 25);
            this.btnCheckRegion.TabIndex = 2;
            this.btnCheckRegion.Text = "Проверить";
            this.btnCheckRegion.UseVisualStyleBackColor = true;
            // 
            // lblRegionState
            // 
            this.lblRegionState.Location = new System.Drawing.Point(680, 22);
            this.lblRegionState.Name = "lblRegionState";
            this.lblRegionState.Size = new System.Drawing.Size(170, 23);
            this.lblRegionState.TabIndex = 3;
            this.lblRegionState.Text = "";
            this.lblRegionState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnGetSettings
            // 
            this.btnGetSettings.Location = new System.Drawing.Point(160, 52);
            this.btnGetSettings.Name = "btnGetSettings";
            this.btnGetSettings.Size = new System.Drawing.Size(220, 25);
            this.btnGetSettings.TabIndex = 4;
            this.btnGetSettings.Text = "Получить настройки РЦОИ";
            this.btnGetSettings.UseVisualStyleBackColor = true;
            // 
            // lblRegionAdressReceiveDate
            // 
            this.lblRegionAdressReceiveDate.Location = new System.Drawing.Point(390, 52);
            this.lblRegionAdressReceiveDate.Name = "lblRegionAdressReceiveDate";
            this.lblRegionAdressReceiveDate.Size = new System.Drawing.Size(300, 23);
            this.lblRegionAdressReceiveDate.TabIndex = 5;
            this.lblRegionAdressReceiveDate.Text = "";
            this.lblRegionAdressReceiveDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnGetCertificate
            // 
            this.btnGetCertificate.Location = new System.Drawing.Point(160, 82);
            this.btnGetCertificate.Name = "btnGetCertificate";
            this.btnGetCertificate.Size = new System.Drawing.Size(220, 25);
            this.btnGetCertificate.TabIndex = 6;
            this.btnGetCertificate.Text = "Получить сертификаты";
            this.btnGetCertificate.UseVisualStyleBackColor = true;
            // 
            // lblCertificatesReceiveDate
            // 
            this.lblCertificatesReceiveDate.Location = new System.Drawing.Point(390, 82);
            this.lblCertificatesReceiveDate.Name = "lblCertificatesReceiveDate";
            this.lblCertificatesReceiveDate.Size = new System.Drawing.Size(300, 23);
            this.lblCertificatesReceiveDate.TabIndex = 7;
            this.lblCertificatesReceiveDate.Text = "";
            this.lblCertificatesReceiveDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRegionError
            // 
            this.lblRegionError.Location = new System.Drawing.Point(10, 112);
            this.lblRegionError.Name = "lblRegionError";
            this.lblRegionError.Size = new System.Drawing.Size(840, 25);
            this.lblRegionError.TabIndex = 8;
            this.lblRegionError.ForeColor = System.Drawing.Color.Red;
            // 
            // gbProxy
            // 
            this.gbProxy.Controls.Add(this.chkUseProxy);
            this.gbProxy.Controls.Add(this.lblProxyLogin);
            this.gbProxy.Controls.Add(this.tbProxyLogin);
            this.gbProxy.Controls.Add(this.lblProxyPassword);
            this.gbProxy.Controls.Add(this.tbProxyPassword);
            this.gbProxy.Location = new System.Drawing.Point(10, 470);
            this.gbProxy.Name = "gbProxy";
            this.gbProxy.Size = new System.Drawing.Size(425, 110);
            this.gbProxy.TabIndex = 3;
            this.gbProxy.Text = "Прокси";
            // 
            // chkUseProxy
            // 
            this.chkUseProxy.Location = new System.Drawing.Point(10, 22);
            this.chkUseProxy.Name = "chkUseProxy";
            this.chkUseProxy.Size = new System.Drawing.Size(300, 23);
            this.chkUseProxy.TabIndex = 0;
            this.chkUseProxy.Text = "Использовать прокси";
            this.chkUseProxy.UseVisualStyleBackColor = true;
            // 
            // lblProxyLogin
            // 
            this.lblProxyLogin.Location = new System.Drawing.Point(10, 52);
            this.lblProxyLogin.Name = "lblProxyLogin";
            this.lblProxyLogin.Size = new System.Drawing.Size(80, 23);
            this.lblProxyLogin.TabIndex = 1;
            this.lblProxyLogin.Text = "Логин";
            this.lblProxyLogin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbProxyLogin
            // 
            this.tbProxyLogin.Location = new System.Drawing.Point(90, 52);
            this.tbProxyLogin.Name = "tbProxyLogin";
            this.tbProxyLogin.Size = new System.Drawing.Size(320, 23);
            this.tbProxyLogin.TabIndex = 2;
            // 
            // lblProxyPassword
            // 
            this.lblProxyPassword.Location = new System.Drawing.Point(10, 80);
            this.lblProxyPassword.Name = "lblProxyPassword";
            this.lblProxyPassword.Size = new System.Drawing.Size(80, 23);
            this.lblProxyPassword.TabIndex = 3;
            this.lblProxyPassword.Text = "Пароль";
            this.lblProxyPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbProxyPassword
            // 
            this.tbProxyPassword.Location = new System.Drawing.Point(90, 80);
            this.tbProxyPassword.Name = "tbProxyPassword";
            this.tbProxyPassword.Size = new System.Drawing.Size(320, 23);
            this.tbProxyPassword.TabIndex = 4;
            this.tbProxyPassword.PasswordChar = '*';
            // 
            // gbToken
            // 
            this.gbToken.Controls.Add(this.lblTokenFile);
            this.gbToken.Controls.Add(this.lblTokenState);
            this.gbToken.Controls.Add(this.btnLoadToken);
            this.gbToken.Controls.Add(this.btnDeleteToken);
            this.gbToken.Location = new System.Drawing.Point(445, 470);
            this.gbToken.Name = "gbToken";
            this.gbToken.Size = new System.Drawing.Size(425, 110);
            this.gbToken.TabIndex = 4;
            this.gbToken.Text = "Токен ОГЭ";
            // 
            // lblTokenFile
            // 
            this.lblTokenFile.Location = new System.Drawing.Point(10, 22);
            this.lblTokenFile.Name = "lblTokenFile";
            this.lblTokenFile.Size = new System.Drawing.Size(405, 23);
            this.lblTokenFile.TabIndex = 0;
            this.lblTokenFile.Text = "";
            this.lblTokenFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTokenState
            // 
            this.lblTokenState.Location = new System.Drawing.Point(10, 47);
            this.lblTokenState.Name = "lblTokenState";
            this.lblTokenState.Size = new System.Drawing.Size(405, 23);
            this.lblTokenState.TabIndex = 1;
            this.lblTokenState.Text = "";
            this.lblTokenState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnLoadToken
            // 
            this.btnLoadToken.Location = new System.Drawing.Point(10, 75);
            this.btnLoadToken.Name = "btnLoadToken";
            this.btnLoadToken.Size = new System.Drawing.Size(195, 25);
            this.btnLoadToken.TabIndex = 2;
            this.btnLoadToken.Text = "Загрузить токен";
            this.btnLoadToken.UseVisualStyleBackColor = true;
            // 
            // btnDeleteToken
            // 
            this.btnDeleteToken.Location = new System.Drawing.Point(215, 75);
            this.btnDeleteToken.Name = "btnDeleteToken";
            this.btnDeleteToken.Size = new System.Drawing.Size(195, 25);
            this.btnDeleteToken.TabIndex = 3;
            this.btnDeleteToken.Text = "Удалить токен";
            this.btnDeleteToken.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(650, 590);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(105, 25);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "Сохранить";
            this.btnSave.UseVisualStyleBackColor = true;
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(765, 590);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(105, 25);
            this.btnBack.TabIndex = 6;
            this.btnBack.Text = "Назад";
            this.btnBack.UseVisualStyleBackColor = true;
            // 
            // SettingsOgeView
            // 
            this.Controls.Add(this.gbStation);
            this.Controls.Add(this.gbFederal);
            this.Controls.Add(this.gbRegion);
            this.Controls.Add(this.gbProxy);
            this.Controls.Add(this.gbToken);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnBack);
            this.Name = "SettingsOgeView";
            this.Size = new System.Drawing.Size(880, 625);
            ((System.ComponentModel.ISupportInitialize)(this.nudAttemptCount)).EndInit();
            this.gbStation.ResumeLayout(false);
            this.gbFederal.ResumeLayout(false);
            this.gbRegion.ResumeLayout(false);
            this.gbProxy.ResumeLayout(false);
            this.gbToken.ResumeLayout(false);
            this.gbStation.PerformLayout();
            this.gbFederal.PerformLayout();
            this.gbRegion.PerformLayout();
            this.gbProxy.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox gbStation;
        private System.Windows.Forms.Label lblRegion;
        private System.Windows.Forms.ComboBox cbRegion;
        private System.Windows.Forms.Label lblStationCode;
        private System.Windows.Forms.TextBox tbStationCode;
        private System.Windows.Forms.Label lblPosition;
        private System.Windows.Forms.TextBox tbPosition;
        private System.Windows.Forms.CheckBox chkIsReserve;
        private System.Windows.Forms.Label lblAuthorized;
        private System.Windows.Forms.GroupBox gbFederal;
        private System.Windows.Forms.Label lblWave;
        private System.Windows.Forms.ComboBox cbWave;
        private System.Windows.Forms.Label lblAttemptCount;
        private System.Windows.Forms.NumericUpDown nudAttemptCount;
        private System.Windows.Forms.Label lblFederalAdress;
        private System.Windows.Forms.TextBox tbFederalAdress;
        private System.Windows.Forms.Button btnCheckFederal;
        private System.Windows.Forms.Label lblFederalState;
        private System.Windows.Forms.Label lblReserveFederalAddress;
        private System.Windows.Forms.TextBox tbReserveFederalAddress;
        private System.Windows.Forms.Button btnCheckReserveFederal;
        private System.Windows.Forms.Label lblReserveFederalState;
        private System.Windows.Forms.Label lblFullPackageUrl;
        private System.Windows.Forms.TextBox tbFullPackageUrl;
        private System.Windows.Forms.Button btnCheckFullPackage;
        private System.Windows.Forms.Label lblFullPackageState;
        private System.Windows.Forms.Label lblMainChannel;
        private System.Windows.Forms.ComboBox cbMainChannel;
        private System.Windows.Forms.Label lblReserveChannel;
        private System.Windows.Forms.ComboBox cbReserveChannel;
        private System.Windows.Forms.Label lblFederalError;
        private System.Windows.Forms.GroupBox gbRegion;
        private System.Windows.Forms.Label lblRegionAdress;
        private System.Windows.Forms.TextBox tbRegionAdress;
        private System.Windows.Forms.Button btnCheckRegion;
        private System.Windows.Forms.Label lblRegionState;
        private System.Windows.Forms.Button btnGetSettings;
        private System.Windows.Forms.Label lblRegionAdressReceiveDate;
        private System.Windows.Forms.Button btnGetCertificate;
        private System.Windows.Forms.Label lblCertificatesReceiveDate;
        private System.Windows.Forms.Label lblRegionError;
        private System.Windows.Forms.GroupBox gbProxy;
        private System.Windows.Forms.CheckBox chkUseProxy;
        private System.Windows.Forms.Label lblProxyLogin;
        private System.Windows.Forms.TextBox tbProxyLogin;
        private System.Windows.Forms.Label lblProxyPassword;
        private System.Windows.Forms.TextBox tbProxyPassword;
        private System.Windows.Forms.GroupBox gbToken;
        private System.Windows.Forms.Label lblTokenFile;
        private System.Windows.Forms.Label lblTokenState;
        private System.Windows.Forms.Button btnLoadToken;
        private System.Windows.Forms.Button btnDeleteToken;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnBack;
    }
}
