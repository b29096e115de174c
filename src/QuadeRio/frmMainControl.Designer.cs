namespace QuadeRio
{
    partial class frmMainControl
    {
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.ProgressBar pbConvert;
        private System.Windows.Forms.Label lblConvertStatus;
        private System.Windows.Forms.Button btnDestBrowse;
        private System.Windows.Forms.Button cmdConvert;
        private System.Windows.Forms.Button cd562295bb75ed018959544fbf16b6ae7;
        private System.Windows.Forms.Button btnAbout;
        private System.Windows.Forms.CheckBox ca97f13b517aa41b939a7935b13d038b8;
        private System.Windows.Forms.Label lblGetUsers;
        private System.Windows.Forms.ProgressBar pbGetUsers;
        private System.Windows.Forms.Label lblFoldersFound;
        private System.Windows.Forms.Label lblCopyMoveProgress;
        private System.Windows.Forms.Label lblReportName;
        private System.Windows.Forms.TextBox txtReFormattingStartingMsg;
        private System.Windows.Forms.TextBox txtReportName;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button cmdMboxAddFiles;
        private System.Windows.Forms.Button btnExportFolderNames;
        private System.Windows.Forms.Label lblLicenseCaption;
        private System.Windows.Forms.Label lblLicense;
        private System.Windows.Forms.Button btnLicense;
        private System.Windows.Forms.Label lblServerName;
        private System.Windows.Forms.TextBox txtServerName;
        private System.Windows.Forms.Label lblServerUser;
        private System.Windows.Forms.TextBox txtServerUser;
        private System.Windows.Forms.TextBox txtServerPassword;
        private System.Windows.Forms.Button btnServerConnect;
        private System.Windows.Forms.CheckBox NovellGW8OldStructure;
        private System.Windows.Forms.Label c79277dbd57f3f52e2865930b74c3aa4b;
        private System.Windows.Forms.TextBox c08b10f6f963fac7ace5671f93ac26e50;
        private System.Windows.Forms.TextBox ca74f06d1f7a6540832dd34632167ffd3;
        private System.Windows.Forms.TextBox c4e289eb08795e59d76af40574867b7d7;
        private System.Windows.Forms.Label c8b6d104fad4dda4578049a10deff8093;
        private System.Windows.Forms.TextBox c39efb5a2ddb1ee3b694917669326e5ca;
        private System.Windows.Forms.TextBox c9d32c236c78782684615dc63c65575f2;
        private System.Windows.Forms.TextBox c3672916314dc5a2d2422a5464b1cbc5a;
        private System.Windows.Forms.Label cfc36503e25b150c8390afa9cd7dc7b48;
        private System.Windows.Forms.CheckBox c7090db3324da6b8f9c037297873f715d;
        private System.Windows.Forms.Label c5c532afcc2b0cf0d4d6469ed26169e7f;
        private System.Windows.Forms.CheckBox c7f447d83e4189ccfec93b07a4450079b;
        private System.Windows.Forms.CheckBox ca2c5df4f9676f630492d7622202fa320;
        private System.Windows.Forms.CheckBox c68aa550447893d91f4878d331e4ee382;
        private System.Windows.Forms.Label cdf9c03725eec4acd7397877b68247588;
        private System.Windows.Forms.TabControl MigrateMainControl;
        private System.Windows.Forms.TabPage SetUpMigrationPage;
        private System.Windows.Forms.Label lblAccountMap;
        private System.Windows.Forms.DataGridView gridAccountMap;
        private System.Windows.Forms.Button btnCompleteAccountMap;
        private System.Windows.Forms.ContextMenuStrip strMigrateUsers;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TabCtrl = new System.Windows.Forms.TabControl();
            this.SettingsPage = new System.Windows.Forms.TabPage();
            this.FilterPage = new System.Windows.Forms.TabPage();
            this.SearchPage = new System.Windows.Forms.TabPage();
            this.lblDestinationType = new System.Windows.Forms.Label();
            this.destinationType = new System.Windows.Forms.ComboBox();
            this.lblListMBOX = new System.Windows.Forms.Label();
            this.cmbListMBOX = new System.Windows.Forms.ComboBox();
            this.lblDefault = new System.Windows.Forms.Label();
            this.defaultComboListBox = new System.Windows.Forms.ComboBox();
            this.grpDestination = new System.Windows.Forms.GroupBox();
            this.lblSelectPath = new System.Windows.Forms.Label();
            this.txt_Selectpath = new System.Windows.Forms.TextBox();
            this.btnDestBrowse = new System.Windows.Forms.Button();
            this.lblProgress = new System.Windows.Forms.Label();
            this.pbConvert = new System.Windows.Forms.ProgressBar();
            this.lblConvertStatus = new System.Windows.Forms.Label();
            this.chkSubject = new System.Windows.Forms.CheckBox();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.chkFrom = new System.Windows.Forms.CheckBox();
            this.txtFrom = new System.Windows.Forms.TextBox();
            this.ca97f13b517aa41b939a7935b13d038b8 = new System.Windows.Forms.CheckBox();
            this.txtTo = new System.Windows.Forms.TextBox();
            this.chkDateFrom = new System.Windows.Forms.CheckBox();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.cmdConvert = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cd562295bb75ed018959544fbf16b6ae7 = new System.Windows.Forms.Button();
            this.btnAbout = new System.Windows.Forms.Button();
            this.saveFileDialog_Destination = new System.Windows.Forms.SaveFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.lblGetUsers = new System.Windows.Forms.Label();
            this.pbGetUsers = new System.Windows.Forms.ProgressBar();
            this.lblFoldersFound = new System.Windows.Forms.Label();
            this.lblCopyMoveProgress = new System.Windows.Forms.Label();
            this.lblReportName = new System.Windows.Forms.Label();
            this.txtReFormattingStartingMsg = new System.Windows.Forms.TextBox();
            this.txtReportName = new System.Windows.Forms.TextBox();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnBrowseSource = new System.Windows.Forms.Button();
            this.cmdMboxAddFiles = new System.Windows.Forms.Button();
            this.btnExportFolderNames = new System.Windows.Forms.Button();
            this.lblLicenseCaption = new System.Windows.Forms.Label();
            this.lblLicense = new System.Windows.Forms.Label();
            this.btnLicense = new System.Windows.Forms.Button();
            this.lblServerName = new System.Windows.Forms.Label();
            this.txtServerName = new System.Windows.Forms.TextBox();
            this.lblServerUser = new System.Windows.Forms.Label();
            this.txtServerUser = new System.Windows.Forms.TextBox();
            this.txtServerPassword = new System.Windows.Forms.TextBox();
            this.btnServerConnect = new System.Windows.Forms.Button();
            this.NovellGW8OldStructure = new System.Windows.Forms.CheckBox();
            this.c79277dbd57f3f52e2865930b74c3aa4b = new System.Windows.Forms.Label();
            this.c08b10f6f963fac7ace5671f93ac26e50 = new System.Windows.Forms.TextBox();
            this.ca74f06d1f7a6540832dd34632167ffd3 = new System.Windows.Forms.TextBox();
            this.c4e289eb08795e59d76af40574867b7d7 = new System.Windows.Forms.TextBox();
            this.c8b6d104fad4dda4578049a10deff8093 = new System.Windows.Forms.Label();
            this.c39efb5a2ddb1ee3b694917669326e5ca = new System.Windows.Forms.TextBox();
            this.c9d32c236c78782684615dc63c65575f2 = new System.Windows.Forms.TextBox();
            this.c3672916314dc5a2d2422a5464b1cbc5a = new System.Windows.Forms.TextBox();
            this.cfc36503e25b150c8390afa9cd7dc7b48 = new System.Windows.Forms.Label();
            this.c7090db3324da6b8f9c037297873f715d = new System.Windows.Forms.CheckBox();
            this.c5c532afcc2b0cf0d4d6469ed26169e7f = new System.Windows.Forms.Label();
            this.c7f447d83e4189ccfec93b07a4450079b = new System.Windows.Forms.CheckBox();
            this.ca2c5df4f9676f630492d7622202fa320 = new System.Windows.Forms.CheckBox();
            this.c68aa550447893d91f4878d331e4ee382 = new System.Windows.Forms.CheckBox();
            this.cdf9c03725eec4acd7397877b68247588 = new System.Windows.Forms.Label();
            this.dgvRemoveUsers = new System.Windows.Forms.DataGridView();
            this.dgAddUsersId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgAddUsersName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgRemoveButton = new System.Windows.Forms.DataGridViewButtonColumn();
            this.MigrateMainControl = new System.Windows.Forms.TabControl();
            this.SetUpMigrationPage = new System.Windows.Forms.TabPage();
            this.lblAccountMap = new System.Windows.Forms.Label();
            this.gridAccountMap = new System.Windows.Forms.DataGridView();
            this.btnCompleteAccountMap = new System.Windows.Forms.Button();
            this.strMigrateUsers = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            //
            // TabCtrl: the settings and the filter; the search page holds the server and account
            // controls of the formats this converter does not offer, and is removed on Load.
            //
            this.TabCtrl.Location = new System.Drawing.Point(8, 8);
            this.TabCtrl.Size = new System.Drawing.Size(584, 330);
            this.TabCtrl.Controls.Add(this.SettingsPage);
            this.TabCtrl.Controls.Add(this.FilterPage);
            this.TabCtrl.Controls.Add(this.SearchPage);
            this.SettingsPage.Text = "Settings";
            this.FilterPage.Text = "Filter";
            this.SearchPage.Text = "Search";
            //
            // SettingsPage
            //
            this.lblDestinationType.Location = new System.Drawing.Point(12, 15);
            this.lblDestinationType.Size = new System.Drawing.Size(100, 20);
            this.lblDestinationType.Text = "Format";
            this.destinationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.destinationType.Location = new System.Drawing.Point(120, 12);
            this.destinationType.Size = new System.Drawing.Size(300, 21);
            this.destinationType.Items.Add("ISO image");
            for (int i = 1; i < 24; i++)
                this.destinationType.Items.Add(i == 13 ? "PDF" : "Format " + i);
            this.destinationType.SelectedIndexChanged += new System.EventHandler(this.cmbboxTargetFormat_Selected);
            this.lblListMBOX.Location = new System.Drawing.Point(12, 45);
            this.lblListMBOX.Size = new System.Drawing.Size(100, 20);
            this.lblListMBOX.Text = "Mailbox type";
            this.cmbListMBOX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbListMBOX.Location = new System.Drawing.Point(120, 42);
            this.cmbListMBOX.Size = new System.Drawing.Size(300, 21);
            this.cmbListMBOX.Items.Add("MBOX");
            this.lblDefault.Location = new System.Drawing.Point(12, 75);
            this.lblDefault.Size = new System.Drawing.Size(100, 20);
            this.lblDefault.Text = "Name files";
            this.defaultComboListBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.defaultComboListBox.Location = new System.Drawing.Point(120, 72);
            this.defaultComboListBox.Size = new System.Drawing.Size(420, 21);
            this.defaultComboListBox.Items.AddRange(new object[] {
            "Subject + Date (DD-MM-YYYY)",
            "From + Subject + Date (YYYY-MM-DD)",
            "From + Subject + Date (DD-MM-YYYY)",
            "Date (DD-MM-YYYY) + From + Subject",
            "Date (YYYY-MM-DD) + Time (HH-MM-SS) + From + Subject",
            "Date (YYYY-MM-DD) + Time (HHMM)",
            "From + Date (YYYY-MM-DD) + Time (HHMM)",
            "Date (MM-DD-YYYY) + Subject + From",
            "Date (YYYY-MM-DD) + From + Subject",
            "Auto Increment Number"});
            this.defaultComboListBox.SelectedIndexChanged += new System.EventHandler(this.cbSaveAs_Select);
            this.grpDestination.Location = new System.Drawing.Point(12, 105);
            this.grpDestination.Size = new System.Drawing.Size(550, 60);
            this.grpDestination.Text = "Destination";
            this.lblSelectPath.Location = new System.Drawing.Point(8, 25);
            this.lblSelectPath.Size = new System.Drawing.Size(70, 20);
            this.lblSelectPath.Text = "Save to";
            this.txt_Selectpath.Location = new System.Drawing.Point(80, 22);
            this.txt_Selectpath.Size = new System.Drawing.Size(360, 20);
            this.btnDestBrowse.Location = new System.Drawing.Point(450, 20);
            this.btnDestBrowse.Size = new System.Drawing.Size(90, 23);
            this.btnDestBrowse.Text = "Browse ...";
            this.btnDestBrowse.Click += new System.EventHandler(this.cmdSelectDestination_Click);
            this.grpDestination.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblSelectPath, this.txt_Selectpath, this.btnDestBrowse });
            this.lblProgress.Location = new System.Drawing.Point(12, 180);
            this.lblProgress.Size = new System.Drawing.Size(540, 20);
            this.pbConvert.Location = new System.Drawing.Point(12, 205);
            this.pbConvert.Size = new System.Drawing.Size(540, 20);
            this.pbConvert.Maximum = 1000000;
            this.pbConvert.Visible = false;
            this.lblConvertStatus.Location = new System.Drawing.Point(12, 235);
            this.lblConvertStatus.Size = new System.Drawing.Size(540, 20);
            this.SettingsPage.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblDestinationType, this.destinationType, this.lblListMBOX, this.cmbListMBOX, this.lblDefault, this.defaultComboListBox, this.grpDestination, this.lblProgress, this.pbConvert, this.lblConvertStatus });
            //
            // FilterPage
            //
            this.chkSubject.Location = new System.Drawing.Point(12, 15);
            this.chkSubject.Size = new System.Drawing.Size(160, 20);
            this.chkSubject.Text = "Subject contains";
            this.txtSubject.Location = new System.Drawing.Point(180, 14);
            this.txtSubject.Size = new System.Drawing.Size(300, 20);
            this.chkFrom.Location = new System.Drawing.Point(12, 45);
            this.chkFrom.Size = new System.Drawing.Size(160, 20);
            this.chkFrom.Text = "From contains";
            this.txtFrom.Location = new System.Drawing.Point(180, 44);
            this.txtFrom.Size = new System.Drawing.Size(300, 20);
            this.ca97f13b517aa41b939a7935b13d038b8.Location = new System.Drawing.Point(12, 75);
            this.ca97f13b517aa41b939a7935b13d038b8.Size = new System.Drawing.Size(160, 20);
            this.ca97f13b517aa41b939a7935b13d038b8.Text = "To contains";
            this.txtTo.Location = new System.Drawing.Point(180, 74);
            this.txtTo.Size = new System.Drawing.Size(300, 20);
            this.chkDateFrom.Location = new System.Drawing.Point(12, 105);
            this.chkDateFrom.Size = new System.Drawing.Size(160, 20);
            this.chkDateFrom.Text = "Date from / before";
            this.dtpFrom.Location = new System.Drawing.Point(180, 104);
            this.dtpFrom.Size = new System.Drawing.Size(145, 20);
            this.dtpTo.Location = new System.Drawing.Point(335, 104);
            this.dtpTo.Size = new System.Drawing.Size(145, 20);
            this.FilterPage.Controls.AddRange(new System.Windows.Forms.Control[] { this.chkSubject, this.txtSubject, this.chkFrom, this.txtFrom, this.ca97f13b517aa41b939a7935b13d038b8, this.txtTo, this.chkDateFrom, this.dtpFrom, this.dtpTo });
            //
            // SearchPage
            //
            this.lblServerName.Text = "Server";
            this.lblServerUser.Text = "User";
            this.txtServerPassword.PasswordChar = '*';
            this.btnServerConnect.Text = "Connect";
            this.btnBrowse.Text = "Browse ...";
            this.btnBrowseSource.Text = "Source ...";
            this.cmdMboxAddFiles.Text = "Add files";
            this.btnExportFolderNames.Text = "Export folder names";
            this.lblLicenseCaption.Text = "Licence";
            this.btnLicense.Text = "Licence ...";
            this.lblReportName.Text = "Start at message";
            this.NovellGW8OldStructure.Text = "Old structure";
            this.dgvRemoveUsers.AllowUserToAddRows = false;
            this.dgAddUsersId.HeaderText = "Id";
            this.dgAddUsersName.HeaderText = "Name";
            this.dgRemoveButton.HeaderText = "Remove";
            this.gridAccountMap.AllowUserToAddRows = false;
            this.gridAccountMap.Columns.Add("Source", "Source");
            this.gridAccountMap.Columns.Add("Destination", "Destination");
            this.gridAccountMap.Columns.Add("Items", "Items");
            this.gridAccountMap.ContextMenuStrip = this.strMigrateUsers;
            this.btnCompleteAccountMap.Text = "Complete";
            this.SetUpMigrationPage.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblAccountMap, this.gridAccountMap, this.btnCompleteAccountMap });
            this.MigrateMainControl.Controls.Add(this.SetUpMigrationPage);
            System.Windows.Forms.FlowLayoutPanel pnlSearch = new System.Windows.Forms.FlowLayoutPanel();
            pnlSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlSearch.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblServerName, this.txtServerName, this.lblServerUser, this.txtServerUser, this.txtServerPassword, this.btnServerConnect, this.c79277dbd57f3f52e2865930b74c3aa4b, this.c08b10f6f963fac7ace5671f93ac26e50, this.ca74f06d1f7a6540832dd34632167ffd3, this.c4e289eb08795e59d76af40574867b7d7, this.c8b6d104fad4dda4578049a10deff8093, this.c39efb5a2ddb1ee3b694917669326e5ca, this.c9d32c236c78782684615dc63c65575f2, this.c3672916314dc5a2d2422a5464b1cbc5a, this.cfc36503e25b150c8390afa9cd7dc7b48, this.c7090db3324da6b8f9c037297873f715d, this.c5c532afcc2b0cf0d4d6469ed26169e7f, this.c7f447d83e4189ccfec93b07a4450079b, this.ca2c5df4f9676f630492d7622202fa320, this.c68aa550447893d91f4878d331e4ee382, this.cdf9c03725eec4acd7397877b68247588, this.NovellGW8OldStructure, this.btnBrowse, this.btnBrowseSource, this.cmdMboxAddFiles, this.btnExportFolderNames, this.lblLicenseCaption, this.lblLicense, this.btnLicense, this.lblReportName, this.txtReFormattingStartingMsg, this.txtReportName, this.txtStatus, this.lblGetUsers, this.pbGetUsers, this.lblFoldersFound, this.lblCopyMoveProgress, this.dgvRemoveUsers, this.MigrateMainControl });
            this.SearchPage.Controls.Add(pnlSearch);
            //
            // Buttons
            //
            this.cmdConvert.Location = new System.Drawing.Point(8, 350);
            this.cmdConvert.Size = new System.Drawing.Size(90, 25);
            this.cmdConvert.Text = "Convert";
            this.cmdConvert.Click += new System.EventHandler(this.cmdConvert_Click);
            this.btnCancel.Location = new System.Drawing.Point(104, 350);
            this.btnCancel.Size = new System.Drawing.Size(90, 25);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            this.cd562295bb75ed018959544fbf16b6ae7.Location = new System.Drawing.Point(200, 350);
            this.cd562295bb75ed018959544fbf16b6ae7.Size = new System.Drawing.Size(90, 25);
            this.cd562295bb75ed018959544fbf16b6ae7.Click += new System.EventHandler(this.cmdRun_Click);
            this.btnAbout.Location = new System.Drawing.Point(502, 350);
            this.btnAbout.Size = new System.Drawing.Size(90, 25);
            this.btnAbout.Text = "About";
            this.btnAbout.Click += new System.EventHandler(this.cmdAbout_Click);
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            //
            // frmMainControl
            //
            this.ClientSize = new System.Drawing.Size(600, 385);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.TabCtrl, this.cmdConvert, this.btnCancel, this.cd562295bb75ed018959544fbf16b6ae7, this.btnAbout });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MBOX to PDF Converter";
            this.Load += new System.EventHandler(this.frmMainControl_Load);
            this.ResumeLayout(false);
        }
    }
}
