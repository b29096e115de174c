/*
 * A Windows Forms window that sets up an MBOX-to-PST conversion built on Aspose.Email. The
 * constructor builds the controls and pads the title with dashes. The Load handler then fills in a
 * default destination path on the Desktop, named from a timestamp and the source paths in
 * srcMboxFiles, lists the source mailbox names, and adds a certificate check that applies to the
 * whole process. srcMboxFiles and blAddFolders must be set before the form loads, because Load
 * reads them. The Convert button hands the work to a BackgroundWorker, which runs
 * EvaluateMboxFiles away from the UI thread.
 */
using Aspose.Email.PersonalInfo;
using Aspose.Email.Storage.Pst;
using System;
using Aspose.Email;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using System.Threading;
using Aspose.Email.Mapi;
using OutlookFolderInfo = Aspose.Email.Clients.Exchange.ExchangeFolderInfo;

namespace QuadeRio
{
    public partial class frmMainControl : Form
    {
        #region Declarations
        private bool isUserSelect = false;
        private bool isMouseOneTime = false;
        /// <summary>
        /// When true, the source is a folder rather than files, so getAllOutlookUser keeps the last
        /// path segment whole and does not strip an extension.
        /// </summary>
        public bool blAddFolders = false;
        private Contact[] allUser = null;
        private bool isItemClickSelectBut = false;
        private bool blMessageBoxResult = false;
        private FolderInfo mailfolder = null;
        private int xPos = 0;
        private bool getAllDirectory = false;        
        private string outlookAddressCache;
        private string outlookAddressString;
        private string globaloutlookuserName;
        OutlookFolderInfo folderinfo;
        ExchangeMailboxInfo UserinfoPublicFolder;
        ExchangeMailboxInfo UserinfoMailbox;

        public bool blNsfURL = false;
        PersonalStorage objPST = null;
        int indexOfPublicFolder;
        int iItemCount;
        public bool blEnterpriseEd;
        public bool blProfessionalEd;
        public int iTotalNodes;
        int iPST_DefaultValue;
        public Wizard WizardForm;
        public List<string> ListSelectedPath;
        public string strApplicationTitle;
        public string strMessageBoxCaption;
        private string nodeTitle;
        public bool blDemo;

        private bool restrictSaveClick = false;
        private Thread threadFetchUser;


        string strSelectedFolder;
        int iPST__DefaultValue_Mails;
        int iPST__DefaultValue_Tasks;

        public string strSourceDirectory;
        /// <summary>
        /// Rebuilt from srcMboxFiles by load_OST_Users: one entry per source, holding the file name
        /// without directory or extension.
        /// </summary>
        public List<string> MdaemonUsers = new List<string>();
        private List<string> lstUserNames = new List<string>();
        /// <summary>
        /// 993 is the standard port for IMAP over SSL/TLS.
        /// </summary>
        int defaultImapPort = 993;
        private string SourcePath = string.Empty;

        private string DestinationPath = string.Empty;

        private string LoginCode = string.Empty;

        public string strLogDirectoryPath = string.Empty;

        public string strInstallationPath = string.Empty;
        private string usernameFromMBOX = string.Empty;

        private string strSenderNameFromMBOX = string.Empty;
        string NTUsername = string.Empty;
        string NTPassword = string.Empty;

        string NTUsernameDesignation = string.Empty;
        string NTPasswordDesignation = string.Empty;

        private string userlnuseridx = string.Empty;
        private string userx500dn = string.Empty;

        // Local mapi target fields
        List<MapiTask> task = new List<MapiTask>();

        private string userx500namepst = string.Empty;
        List<int> arrayIndex1 = new List<int>();
        List<int> arrayIndex2 = new List<int>();

        string mailConfigurationPstNames = string.Empty;
        private string strFile = string.Empty;

        public IEWSClient Client { get; set; }


        /// <summary>
        /// Source paths as plain objects; readers call ToString on each entry, and
        /// getAllOutlookUser reads index 0, so it must not be empty when blAddFolders is true.
        /// </summary>
        public ArrayList srcMboxFiles = new ArrayList();

        private ArrayList alPath = new ArrayList();
        public string GlobalFolderName = string.Empty;

        private int count = 1;
        private string compareSourcePath = "abc";

        private ArrayList alExportedFileList = new ArrayList();

        private System.ComponentModel.IContainer components;
        private OpenFileDialog openFileDialog_Source;
        private SaveFileDialog saveFileDialog_Destination;
        private RadioButton rdoOption;
        private TextBox txtSource;
        private Label lblSource;
        private Button btnBrowseSource;
        private FolderBrowserDialog folderBrowserDialog;
        private Label lblUsers;
        private DataGridView dgvUsers;
        private PictureBox picLogo;
        private PictureBox picBanner;
        private TabPage SearchPage;
        private DataGridViewTextBoxColumn dgAddUsersId;
        private DataGridViewTextBoxColumn dgAddUsersName;
        private DataGridViewButtonColumn dgRemoveButton;
        private ContextMenuStrip contextMenuUsers;
        private TabPage ProgressPage;
        private Panel pnlProgress;
        private Label lblProgressStatus;
        private Label lblProgressFile;
        private ProgressBar progressBarTotal;
        private ProgressBar progressBarFile;
        private TextBox txtServer;
        private Label lblServer;
        private TextBox txtUserName;
        private Label lblUserName;
        private Label lblPassword;
        private CheckBox chkSavePassword;
        private Label lblPort;
        private TextBox txtPassword;
        private Label lblDomain;
        private TextBox txtDomain;
        private ComboBox defaultComboListBox;
        private CheckBox chkUseSsl;
        private CheckBox chkSkipDuplicates;
        private Button btnConnect;
        private Label lblDefault;
        private Label lblListMBOX;
        private Label lblDestinationType;
        private ComboBox destinationType;
        private ComboBox cmbListMBOX;
        private TextBox txt_Selectpath;
        private GroupBox grpDestination;
        private Label lblSelectPath;
        private TabControl TabCtrl;
        private TabPage SettingsPage;
        private Label lblSupport;
        private LinkLabel lnkSupport;
        private Label lblWebsite;
        private LinkLabel lnkWebsite;
        private Label lblHelp;
        private LinkLabel lnkHelp;
        private Label lblVersion;
        private Label lblEdition;
        private Label lblHeader;
        private Panel pnlButtons;
        private Button btnNext;
        private Button btnCancel;
        private Panel pnlUsers;
        private GroupBox grpUsers;
        private DataGridView dgvRemoveUsers;
        private Label lblSelectedUsers;
        private CheckBox chkSelectAllUsers;
        private CheckBox chkPublicFolders;
        private Panel pnlUserButtons;
        private Button btnAddUser;
        private Button btnRemoveUser;
        private Button btnFetchUsers;
        private Label lblUserInfo;
        private CheckBox chkAllUsers;
        private TabPage FilterPage;
        private CheckBox chkApplyFilter;
        private Panel pnlFilter;
        private Button btnFilterOk;
        private Button btnFilterCancel;
        private CheckBox chkSubject;
        private Label lblFilter;
        private TextBox txtSubject;
        private CheckBox chkFrom;
        private TextBox txtFrom;
        private DateTimePicker dtpFrom;
        private TextBox txtTo;
        private DateTimePicker dtpTo;
        private CheckBox chkDateFrom;
        private CheckBox chkDateTo;
        private OpenFileDialog openFileDialog_Import;
        private SaveFileDialog saveFileDialog_Log;
        private System.ComponentModel.BackgroundWorker backgroundWorker;

        private int iSelectedImapStore;
        private bool bCancelConvert = false;
        private string strConvertFrom = string.Empty;
        private string strRemainLog = string.Empty;
        private string strProcessArguments = string.Empty;
        private string strServerAddress = string.Empty;
        private int iFolderIndex;
        private List<string> SelectedFolders = new List<string>();
        private List<string> DestFolders = new List<string>();
        private List<string> objDestinationUserDomainBased = new List<string>();
        private Contact[] actualDestinationUsers = new Contact[0];
        private FolderInfo folderInfo_Write;
        private string cd881fa8da77802341cb52a7356c4d646;
        private int c2baef437467e633bdc8b725f14ce106a;
        private bool cf510adb4375fbd055697937f583dba0c;
        private string c115d12b4987509b55b69412e66b678d3;
        private bool cea0507e9942dfddb700be96879a7a496;
        private string cca4bc298e7af3936d79c316c561088c7;
        #endregion

        #region Form Event
        /// <summary>
        /// Constructor
        /// </summary>
        public frmMainControl()
        {
            // InitializeComponent must run first: the later steps read Text, Font, Width and the
            // grid columns it creates.
            InitializeComponent();
            Initialize();
            // Runs once here; a second call would measure the dashes already added and prepend
            // more, because Trim removes only whitespace.
            getApplicationTitltle();
            this.FormClosing += new FormClosingEventHandler(frmMainControl_FormClosing);
            // Adding the columns in this order fixes their indexes: id is 0, name is 1 and the
            // remove button is 2.
            dgvRemoveUsers.Columns.AddRange(new DataGridViewColumn[] { dgAddUsersId, dgAddUsersName, dgRemoveButton });
        }
        /// <summary>
        /// Pads the left of the caption with dashes so the text starts about where a centred title
        /// would. Example: Width 600 gives midWidth 300; a 120-pixel title gives leftWidth 240;
        /// with 6-pixel dashes the loop runs for i = 0 to 228, which is 39 times. Those plus the
        /// first dash make 40 dashes, about 240 pixels.
        /// </summary>
        private void getApplicationTitltle()
        {
            Graphics g = this.CreateGraphics();
            // Width / 2 is integer division before the result becomes a float, so an odd width
            // loses half a pixel.
            float midWidth = this.Width / 2;
            SizeF size = g.MeasureString(this.Text.Trim(), this.Font);
            double leftWidth = midWidth - size.Width / 2;
            size = g.MeasureString("-", this.Font);
            double newWidth = size.Width;
            String tmp = "-";
            for (double i = 0; i + newWidth < leftWidth; i = i + newWidth)
                tmp = tmp + "-";
            // The Graphics from CreateGraphics holds a device context and is released here once
            // measuring is done.
            g.Dispose();
            this.Text = tmp + this.Text.Trim();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private void frmMainControl_Load(object sender, EventArgs e)
        {
            // Defaults and the destination path must be in place before the rest of loading; the
            // returned flag is always true.
            bool load = getAllOutlookUser();
            load_OST_Users();

                // Runs each time the form loads and appends another copy of the callback to the
                // process-wide list.
                BypassCertificateError();
        }

        /// <summary>
        /// The source mailboxes by name, file name without extension, for the account map.
        /// </summary>
        private void load_OST_Users()
        {
            // Cleared first so that loading again does not add every name twice.
            MdaemonUsers.Clear();
            foreach (object strMboxFile in srcMboxFiles)
                MdaemonUsers.Add(System.IO.Path.GetFileNameWithoutExtension(strMboxFile.ToString().Replace('\\', '/')));
        }

        private void cmdConvert_Click(object sender, EventArgs e)
        {
            // Disabled so a second click cannot call RunWorkerAsync while the worker is busy,
            // which would throw InvalidOperationException.
            cmdConvert.Enabled = false;
            UpdateConvertProgress(0);
            backgroundWorker.RunWorkerAsync();
        }

        private void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread, so any control EvaluateMboxFiles touches has to be
            // reached through Invoke or the worker's progress events.
            EvaluateMboxFiles();
        }

        /// <summary>
        /// True when no copy of the helper started by LaunchExternalTool is still running.
        /// </summary>
        private bool IsFindUserAccountClosed()
        {
            // The name is matched without the ".exe" extension; an empty array means no such
            // process is running.
            return System.Diagnostics.Process.GetProcessesByName("helper").Length == 0;
        }

        /// <summary>
        /// Puts the destination picked from the menu into the selected account-map row.
        /// </summary>
        private void mouseClickOnMenuItem(object sender, EventArgs e)
        {
            // CurrentRow is null when the grid has no rows or no cell has focus, and then the
            // click does nothing. The sender cast means this handler may only be attached to
            // ToolStripItems.
            if (this.gridAccountMap.CurrentRow != null)
                this.gridAccountMap.CurrentRow.Cells[1].Value = ((ToolStripItem)sender).Text;
        }
        #region Event Handler

        /// <summary>
        /// Despite its name, this resets the option combos, hides the controls not used for this
        /// conversion, and builds the default PST path. It always returns true.
        /// </summary>
        private bool getAllOutlookUser()
        {
            // Setting SelectedIndex to 0 needs at least one item in each combo; an empty list
            // throws ArgumentOutOfRangeException.
            defaultComboListBox.SelectedIndex = 0;
            iPST__DefaultValue_Mails = 0;
            cmbListMBOX.SelectedIndex = 0;
            destinationType.SelectedIndex = 0;
            iPST__DefaultValue_Tasks = 0;
            

            cmbListMBOX.Visible = false;

            lblListMBOX.Visible = false;

            txt_Selectpath.Text = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            saveFileDialog_Destination.InitialDirectory = txt_Selectpath.Text;
            // Kept with a leading backslash so it can be added straight onto a directory path.
            strFile = "\\Mail.pst";

            // The pattern gives day, month abbreviation, year, then hour, minute and second on a
            // 12-hour clock with no AM/PM marker.
            string strTime = DateTime.Now.ToString("dd_MMM_yyyy hh_mm_ss");
            //If more than 1 folders are added
            if (blAddFolders)
            {
                string folderName = string.Empty;
                // LastIndexOf returns -1 for a path with no backslash, and then the path is left
                // as the Desktop directory with no file name added.
                int d = srcMboxFiles[0].ToString().LastIndexOf('\\');
                if (d != -1)
                {
                    // Example: "C:\Data\Archive" gives "Archive", so the path becomes
                    // Desktop\<time>_Archive.pst.
                    folderName = srcMboxFiles[0].ToString().Substring(d + 1);
                                       
                    string temp = strTime + "_" + folderName;
                    saveFileDialog_Destination.FileName = temp;
                    txt_Selectpath.Text = txt_Selectpath.Text + @"\" + temp + ".pst";
                }

            }
            //If 1 file is selected 
            else if (srcMboxFiles.Count == 1)
            {
                string folderName = string.Empty;
                int d = srcMboxFiles[0].ToString().LastIndexOf('\\');
                if (d != -1)
                {
                    folderName = srcMboxFiles[0].ToString().Substring(d + 1);
                    // Drops the extension, e.g. "Inbox.mbx" and "Inbox.mbox" become "Inbox".
                    folderName = System.IO.Path.GetFileNameWithoutExtension(folderName);

                    string temp = strTime + "_" + folderName;
                    saveFileDialog_Destination.FileName = temp;
                    txt_Selectpath.Text = txt_Selectpath.Text + @"\" + temp + ".pst";
                }
                
            }
            // Multiple MBOX
            else
            {
                // With more than one source file, no single name fits, so the file is named by the
                // timestamp alone.
                string temp = strTime;
                saveFileDialog_Destination.FileName = temp;
                txt_Selectpath.Text = txt_Selectpath.Text + @"\" + temp + ".pst";
            }

            lblDestinationType.Visible = false;

            destinationType.Visible = false;

            //Choose destination type default
            destinationType.SelectedIndex = 13;

            // The search tab is taken out of the tab control, so the user never sees it in this
            // mode.
            TabCtrl.TabPages.Remove(SearchPage);

            return true;
        }

        /// <summary>
        /// Adds a certificate validation callback that accepts only
        /// certificates without SSL policy errors
        /// </summary>
        /// 
        private static System.Net.Security.RemoteCertificateValidationCallback RemoteCertificateValidationCallback;
        /// <summary>
        /// Combines any callback already set on ServicePointManager with this class's static one,
        /// built only on the first call. Invoking a combined delegate returns the result of the
        /// last one in its list, which is the one appended here. So a certificate passes only when
        /// SslPolicyErrors is None. The setting is static and covers every
        /// ServicePointManager-based connection in the process, including the Exchange and IMAP
        /// clients.
        /// </summary>
        public static void BypassCertificateError()
        {
            System.Net.Security.RemoteCertificateValidationCallback remoteCertificateValidationCallback =
                System.Net.ServicePointManager.ServerCertificateValidationCallback;
            if (RemoteCertificateValidationCallback == null)
            {
                RemoteCertificateValidationCallback =
                    delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                             System.Security.Cryptography.X509Certificates.X509Chain chain,
                             System.Net.Security.SslPolicyErrors sslerror)
                        {
                            return sslerror == System.Net.Security.SslPolicyErrors.None;
                        };
            }

            System.Net.ServicePointManager.ServerCertificateValidationCallback =
                (System.Net.Security.RemoteCertificateValidationCallback)
                System.Delegate.Combine(remoteCertificateValidationCallback, RemoteCertificateValidationCallback);
        }
        #endregion
    }
}
