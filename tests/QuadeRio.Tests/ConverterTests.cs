/*
 * Drives the MBOX-to-PDF converter through its forms. Most tests open the viewer Wizard on a
 * folder of sample mailboxes, tick mailboxes and press Export. They then check frmMainControl
 * inside the callback that Dialogs runs while the converter is shown. Results are read back from
 * the output folders and from the PDFs, parsed with iTextSharp, and the texts the forms showed are
 * read from dialogs.Messages. The naming and filter tests instead create frmMainControl directly
 * and call its GetExportFileName and MatchesFilter by name on messages read with
 * MboxrdStorageReader.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Mbox;
using iTextSharp.text.pdf;
using Xunit;

namespace QuadeRio.Tests
{
    public class ConverterTests
    {
        /// <summary>
        /// Opens the converter from the viewer's Export, for the open inbox or the ticked
        /// mailboxes, and runs the test while it is shown.
        /// </summary>
        static void WithConverter(Dialogs dialogs, string dir, Action<frmMainControl> test, params string[][] ticked)
        {
            Wizard wizard = new Wizard();
            wizard.Show();
            // Set before the click, so the folder browse that readSNPstfilebtn opens returns dir.
            dialogs.FolderPath = dir;
            Its.Get<ToolStripButton>(wizard, "readSNPstfilebtn").PerformClick();
            // The tree fills after the click returns, so the loop pumps until the root node is
            // there.
            Its.Pump(() => Its.Get<TreeView>(wizard, "treeView1").Nodes.Count > 0);
            TreeNode root = Its.Get<TreeView>(wizard, "treeView1").Nodes[0];
            Its.Get<TreeView>(wizard, "treeView1").SelectedNode = root.Nodes["inbox.mbox"];
            // Selecting inbox.mbox starts LoadRecords. The wait ensures listView1 has its items
            // before item 0 is selected.
            Its.Pump(() => !Its.Get<BackgroundWorker>(wizard, "LoadRecords").IsBusy);
            foreach (string[] path in ticked)
                path.Aggregate(root, (node, name) => node.Nodes[name]).Checked = true;
            Its.Get<ListView>(wizard, "listView1").Items[0].Selected = true;
            // Registered before the export click, so the test runs once the converter form shows.
            dialogs.On(test);
            Its.Call(wizard, "btnExport_Click", wizard, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            wizard.Dispose();
            dialogs.Dispose();
            dialogs.Check();
        }

        /// <summary>Picks a new destination under a new folder and converts into it.</summary>
        static string Convert(Dialogs dialogs, frmMainControl converter)
        {
            dialogs.FolderPath = Data.NewFolder();
            Its.Get<Button>(converter, "btnDestBrowse").PerformClick();
            Its.Get<Button>(converter, "cmdConvert").PerformClick();
            Its.Pump(() => !Its.Get<BackgroundWorker>(converter, "backgroundWorker").IsBusy);
            // The text box holds backslash paths. Turning them into '/' lets callers append parts
            // such as "/inbox.mbox".
            return Its.Get<TextBox>(converter, "txt_Selectpath").Text.Replace('\\', '/');
        }

        /// <summary>
        /// Only the file names are kept, sorted, so comparisons do not depend on the order the
        /// directory lists them in.
        /// </summary>
        static string[] Pdfs(string dir) => Directory.GetFiles(dir, "*.pdf").Select(Path.GetFileName).OrderBy(n => n).ToArray();

        [Fact]
        public void OpensWithItsDefaults()
        {
            WithConverter(new Dialogs(), Data.Mailboxes(), converter =>
            {
                Assert.Equal(0, Its.Get<ComboBox>(converter, "defaultComboListBox").SelectedIndex);
                // With no browse yet, the destination is a folder with a 14-digit name directly
                // under the Desktop.
                Assert.Matches(@"^" + System.Text.RegularExpressions.Regex.Escape(Environment.GetFolderPath(Environment.SpecialFolder.Desktop)) + @"\\\d{14}$", Its.Get<TextBox>(converter, "txt_Selectpath").Text);
                ComboBox format = Its.Get<ComboBox>(converter, "destinationType");
                // Format 13 is preselected and its combo box hidden. Switching to 16 adds the
                // SearchPage tab, which is absent before.
                Assert.Equal(13, format.SelectedIndex);
                Assert.False(format.Visible);
                Assert.DoesNotContain(Its.Get<TabPage>(converter, "SearchPage"), Its.Get<TabControl>(converter, "TabCtrl").TabPages.Cast<TabPage>());
                format.SelectedIndex = 16;
                Assert.Contains(Its.Get<TabPage>(converter, "SearchPage"), Its.Get<TabControl>(converter, "TabCtrl").TabPages.Cast<TabPage>());
                Assert.Matches("^-+MBOX to PDF Converter$", converter.Text);
            });
        }

        [Fact]
        public void DestinationIsADatedFolderUnderTheChosenOne()
        {
            Dialogs dialogs = new Dialogs { FolderPath = Data.NewFolder() };
            WithConverter(dialogs, Data.Mailboxes(), converter =>
            {
                Its.Get<Button>(converter, "btnDestBrowse").PerformClick();
                string chosen = Its.Get<TextBox>(converter, "txt_Selectpath").Text;
                Assert.Matches(@"^" + System.Text.RegularExpressions.Regex.Escape(dialogs.FolderPath) + @"\\\d{14}$", chosen);
                // The browse also creates the folder on disk, not just its name.
                Assert.True(Directory.Exists(chosen.Replace('\\', '/')));
            });
        }

        [Fact]
        public void ConvertsEachMessageToAStampedPdfWithItsAttachment()
        {
            // The returned log gets one line per program the converter starts, as read at 595 and
            // 673.
            string log = Data.UseStandIns();
            Dialogs dialogs = new Dialogs();
            WithConverter(dialogs, Data.Mailboxes(), converter =>
            {
                Label progress = Its.Get<Label>(converter, "lblProgress");
                string counted = string.Empty;
                progress.TextChanged += (s, e) => counted += progress.Text + ";";
                string output = Convert(dialogs, converter);
                Assert.Contains("Messages Processed 25;", counted);
                // Names follow the default pattern 0, the subject then day, month and year
                // unpadded. For example, "Invoice 12" dated 2 March 2026 gives "Invoice
                // 12232026.pdf".
                Assert.Equal(new[] { "First hello232026.pdf", "Invoice 12232026.pdf", "Last one232026.pdf", "Task for you232026.pdf" }, Pdfs(output + "/inbox.mbox"));
                // The trial converts 25 messages of each file; sub-folders are mirrored.
                Assert.Equal(25, Pdfs(output + "/sub/archive.mbox").Length);

                PdfReader pdf = new PdfReader(output + "/inbox.mbox/Invoice 12232026.pdf");
                string page = Encoding.UTF8.GetString(pdf.GetPageContent(1));
                // The page text holds the header block, the attachment name, the body, a line with
                // its mboxrd '>' quoting taken off, and the "License expired" stamp.
                foreach (string text in new[] { "Subject: ", "Alice Smith <alice@example.com>", "Invoice 12", "Attachments: ", "report.bin", "Hello number 2.", "(From the start, this line was quoted.)", "License expired" })
                    Assert.Contains(text, page);
                // Attachments go into the PDF as embedded files under the catalog's Names
                // dictionary.
                PdfDictionary files = pdf.Catalog.GetAsDict(PdfName.Names).GetAsDict(PdfName.Embeddedfiles);
                Assert.NotNull(files);

                string summary = File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "QuadeRio", "MBOXSummary.txt"));
                // The summary file lists each mailbox with its total and ends with the completion
                // line.
                Assert.Contains("archive.mbox" + Environment.NewLine + "   Finish - Total: 25" + Environment.NewLine, summary);
                Assert.EndsWith("Convertion completed." + Environment.NewLine, summary);
                Assert.StartsWith("Conversion has been done.", dialogs.Messages[0]);
                Assert.StartsWith("Demo version", dialogs.Messages[1]);
                // Two lines, each starting "explorer.exe /", are expected in the log.
                Its.Pump(() => File.Exists(log) && File.ReadAllLines(log).Length == 2, 20);
                Assert.All(File.ReadAllLines(log), line => Assert.StartsWith("explorer.exe /", line));
                Assert.True(Its.Get<Button>(converter, "cmdConvert").Enabled);
            }, new[] { "sub", "archive.mbox" }, new[] { "inbox.mbox" });
        }

        [Fact]
        public void AttachmentFoundBesideTheMailboxIsEmbeddedAndKept()
        {
            Dialogs dialogs = new Dialogs();
            string dir = Data.Mailboxes();
            string note = Path.Combine(dir, "Mbox-Examine", "note.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(note));
            File.WriteAllText(note, "kept");
            // Only the first blank line, the end of the headers, gets the X-Attachment-Id header,
            // which names note.txt from the Mbox-Examine folder beside the mailbox.
            File.WriteAllText(Path.Combine(dir, "inbox.mbox"), new System.Text.RegularExpressions.Regex("\n\n").Replace(Data.Message(1, "Notes café"), "\nX-Attachment-Id: \"note.txt\"\n\n", 1));
            WithConverter(dialogs, dir, converter =>
            {
                string output = Convert(dialogs, converter);
                Assert.Equal(new[] { "Notes café232026.pdf" }, Pdfs(output + "/inbox.mbox"));
                Assert.Contains("note.txt", Encoding.UTF8.GetString(new PdfReader(output + "/inbox.mbox/Notes café232026.pdf").GetPageContent(1)));
                // The file is embedded but left unchanged on disk.
                Assert.Equal("kept", File.ReadAllText(note));
            });
        }

        [Fact]
        public void CancelStopsTheRunAndNotTheNextOne()
        {
            Dialogs dialogs = new Dialogs();
            WithConverter(dialogs, Data.Mailboxes(), converter =>
            {
                dialogs.FolderPath = Data.NewFolder();
                Its.Get<Button>(converter, "btnDestBrowse").PerformClick();
                Its.Get<Button>(converter, "cmdConvert").PerformClick();
                // Cancel is pressed straight after Convert, while the worker is still running.
                Its.Get<Button>(converter, "btnCancel").PerformClick();
                Its.Pump(() => !Its.Get<BackgroundWorker>(converter, "backgroundWorker").IsBusy);
                string output = Its.Get<TextBox>(converter, "txt_Selectpath").Text.Replace('\\', '/');
                Assert.StartsWith("Conversion has been cancelled.", dialogs.Messages[0]);
                // A cancelled run leaves either no output folder or fewer than the 25 PDFs a full
                // run makes.
                Assert.True(!Directory.Exists(output) || Directory.GetFiles(output, "*.pdf", SearchOption.AllDirectories).Length < 25);
                // A fresh run converts all 25 again, so the cancel does not carry over to the next
                // run.
                Assert.Equal(25, Pdfs(Convert(dialogs, converter) + "/sub/archive.mbox").Length);
            }, new[] { "sub", "archive.mbox" });
        }

        [Fact]
        public void FilterKeepsOnlyTheMatchingMessages()
        {
            Dialogs dialogs = new Dialogs();
            WithConverter(dialogs, Data.Mailboxes(), converter =>
            {
                Its.Get<CheckBox>(converter, "chkSubject").Checked = true;
                // The match ignores case, so "ARCHIVE 1" keeps Archive 1 and Archive 10 to 19,
                // which makes 11. No inbox subject contains it.
                Its.Get<TextBox>(converter, "txtSubject").Text = "ARCHIVE 1";
                string output = Convert(dialogs, converter);
                Assert.Equal(11, Pdfs(output + "/sub/archive.mbox").Length);
                Assert.Empty(Pdfs(output + "/inbox.mbox"));
            }, new[] { "sub", "archive.mbox" }, new[] { "inbox.mbox" });
        }

        [Fact]
        public void NumberedPatternNamesByCountAndSameNamesGetASuffix()
        {
            Dialogs dialogs = new Dialogs();
            string dir = Data.Mailboxes();
            // Both messages share subject and date, so pattern 0 gives the same name twice and the
            // second copy gets "_2".
            File.WriteAllText(Path.Combine(dir, "inbox.mbox"), Data.Message(1, "Twice", date: "Mon, 02 Mar 2026 10:00:00 +0000") + Data.Message(2, "Twice", date: "Mon, 02 Mar 2026 10:00:00 +0000"));
            WithConverter(dialogs, dir, converter =>
            {
                Assert.Equal(new[] { "Twice232026.pdf", "Twice232026_2.pdf" }, Pdfs(Convert(dialogs, converter) + "/inbox.mbox"));
                Its.Get<ComboBox>(converter, "defaultComboListBox").SelectedIndex = 9;
                // Pattern 9 names each file by its running count, starting at 1.
                Assert.Equal(new[] { "1.pdf", "2.pdf" }, Pdfs(Convert(dialogs, converter) + "/inbox.mbox"));
            });
        }

        [Fact]
        public void RunStartsTheArchiverWhenItIsThere()
        {
            string log = Data.UseStandIns();
            WithConverter(new Dialogs(), Data.Mailboxes(), converter =>
            {
                Button run = Its.Get<Button>(converter, "cd562295bb75ed018959544fbf16b6ae7");
                Assert.Equal("Run", run.Text);
                run.PerformClick();
                // The archiver is started from the current directory. After the directory moves to
                // the temp folder, the second click logs nothing more.
                Assert.Equal("MBoxArchiver.exe", File.ReadAllText(log).Trim());
                Environment.CurrentDirectory = Path.GetTempPath();
                run.PerformClick();
                Assert.Single(File.ReadAllLines(log));
            });
        }

        [Fact]
        public void AboutOpensAndClosingAsksFirst()
        {
            Dialogs dialogs = new Dialogs();
            bool about = false;
            dialogs.On<About>(form => about = true);
            WithConverter(dialogs, Data.Mailboxes(), converter =>
            {
                Its.Get<Button>(converter, "btnAbout").PerformClick();
                Assert.True(about);
                // Answering No to the exit question keeps the form open.
                dialogs.Answer = DialogResult.No;
                converter.Close();
                Assert.True(converter.Visible);
                Assert.Equal("Do you want to exit?", dialogs.Messages.Last());
            });
        }

        static MailMessage[] Archive(string dir)
        {
            using (FileStream stream = File.OpenRead(Path.Combine(dir, "sub", "archive.mbox")))
            {
                MboxrdStorageReader reader = new MboxrdStorageReader(stream, new MboxLoadOptions());
                // Select is lazy, so ToArray must run inside the using block, while the stream is
                // open. The 30 reads follow one another along the stream.
                return Enumerable.Range(0, 30).Select(i => reader.ReadNextMessage()).ToArray();
            }
        }

        [Theory]
        [InlineData(0, "SDMY")]
        [InlineData(1, "FSYMD")]
        [InlineData(2, "FSDMY")]
        [InlineData(3, "DMYFS")]
        [InlineData(4, "YMDhmsFS")]
        [InlineData(5, "YMDhm")]
        [InlineData(6, "FYMDhm")]
        [InlineData(7, "MDYSF")]
        [InlineData(8, "YMDFS")]
        [InlineData(9, "N")]
        public void NamingPatternsJoinTheirParts(int pattern, string parts)
        {
            MailMessage[] messages = Archive(Data.Mailboxes());
            using (frmMainControl converter = new frmMainControl())
            {
                Its.Get<ComboBox>(converter, "defaultComboListBox").SelectedIndex = pattern;
                // Message 7 is dated 09:07 UTC on 3 March 2026; message 5 has no date.
                DateTime dated = new DateTimeOffset(2026, 3, 3, 9, 7, 0, TimeSpan.Zero).LocalDateTime;
                // Message 5 has no date, so its date parts come from DateTime.MinValue: day 1,
                // month 1, year 1, time 0.
                foreach (var (message, date, subject) in new[] { (messages[6], dated, "Archive 7 café"), (messages[4], DateTime.MinValue, "Archive 5 café") })
                {
                    // Letters map to parts: S is the subject, F the sender with '<' and '>' turned
                    // into '_', N the number passed in (42), and D, M, Y, h, m, s the unpadded
                    // date parts. For example, pattern 0 on message 7 gives "Archive 7 café" then
                    // 3, 3 and 2026.
                    string expected = string.Concat(parts.Select(p =>
                        p == 'S' ? subject : p == 'F' ? "Alice Smith _alice@example.com_" : p == 'N' ? "42" :
                        (p == 'D' ? date.Day : p == 'M' ? date.Month : p == 'Y' ? date.Year : p == 'h' ? date.Hour : p == 'm' ? date.Minute : date.Second).ToString()));
                    Assert.Equal(expected, Its.Call(converter, "GetExportFileName", MapiMessage.FromMailMessage(message), message, 42));
                }
            }
        }

        [Fact]
        public void FilterRulesAllMustMatchAndEmptyTextMatchesNothing()
        {
            MailMessage message = Archive(Data.Mailboxes())[6];
            using (frmMainControl converter = new frmMainControl())
            {
                Func<bool> matches = () => (bool)Its.Call(converter, "MatchesFilter", MapiMessage.FromMailMessage(message), message.From.ToString(), message.Date);
                Assert.True(matches());
                Its.Get<CheckBox>(converter, "chkSubject").Checked = true;
                // A ticked subject rule with empty text matches nothing.
                Assert.False(matches());
                Its.Get<TextBox>(converter, "txtSubject").Text = "archive 7";
                // The subject text is matched ignoring case: "archive 7" matches "Archive 7 café".
                Assert.True(matches());
                Its.Get<CheckBox>(converter, "chkFrom").Checked = true;
                Its.Get<TextBox>(converter, "txtFrom").Text = "dave";
                Assert.False(matches());
                Its.Get<TextBox>(converter, "txtFrom").Text = "ALICE";
                Its.Get<CheckBox>(converter, "ca97f13b517aa41b939a7935b13d038b8").Checked = true;
                Its.Get<TextBox>(converter, "txtTo").Text = "bob";
                // With the From, To and subject rules all ticked, each must match. "ALICE" and
                // "bob" both do.
                Assert.True(matches());

                // The start day is in the range and the end day is not.
                Its.Get<CheckBox>(converter, "chkDateFrom").Checked = true;
                Its.Get<DateTimePicker>(converter, "dtpFrom").Value = message.Date.Date;
                Its.Get<DateTimePicker>(converter, "dtpTo").Value = message.Date.Date.AddDays(1);
                Assert.True(matches());
                Its.Get<DateTimePicker>(converter, "dtpTo").Value = message.Date.Date;
                Assert.False(matches());
            }
        }

        [Fact]
        public void AMailboxThatCannotBeOpenedIsReportedAndEndsTheRun()
        {
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl converter = new frmMainControl())
            {
                converter.Show();
                // A path that does not exist gives one message naming it and sets bCancelConvert,
                // which ends the run.
                converter.ReadFolderStructure(5, null, Data.NewFolder(), "/no/such/file.mbox", "", null);
                Assert.Contains("/no/such/file.mbox", dialogs.Messages.Single());
                Assert.True(Its.Get<bool>(converter, "bCancelConvert"));
            }
        }
    }
}
