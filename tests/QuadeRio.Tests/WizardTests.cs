/*
 * UI tests that drive the Wizard form through its private controls. Each test opens a folder
 * written by Data.Mailboxes through the folder dialog that Dialogs answers, and selects a mailbox
 * node in the tree. It then waits for the LoadRecords worker and checks list rows, preview labels,
 * saved attachments, search results, tick buttons, export sources or the programs started by tool
 * buttons. Dialogs is always created before the Wizard, so that dialogs opened by clicks are
 * answered. Its.Pump is what lets worker results and timer ticks reach the form between steps.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace QuadeRio.Tests
{
    public class WizardTests
    {
        /// <summary>
        /// FolderPath is set before the click because the folder dialog is answered by the Dialogs
        /// timer while the click handler is still running; the tree having a root node marks the
        /// folder as read.
        /// </summary>
        static Wizard Open(Dialogs dialogs, string dir)
        {
            Wizard wizard = new Wizard();
            wizard.Show();
            dialogs.FolderPath = dir;
            Its.Get<ToolStripButton>(wizard, "readSNPstfilebtn").PerformClick();
            Its.Pump(() => Its.Get<TreeView>(wizard, "treeView1").Nodes.Count > 0);
            return wizard;
        }

        /// <summary>
        /// Walks down from the root by child node Name, which for entries of the folder is the file
        /// or folder name, then waits until LoadRecords is idle so the rows read afterwards are
        /// complete.
        /// </summary>
        static void Select(Wizard wizard, params string[] path)
        {
            TreeNode node = Its.Get<TreeView>(wizard, "treeView1").Nodes[0];
            foreach (string name in path)
                node = node.Nodes[name];
            Its.Get<TreeView>(wizard, "treeView1").SelectedNode = node;
            Its.Pump(() => !Its.Get<BackgroundWorker>(wizard, "LoadRecords").IsBusy);
        }

        static ListView Rows(Wizard wizard) => Its.Get<ListView>(wizard, "listView1");

        static string Label(Wizard wizard, string name) => Its.Get<Label>(wizard, name).Text;

        /// <summary>
        /// Selects one row and clicks the preview button, which fills the preview labels from that
        /// row's message.
        /// </summary>
        static void Preview(Wizard wizard, int row)
        {
            Rows(wizard).Items[row].Selected = true;
            Its.Get<Button>(wizard, "btnprev").PerformClick();
        }

        [Fact]
        public void OpenFolderShowsItsFilesAndSubFolders()
        {
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = new Wizard())
            {
                // With no FolderPath set the folder dialog is cancelled, and PBExport is still
                // expected to be visible.
                wizard.Show();
                Its.Get<ToolStripButton>(wizard, "readSNPstfilebtn").PerformClick();
                Assert.True(Its.Get<PictureBox>(wizard, "PBExport").Visible);
            }
            string dir = Data.Mailboxes();
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = Open(dialogs, dir))
            {
                TreeNode root = Its.Get<TreeView>(wizard, "treeView1").Nodes[0];
                // The root node's name and text are the full folder path.
                Assert.Equal(dir, root.Name);
                Assert.Equal(dir, root.Text);
                // The subfolder comes before the files, and the files are in name order.
                Assert.Equal(new[] { "sub", "inbox.mbox", "sent.mbox" }, root.Nodes.Cast<TreeNode>().Select(n => n.Name));
                Assert.Equal("archive.mbox", root.Nodes["sub"].Nodes[0].Name);
                // LoadViewer is expected to be hidden once loading has ended.
                Assert.False(Its.Get<Label>(wizard, "LoadViewer").Visible);
            }
        }

        [Fact]
        public void SelectingMailboxListsItsMessagesAndTasks()
        {
            string dir = Data.Mailboxes();
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = Open(dialogs, dir))
            {
                Select(wizard, "inbox.mbox");
                // Opening with FileShare.None succeeds only if listing the mailbox left no handle
                // open on the file.
                File.Open(Path.Combine(dir, "inbox.mbox"), FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
                ListViewItem[] rows = Rows(wizard).Items.Cast<ListViewItem>().ToArray();
                // Pos, EntryId, PosIndex (attachment mark), From, ReceivedDate, Subject; the
                // quoted ">From " lines do not split a message.
                Assert.Equal(new[] { "1", "2", "3", "4" }, rows.Select(r => r.SubItems[1].Text));
                // Only message 2 carries an attachment.
                Assert.Equal(new[] { "Not Attached", "Attached", "Not Attached", "Not Attached" }, rows.Select(r => r.SubItems[2].Text));
                // The From column holds the bare address, without the display name.
                Assert.Equal("dave@example.org", rows[3].SubItems[3].Text);
                Assert.Contains("2026", rows[0].SubItems[4].Text);
                Assert.Equal("Invoice 12", rows[1].SubItems[5].Text);
                // Image index 1 marks the attached row, matching the Attached text.
                Assert.Equal(new[] { 0, 1, 0, 0 }, rows.Select(r => r.ImageIndex));
                // The one task comes from the calendar part of message 3.
                Assert.Equal("Items: 4  Tasks: 1", Its.Get<ToolStripStatusLabel>(wizard, "toolStripStatusLabel1").Text);

                // Selecting another mailbox replaces both the rows and the counts.
                Select(wizard, "sent.mbox");
                Assert.Equal(new[] { "Sent one", "Sent two" }, Rows(wizard).Items.Cast<ListViewItem>().Select(r => r.SubItems[5].Text));
                Assert.Equal("Items: 2  Tasks: 0", Its.Get<ToolStripStatusLabel>(wizard, "toolStripStatusLabel1").Text);
            }
        }

        /// <summary>
        /// Rows 0, 2 and 3 carry no attachment; cc is empty where the message has no Cc header.
        /// </summary>
        [Theory]
        [InlineData(0, "First hello", "Alice Smith <alice@example.com>", "Carol <carol@example.com>")]
        [InlineData(2, "Task for you", "Alice Smith <alice@example.com>", "")]
        [InlineData(3, "Last one", "Dave <dave@example.org>", "")]
        public void PreviewShowsTheSelectedMessage(int row, string subject, string from, string cc)
        {
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = Open(dialogs, Data.Mailboxes()))
            {
                Select(wizard, "inbox.mbox");
                Preview(wizard, row);
                Assert.Equal(subject, Label(wizard, "lblSubject"));
                Assert.Equal(from, Label(wizard, "lblFromAdd"));
                Assert.Equal("Bob <bob@example.com>", Label(wizard, "lblEmails"));
                Assert.Equal(cc, Label(wizard, "lblAdd3"));
                Assert.Contains("2026", Label(wizard, "lblReceivedDate"));
                // Without an attachment the attachment panel stays hidden.
                Assert.False(Its.Get<Panel>(wizard, "panel1").Visible);
                Assert.Equal(row, Its.Get<int>(wizard, "SelectedPos"));
            }
        }

        [Fact]
        public void DoubleClickedAttachmentIsSavedWithItsBytes()
        {
            // The save dialog receives this path through SavePath.
            string saved = Path.Combine(Data.NewFolder(), "copy.bin");
            using (Dialogs dialogs = new Dialogs { SavePath = saved })
            using (Wizard wizard = Open(dialogs, Data.Mailboxes()))
            {
                Select(wizard, "inbox.mbox");
                // Row 1 is the message carrying report.bin, so the attachment panel shows.
                Preview(wizard, 1);
                Assert.True(Its.Get<Panel>(wizard, "panel1").Visible);
                ListView attachments = Its.Get<ListView>(wizard, "listView2");
                Assert.Equal("report.bin", attachments.Items.Cast<ListViewItem>().Single().Text);
                attachments.Items[0].Selected = true;
                // Calls the double-click handler directly with a two-click left button event; its
                // save dialog is answered with SavePath, and the file must hold exactly the
                // decoded bytes.
                Its.Call(wizard, "lsvAttach_MouseDoubleClick", attachments, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                Assert.Equal(Data.AttachmentBytes, File.ReadAllBytes(saved));
            }
        }

        [Fact]
        public void SearchNeedsAnOpenFolderThenListsMatches()
        {
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = new Wizard())
            {
                wizard.Show();
                Its.Get<ToolStripButton>(wizard, "searchToolStripButton").PerformClick();
                // With no folder open, the search button only shows this message box.
                Assert.Equal("No PST file is present to search. Please add PST to open...", dialogs.Messages.Single());
            }
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = Open(dialogs, Data.Mailboxes()))
            {
                Select(wizard, "inbox.mbox");
                string[] found = null;
                // Runs while the search form is shown: the upper-case text expects matching to
                // ignore case, and columns 0 and 3 give position and subject.
                dialogs.On<SearchMails>(search =>
                {
                    Its.Get<TextBox>(search, "txtSearch").Text = "ALICE";
                    Its.Get<Button>(search, "btnSearch").PerformClick();
                    found = Its.Get<ListView>(search, "lsvResult").Items.Cast<ListViewItem>().Select(r => r.SubItems[0].Text + " " + r.SubItems[3].Text).ToArray();
                });
                Its.Get<ToolStripButton>(wizard, "searchToolStripButton").PerformClick();
                // Surfaces any assertion or exception raised inside the action, once the click has
                // returned.
                dialogs.Check();
                // Message 4 has another sender, so it is expected to be absent.
                Assert.Equal(new[] { "1 First hello", "2 Invoice 12", "3 Task for you" }, found);
            }
        }

        [Fact]
        public void TickButtonsTickTheRowsTheirRulesName()
        {
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = Open(dialogs, Data.Mailboxes()))
            {
                Select(wizard, "inbox.mbox");
                // An extra row with image index 3, a kind the mailbox does not produce, shows each
                // button's rule on a second kind of row.
                Rows(wizard).Items.Add(new ListViewItem("other") { ImageIndex = 3 });
                Func<bool[]> ticks = () => Rows(wizard).Items.Cast<ListViewItem>().Select(r => r.Checked).ToArray();
                // By image index (0, 1, 0, 0, 3): chkAllMyfiles and chkAllMyandEfiles tick indexes
                // 1 and 3, chkAll ticks 0 and 1, ChkAllRecordsProps ticks all. Each button
                // replaces the earlier ticks rather than adding to them.
                Its.Get<Button>(wizard, "chkAllMyfiles").PerformClick();
                Assert.Equal(new[] { false, true, false, false, true }, ticks());
                Its.Get<Button>(wizard, "chkAll").PerformClick();
                Assert.Equal(new[] { true, true, true, true, false }, ticks());
                Its.Get<Button>(wizard, "chkAllMyandEfiles").PerformClick();
                Assert.Equal(new[] { false, true, false, false, true }, ticks());
                Its.Get<Button>(wizard, "ChkAllRecordsProps").PerformClick();
                Assert.Equal(new[] { true, true, true, true, true }, ticks());
            }
        }

        [Fact]
        public void ExportNeedsASelectedRowThenOpensTheConverterForTheTickedFiles()
        {
            string dir = Data.Mailboxes();
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = Open(dialogs, dir))
            {
                Select(wizard, "inbox.mbox");
                // With no selected row, export only shows a message box.
                Its.Call(wizard, "btnExport_Click", wizard, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.Equal("Please select An Item", dialogs.Messages.Single());

                object[] sources = null;
                // Registered before the click, so the converter form's source list is copied while
                // that form is shown.
                dialogs.On<frmMainControl>(converter => sources = converter.srcMboxFiles.ToArray());
                Rows(wizard).Items[0].Selected = true;
                Its.Call(wizard, "btnExport_Click", wizard, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                dialogs.Check();
                // With no tree node ticked, the only source is the selected mailbox, joined to the
                // folder with a backslash.
                Assert.Equal(new object[] { dir + "\\inbox.mbox" }, sources);

                TreeNode root = Its.Get<TreeView>(wizard, "treeView1").Nodes[0];
                // Ticked tree nodes become the sources instead, expected in tree order with the
                // subfolder's file first.
                root.Nodes["sent.mbox"].Checked = true;
                root.Nodes["sub"].Nodes["archive.mbox"].Checked = true;
                dialogs.On<frmMainControl>(converter => sources = converter.srcMboxFiles.ToArray());
                Its.Call(wizard, "btnExport_Click", wizard, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                dialogs.Check();
                Assert.Equal(new object[] { dir + "\\sub\\archive.mbox", dir + "\\sent.mbox" }, sources);
            }
        }

        [Fact]
        public void ToolButtonsAndLinksStartTheirPrograms()
        {
            // Programs started by name now resolve in StandIns, and the test expects one log line
            // for each program started.
            string log = Data.UseStandIns();
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = Open(dialogs, Data.Mailboxes()))
            {
                Select(wizard, "inbox.mbox");
                // Rows are cleared so the count below shows that the list was read again after the
                // OCR button.
                Rows(wizard).Items.Clear();
                Its.Get<Button>(wizard, "btnWordToPDF").PerformClick();
                Its.Get<Button>(wizard, "btnPDFOCR").PerformClick();
                Its.Pump(() => !Its.Get<BackgroundWorker>(wizard, "LoadRecords").IsBusy);
                // After the OCR tool the list is read again.
                Assert.Equal(4, Rows(wizard).Items.Count);
                // The picture box and the menu item are each expected to open the same link, which
                // with the two tools makes four log lines.
                Its.Call(wizard, "pictureBox3_Click", wizard, EventArgs.Empty);
                Its.Call(wizard, "viewSourceLinkToolStripMenuItem_Click", wizard, EventArgs.Empty);
                // The programs run in their own processes, so the log is polled, for at most 20
                // seconds.
                Its.Pump(() => File.Exists(log) && File.ReadAllLines(log).Length == 4, 20);
                // The processes may write in any order, so lines are sorted by a key: the Word
                // tool first, then the OCR tool, then the links.
                Assert.Equal(new[] { "WordtoPDF.exe", "TestOCR.exe", "https://source.example/viewer", "https://source.example/viewer" }, File.ReadAllLines(log).Select(l => l.Trim()).OrderBy(l => l == "TestOCR.exe" ? 1 : l.StartsWith("W") ? 0 : 2));
            }
        }
    }
}
