/*
 * Browses mailbox files in mboxrd format. One background job fills the tree with the contents of
 * defaultDir. Another reads the mailbox at filePath with Aspose.Email and lists one row per
 * message, passing each row to the UI thread. While listing, it records the stream position after
 * each message, so DisplayRequiredPage can later seek straight to any message instead of rereading
 * from the start; the listing must therefore run first, on the same filePath. A second pass over
 * the file counts task items, and the remaining handlers save an attachment or open the conversion
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using Aspose.Email;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Mapi;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// These signatures are used with Control.Invoke to re-enter the matching Handle...Item
        /// method on the UI thread; iTot is passed along but never read by those handlers.
        /// </summary>
        delegate void AddCalendarItemDelegate(CalendarClass item, int iTot);
        delegate void AddContactsItemDelegate(ContactsClass item, int iTot);
        delegate void AddInboxItemDelegate(InBoxClass item, int iTot);

        List<CalendarClass> calendars = new List<CalendarClass>();
        List<TasksClass> tasks = new List<TasksClass>();
        List<MapiAttachment> _attachments = new List<MapiAttachment>();
        // Stream position after each listed message, that is where the next one starts.
        List<long> indexOfItemList = new List<long>();
        /// <summary>
        /// Filled in the same step as indexOfItemList, so entry k holds serial k + 1, the message
        /// whose end offset is indexOfItemList[k].
        /// </summary>
        List<int> priorityOfItemList = new List<int>();
        List<string> fullPathToSelectedNode = new List<string>();
        List<string> folders = new List<string>();
        int iTotalCalendars;
        /// <summary>
        /// Index of the message last shown by DisplayRequiredPage.
        /// </summary>
        int SelectedPos;
        int selectedNodeImage;
        bool isAttachmentDownload;
        /// <summary>
        /// When set, ReadMessages stops listing at the next message it reaches.
        /// </summary>
        bool isDownload;
        bool isSubDirs;
        bool isWindowExplorer;
        bool Dataloaded;
        string filePath;
        string selectedPath;
        string defaultDir;
        string pdfFile;
        TreeNode selectedNode;

        public Wizard()
        {
            InitializeComponent();
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            CreateAllNodesForOtherfiles();
        }

        /// <summary>
        /// Fills the tree from defaultDir: the root is named by the folder's full path, its
        /// children by their file or folder names, sub-folders recursively.
        /// </summary>
        private void LoadTreeview_DoWork(object sender, DoWorkEventArgs e)
        {
            // The root's text and key are the full path, while children carry only their names, so
            // a child's location is the root path joined with the names on the way down.
            TreeNode root = new TreeNode(defaultDir) { Name = defaultDir };
            AddFolderNodes(root, defaultDir);
            // The tree is built off the UI thread and attached in one Invoke, because controls may
            // only be changed on the thread that created them; the loading sign is hidden in the
            // same call.
            this.Invoke(new MethodInvoker(() => { treeView1.Nodes.Add(root); root.Expand(); LoadViewer.Visible = false; }));
        }

        private static void AddFolderNodes(TreeNode node, string folder)
        {
            // Sub-folders come first, each fully recursed before the next, then files. Both are
            // sorted by full path with the default string comparer, which orders by name within
            // one folder. Nodes.Add returns the new child, which becomes the parent for the
            // recursion.
            foreach (string dir in Directory.GetDirectories(folder).OrderBy(d => d))
                AddFolderNodes(node.Nodes.Add(Path.GetFileName(dir), Path.GetFileName(dir)), dir);
            foreach (string file in Directory.GetFiles(folder).OrderBy(f => f))
                node.Nodes.Add(Path.GetFileName(file), Path.GetFileName(file));
        }

        private void LoadRecords_DoWork(object sender, DoWorkEventArgs e)
        {
            // Both lists are cleared before ReadMessages appends to them, so a reload starts with
            // no offsets left over from an earlier mailbox.
            indexOfItemList.Clear();
            priorityOfItemList.Clear();
            ReadMessages();
        }

        /// <summary>
        /// Adds one message row in the ShowInboxData layout, marked with image 1 when it has
        /// attachments and 0 when not. Same pattern as HandleAddCalendarItem.
        /// </summary>
        void HandleAddInboxItem(InBoxClass item, int iTot)
        {
            try
            {
                // On the UI thread the row is built directly. From a worker thread the method
                // calls itself through Invoke, which blocks until the row is added. A null item
                // adds nothing, and any exception is swallowed.
                if (!listView1.InvokeRequired)
                {
                    if (item != null)
                    {
                        // The item's own text stays empty, so Serial lands in the second column,
                        // followed by Att, From, DateTime and Subject.
                        ListViewItem AppInfo = new ListViewItem(); AppInfo.SubItems.Add(item.Serial); AppInfo.SubItems.Add(item.Att); AppInfo.SubItems.Add(item.From); AppInfo.SubItems.Add(item.DateTime); AppInfo.SubItems.Add(item.Subject);
                        AppInfo.ImageIndex = item.Att == "Attached" ? 1 : 0;
                        listView1.Items.Add(AppInfo);
                    }
                }
                else
                {
                    object[] o = { item, iTot };
                    var iController = this.Invoke(new AddInboxItemDelegate(HandleAddInboxItem), o);
                }
            }
            catch { }
        }

        /// <summary>
        /// 0 shows the loading sign; -1 hides it and marks the data loaded.
        /// </summary>
        void HandleAddProgress(object sender, int iValue)
        {
            // Re-enters itself on the UI thread; values other than 0 and -1 change nothing.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<object, int>(HandleAddProgress), sender, iValue);
                return;
            }
            if (iValue == 0)
                LoadViewer.Visible = true;
            else if (iValue == -1)
            {
                LoadViewer.Visible = false;
                Dataloaded = true;
            }
        }

        /// <summary>
        /// Shows message first (0-based) of the open mailbox in the preview tab.
        /// </summary>
        private void DisplayRequiredPage(int first, int last, int listIndex)
        {
            using (FileStream fStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                // Example: first = 2 seeks to indexOfItemList[1], the offset stored after the
                // second message, so the reader returns the third one; first = 0 reads from the
                // file start. The file is reopened on every call, and last and listIndex are not
                // read.
                fStream.Position = first == 0 ? 0 : indexOfItemList[first - 1];
                MailMessage message = new MboxrdStorageReader(fStream, new MboxLoadOptions()).ReadNextMessage();
                MapiMessage eml = MapiMessage.FromMailMessage(message);
                lblFromAdd.Text = Convert.ToString(message.From);
                lblEmails.Text = message.To.ToString();
                lblAdd3.Text = message.CC.ToString();
                lblReceivedDate.Text = eml.ClientSubmitTime.ToString();
                lblSubject.Text = eml.Subject;
                MyMapiMessage(eml);
            }
            // This is set only after the labels are filled, so if reading throws, SelectedPos
            // keeps the earlier message.
            SelectedPos = first;
        }

        /// <summary>
        /// The mailbox's task items are the messages with a text/calendar part holding a VTODO.
        /// Their count follows the item count in the status strip.
        /// </summary>
        private void ReadTasks()
        {
            tasks.Clear();
            try
            {
                using (FileStream fStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    MboxrdStorageReader reader = new MboxrdStorageReader(fStream, new MboxLoadOptions());
                    // serial counts every message the reader returns, while ReadMessages counts
                    // only messages that reached their row, so the two numberings can differ.
                    int serial = 0;
                    for (MailMessage message = reader.ReadNextMessage(); message != null; message = reader.ReadNextMessage())
                    {
                        serial++;
                        // A task is a message with an alternate view whose media type is
                        // text/calendar, in any letter case, and whose text contains BEGIN:VTODO;
                        // a calendar part holding only VEVENT entries does not count.
                        if (message.AlternateViews.Exists(v => v.MediaType.Equals("text/calendar", StringComparison.OrdinalIgnoreCase) && v.Text.Contains("BEGIN:VTODO")))
                            tasks.Add(new TasksClass { SenderName = Convert.ToString(message.From), Serial = serial.ToString(), Subject = message.Subject });
                    }
                }
            }
            catch { }
            // Any read error ends the scan but keeps the tasks found so far; the label shows
            // listView1's row count next to the task count.
            toolStripStatusLabel1.Text = string.Concat("Items: ", listView1.Items.Count, "  Tasks: ", tasks.Count);
        }

        void HandleAddCalendarItem(CalendarClass item, int iTot)
        {
            try
            {
                // Unlike HandleAddInboxItem, this UI-thread branch still goes through Invoke; when
                // called from the UI thread, Invoke runs the delegate at once.
                if (!listView1.InvokeRequired)
                {
                    if (item != null)
                    {
                        // The row has empty item text, then Serial, StartingDate and Subject;
                        // level and fileSize only hold the added sub-items.
                        System.Windows.Forms.ListViewItem AppInfo = new System.Windows.Forms.ListViewItem(); AppInfo.SubItems.Add(item.Serial); ListViewItem.ListViewSubItem level = AppInfo.SubItems.Add(item.StartingDate); ListViewItem.ListViewSubItem fileSize = AppInfo.SubItems.Add(item.Subject);
                        var iInvoke = this.Invoke(new System.Windows.Forms.MethodInvoker(() => { listView1.Items.Add(AppInfo); }));
                    }
                }
                else
                {

                    object[] o = { item, iTot };
                    var iController = this.Invoke(new AddCalendarItemDelegate(HandleAddCalendarItem), o);

                }
            }
            catch { }
        }


        void HandleAddContactsItem(ContactsClass item, int iTot)
        {
            try
            {
                if (!listView1.InvokeRequired)
                {
                    if (item != null)
                    {
                        // Twelve columns follow the empty item text, in this order: SNo, FullName,
                        // Email, Company, JobTitle, WebPageAddress, BusinessAddress,
                        // BusinessPhoneNo, HomePhoneNo, BusinessFaxNo, MobilePhoneNo and
                        // HomeAddress.
                        System.Windows.Forms.ListViewItem AppInfo = new System.Windows.Forms.ListViewItem(); AppInfo.SubItems.Add(item.SNo); ListViewItem.ListViewSubItem level = AppInfo.SubItems.Add(item.FullName); ListViewItem.ListViewSubItem fileSize = AppInfo.SubItems.Add(item.Email); ListViewItem.ListViewSubItem Company = AppInfo.SubItems.Add(item.Company); ListViewItem.ListViewSubItem JobTitle = AppInfo.SubItems.Add(item.JobTitle); ListViewItem.ListViewSubItem WebPageAddress = AppInfo.SubItems.Add(item.WebPageAddress); ListViewItem.ListViewSubItem BusinessAaddress = AppInfo.SubItems.Add(item.BusinessAddress); ListViewItem.ListViewSubItem BusinessPhoneNo = AppInfo.SubItems.Add(item.BusinessPhoneNo); ListViewItem.ListViewSubItem HomePhoneNo = AppInfo.SubItems.Add(item.HomePhoneNo); ListViewItem.ListViewSubItem BusinessFaxNo = AppInfo.SubItems.Add(item.BusinessFaxNo); ListViewItem.ListViewSubItem MobilePhoneNo = AppInfo.SubItems.Add(item.MobilePhoneNo); ListViewItem.ListViewSubItem HomeAddress = AppInfo.SubItems.Add(item.HomeAddress);
                        var iInvoke = this.Invoke(new System.Windows.Forms.MethodInvoker(() => { listView1.Items.Add(AppInfo); }));
                    }
                }
                else
                {

                    object[] o = { item, iTot };
                    var iController = this.Invoke(new AddContactsItemDelegate(HandleAddContactsItem), o);

                }
            }
            catch { }
        }



        private void ReadMessages()
        {
            try
            {

                // Per-run state is reset first; calendars and iTotalCalendars are reset here, but
                // the message loop does not fill them.
                calendars.Clear();
                isAttachmentDownload = false;
                iTotalCalendars = 0;
                string subject;
                int m_count = 0;
                // Shows the loading sign; the success path and the failure path below both end
                // with -1, which hides it again.
                HandleAddProgress(null, 0);
                FileStream fStream = null;
                MboxrdStorageReader reader = null;
                try
                {
                    fStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    reader = new MboxrdStorageReader(fStream, new MboxLoadOptions());
                    MailMessage message = reader.ReadNextMessage();
                    while (message != null)
                    {
                        try
                        {
                            // Setting isDownload stops the listing before the next message is
                            // converted; the offsets already stored stay usable.
                            if (isDownload)
                            {
                                break;
                            }
                            else
                            {
                                MapiMessage eml = MapiMessage.FromMailMessage(message);
                                string att = "Not Attached";
                                // The row marker depends on the MAPI attachment count: one or more
                                // gives "Attached", which HandleAddInboxItem turns into image 1.
                                if (eml.Attachments.Count >= 1)
                                    att = "Attached";

                                m_count += 1;

                                string dt = eml.ClientSubmitTime.ToLongDateString();
                                string sDateTime = string.Empty;
                                // The column holds the long date, a space and the long time, both
                                // in the current culture; if reading the time throws, the column
                                // stays empty.
                                try { DateTime dtt = eml.ClientSubmitTime; sDateTime = dt + " " + dtt.ToLongTimeString(); }
                                catch { }
                                
                                string from = string.Empty;
                                try { from = eml.SenderEmailAddress; }
                                catch { }
                                string to = string.Empty;
                                try { to = eml.DisplayTo; }
                                catch { }
                                try
                                {
                                    // A null subject throws on Length and lands in the catch, so
                                    // null and empty subjects both end up as "".
                                    subject = eml.Subject;
                                    if (subject.Length == 0)
                                        subject = "";
                                }
                                catch
                                {
                                    subject = "";
                                }

                                // m_count rises only for messages that reach this point, so the
                                // serials stay consecutive over the listed rows.
                                HandleAddInboxItem(new InBoxClass() { Att = att, Serial = m_count.ToString(), DateTime = sDateTime, From = from, To = to, Subject = subject }, m_count);

                                // Read after the row is added, this is the offset stored for
                                // message m_count; DisplayRequiredPage later seeks to it to reach
                                // the message with 0-based index m_count.
                                long n = fStream.Position;//Get position in file
                                indexOfItemList.Add(n);//Add Position
                                priorityOfItemList.Add(m_count);
                                toolStripStatusLabel1.Text = string.Concat("Items: ", listView1.Items.Count);
                            }
                        }
                        catch { }
                        try
                        {
                            // A failed read is retried once. If the retry throws too, the
                            // exception leaves the loop, the finally closes the reader and the
                            // file, and the tasks pass and progress -1 still run.
                            message = reader.ReadNextMessage();
                        }
                        catch
                        {
                            message = reader.ReadNextMessage();
                        }
                    }



                }
                catch { }
                finally
                {
                    // The reader is disposed before the stream it reads from is closed; either one
                    // is null if opening failed.
                    if (reader != null)
                        reader.Dispose();
                    if (fStream != null)
                        fStream.Close();
                }
                // ReadTasks reopens filePath for its own pass, after the listing stream has been
                // closed.
                ReadTasks();
                HandleAddProgress(null, -1);
                
            }
            catch
            {
                // This runs only when something outside the inner read fails, such as the progress
                // call or ReadTasks' label update; the two calls come in the reverse order of the
                // success path.
                HandleAddProgress(null, -1);
                ReadTasks();
            }
        }

        void lsvAttach_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Relies on _attachments holding attachments in the same order as the rows of
            // listView2.
            Aspose.Email.Mapi.MapiAttachment eml = _attachments[listView2.Items.IndexOf(listView2.SelectedItems[0])];
            // Example: an attachment named report.pdf gives the filter ".pdf Files|*.pdf" and
            // proposes report.pdf as the file name; a name without an extension gives " Files|*",
            // which matches every file.
            sv.Filter = System.IO.Path.GetExtension(eml.FileName) + " Files|*" + System.IO.Path.GetExtension(eml.FileName);
            sv.FileName = System.IO.Path.GetFileName(eml.FileName);
            // The attachment is written only when the user confirms; cancelling saves nothing.
            if (sv.ShowDialog() == DialogResult.OK)
                eml.Save(sv.FileName);
        }

        private void btnExport_Click(object sender, MouseEventArgs e)
        {
            // Export needs at least one selected row in listView1, though the selected rows
            // themselves are not passed to the converter.
            if (listView1.SelectedItems.Count <= 0)
            {
                System.Windows.Forms.DialogResult result =
                    System.Windows.Forms.MessageBox.Show("Please select An Item");
                return;
            }
            // The ticked mailbox files, or the open one when none is ticked.
            frmMainControl converter = new frmMainControl();
            converter.WizardForm = this;
            // Only tree paths that exist as files are kept, so folder paths are dropped.
            foreach (string path in childNodesPath(treeView1.Nodes))
                if (File.Exists(path))
                    converter.srcMboxFiles.Add(path);
            if (converter.srcMboxFiles.Count == 0)
                converter.srcMboxFiles.Add(filePath);
            // ListSelectedPath receives a separate list holding the same paths.
            converter.ListSelectedPath = converter.srcMboxFiles.Cast<string>().ToList();
            converter.strSourceDirectory = defaultDir;
            // Logs go into a QuadeRio folder under the user's local application data;
            // CreateDirectory does nothing when the folder already exists.
            converter.strLogDirectoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "QuadeRio");
            Directory.CreateDirectory(converter.strLogDirectoryPath);
            converter.strMessageBoxCaption = this.Text;
            converter.blDemo = true;
            // The converter is shown modally with this form as owner, so the wizard waits until it
            // closes.
            converter.ShowDialog(this);
        }
    }
}
