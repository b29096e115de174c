namespace QuadeRio
{
    partial class Wizard
    {
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewSourceLinkToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton readSNPstfilebtn;
        private System.Windows.Forms.ToolStripButton searchToolStripButton;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.PictureBox PBExport;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label LoadViewer;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.Label lblfilesize;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnprev;
        private System.Windows.Forms.Button chkAll;
        private System.Windows.Forms.Button ChkAllRecordsProps;
        private System.Windows.Forms.Button chkAllMyfiles;
        private System.Windows.Forms.Button chkAllMyandEfiles;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnWordToPDF;
        private System.Windows.Forms.Button btnPDFOCR;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPreview;
        private System.Windows.Forms.Label lblFromAdd;
        private System.Windows.Forms.Label lblEmails;
        private System.Windows.Forms.Label lblAdd3;
        private System.Windows.Forms.Label lblReceivedDate;
        private System.Windows.Forms.Label lblSubject;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblAttachments;
        private System.Windows.Forms.ListView listView2;
        private System.Windows.Forms.SaveFileDialog sv;
        private System.ComponentModel.BackgroundWorker LoadTreeview;
        private System.ComponentModel.BackgroundWorker LoadRecords;

        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewSourceLinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.readSNPstfilebtn = new System.Windows.Forms.ToolStripButton();
            this.searchToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.PBExport = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.LoadViewer = new System.Windows.Forms.Label();
            this.lblResult = new System.Windows.Forms.Label();
            this.lblfilesize = new System.Windows.Forms.Label();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.listView1 = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.btnprev = new System.Windows.Forms.Button();
            this.chkAll = new System.Windows.Forms.Button();
            this.ChkAllRecordsProps = new System.Windows.Forms.Button();
            this.chkAllMyfiles = new System.Windows.Forms.Button();
            this.chkAllMyandEfiles = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnWordToPDF = new System.Windows.Forms.Button();
            this.btnPDFOCR = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPreview = new System.Windows.Forms.TabPage();
            this.lblFromAdd = new System.Windows.Forms.Label();
            this.lblEmails = new System.Windows.Forms.Label();
            this.lblAdd3 = new System.Windows.Forms.Label();
            this.lblReceivedDate = new System.Windows.Forms.Label();
            this.lblSubject = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblAttachments = new System.Windows.Forms.Label();
            this.listView2 = new System.Windows.Forms.ListView();
            this.sv = new System.Windows.Forms.SaveFileDialog();
            this.LoadTreeview = new System.ComponentModel.BackgroundWorker();
            this.LoadRecords = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            //
            // menuStrip1, toolStrip1, statusStrip1
            //
            this.helpToolStripMenuItem.Text = "Help";
            this.helpToolStripMenuItem.DropDownItems.Add(this.viewSourceLinkToolStripMenuItem);
            this.viewSourceLinkToolStripMenuItem.Text = "View source";
            this.viewSourceLinkToolStripMenuItem.Click += new System.EventHandler(this.viewSourceLinkToolStripMenuItem_Click);
            this.menuStrip1.Items.Add(this.helpToolStripMenuItem);
            this.readSNPstfilebtn.Text = "Open Folder";
            this.readSNPstfilebtn.Click += new System.EventHandler(this.PBExport_Click);
            this.searchToolStripButton.Text = "Search";
            this.searchToolStripButton.Click += new System.EventHandler(this.searchToolStripButton_Click);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.readSNPstfilebtn, this.searchToolStripButton });
            this.statusStrip1.Items.Add(this.toolStripStatusLabel1);
            //
            // Left: the folder and its tree. The two pictures are blank placeholders.
            //
            this.PBExport.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PBExport.Location = new System.Drawing.Point(8, 56);
            this.PBExport.Size = new System.Drawing.Size(32, 32);
            this.PBExport.Click += new System.EventHandler(this.PBExport_Click);
            this.pictureBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox3.Location = new System.Drawing.Point(48, 56);
            this.pictureBox3.Size = new System.Drawing.Size(32, 32);
            this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
            this.LoadViewer.Location = new System.Drawing.Point(88, 56);
            this.LoadViewer.Size = new System.Drawing.Size(80, 16);
            this.LoadViewer.Text = "Loading...";
            this.LoadViewer.Visible = false;
            this.lblResult.Location = new System.Drawing.Point(88, 72);
            this.lblResult.Size = new System.Drawing.Size(80, 16);
            this.lblResult.Visible = false;
            this.lblfilesize.Location = new System.Drawing.Point(176, 56);
            this.lblfilesize.Size = new System.Drawing.Size(80, 16);
            this.treeView1.CheckBoxes = true;
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new System.Drawing.Point(8, 96);
            this.treeView1.Size = new System.Drawing.Size(250, 520);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            //
            // Right: the message list, its buttons and the preview
            //
            for (int i = 0; i < 4; i++)
                this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
            this.listView1.CheckBoxes = true;
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(266, 56);
            this.listView1.Size = new System.Drawing.Size(726, 250);
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.View = System.Windows.Forms.View.Details;
            System.Windows.Forms.Button[] buttons = { this.btnprev, this.chkAll, this.ChkAllRecordsProps, this.chkAllMyfiles, this.chkAllMyandEfiles, this.btnExport, this.btnWordToPDF, this.btnPDFOCR };
            string[] captions = { "Preview", "Tick Mails", "Tick All", "Tick Attached", "Tick Attached (All)", "Export", "Word to PDF", "PDF OCR" };
            for (int i = 0, x = 266; i < buttons.Length; x += buttons[i].Width + 4, i++)
            {
                buttons[i].Location = new System.Drawing.Point(x, 312);
                buttons[i].Size = new System.Drawing.Size(System.Windows.Forms.TextRenderer.MeasureText(captions[i], buttons[i].Font).Width + 16, 25);
                buttons[i].Text = captions[i];
            }
            this.btnprev.Click += new System.EventHandler(this.btnprev_Click);
            this.chkAll.Click += new System.EventHandler(this.chkAll_Click);
            this.ChkAllRecordsProps.Click += new System.EventHandler(this.ChkAllRecordsProps_Click);
            this.chkAllMyfiles.Click += new System.EventHandler(this.chkAllMyfiles_Click);
            this.chkAllMyandEfiles.Click += new System.EventHandler(this.chkAllMyandEfiles_Click);
            this.btnExport.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnExport_Click);
            this.btnWordToPDF.Click += new System.EventHandler(this.btnWordToPDF_Click);
            this.btnPDFOCR.Click += new System.EventHandler(this.btnPDFOCR_Click);
            System.Windows.Forms.Label[] labels = { this.lblFromAdd, this.lblEmails, this.lblAdd3, this.lblReceivedDate, this.lblSubject };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].Location = new System.Drawing.Point(8, 8 + i * 22);
                labels[i].Size = new System.Drawing.Size(700, 20);
            }
            this.lblAttachments.Location = new System.Drawing.Point(0, 0);
            this.lblAttachments.Size = new System.Drawing.Size(200, 18);
            this.lblAttachments.Text = "Attachments";
            this.listView2.Location = new System.Drawing.Point(0, 20);
            this.listView2.Size = new System.Drawing.Size(700, 90);
            this.listView2.View = System.Windows.Forms.View.List;
            this.listView2.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lsvAttach_MouseDoubleClick);
            this.panel1.Location = new System.Drawing.Point(8, 120);
            this.panel1.Size = new System.Drawing.Size(700, 110);
            this.panel1.Visible = false;
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblAttachments, this.listView2 });
            this.tabPreview.Text = "Preview";
            this.tabPreview.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblFromAdd, this.lblEmails, this.lblAdd3, this.lblReceivedDate, this.lblSubject, this.panel1 });
            this.tabControl1.Controls.Add(this.tabPreview);
            this.tabControl1.Location = new System.Drawing.Point(266, 343);
            this.tabControl1.Size = new System.Drawing.Size(726, 273);
            this.LoadTreeview.DoWork += new System.ComponentModel.DoWorkEventHandler(this.LoadTreeview_DoWork);
            this.LoadRecords.DoWork += new System.ComponentModel.DoWorkEventHandler(this.LoadRecords_DoWork);
            //
            // Wizard
            //
            this.ClientSize = new System.Drawing.Size(1000, 645);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.PBExport, this.pictureBox3, this.LoadViewer, this.lblResult, this.lblfilesize, this.treeView1, this.listView1, this.btnprev, this.chkAll, this.ChkAllRecordsProps, this.chkAllMyfiles, this.chkAllMyandEfiles, this.btnExport, this.btnWordToPDF, this.btnPDFOCR, this.tabControl1, this.toolStrip1, this.menuStrip1, this.statusStrip1 });
            this.MainMenuStrip = this.menuStrip1;
            this.Text = "MBOX Viewer";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
