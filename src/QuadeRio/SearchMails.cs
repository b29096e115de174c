/*
 * Each click on Search empties the result list, opens the MBOX file at filePath again and reads it
 * from the start. Aspose's reader returns messages in file order, and the first SelectedPos of
 * them are skipped. Any exception stops the search and is shown in a message box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Storage.Mbox;

namespace QuadeRio
{
    /// <summary>
    /// Searches the open mailbox from message SelectedPos on, and lists every message whose
    /// subject, sender or recipients contain the text, whatever the case.
    /// </summary>
    public class SearchMails : Form
    {
        /// <summary>
        /// Count of leading messages to skip. Zero or a negative value searches the whole file.
        /// </summary>
        private readonly int SelectedPos;
        private readonly string filePath;
        private readonly TextBox txtSearch = new TextBox { Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(360, 20) };
        private readonly Button btnSearch = new Button { Text = "Search", Location = new System.Drawing.Point(380, 10) };
        private readonly ListView lsvResult = new ListView { View = View.Details, FullRowSelect = true, Location = new System.Drawing.Point(12, 42), Size = new System.Drawing.Size(560, 300) };

        public SearchMails(int SelectedPos, string filePath)
        {
            this.SelectedPos = SelectedPos;
            this.filePath = filePath;
            lsvResult.Columns.Add("EntryId", 60);
            lsvResult.Columns.Add("ReceivedDate", 150);
            lsvResult.Columns.Add("From", 150);
            lsvResult.Columns.Add("Subject", 200);
            btnSearch.Click += new EventHandler(btnSearch_Click);
            Controls.AddRange(new Control[] { txtSearch, btnSearch, lsvResult });
            AcceptButton = btnSearch;
            ClientSize = new System.Drawing.Size(584, 354);
            Text = "Search";
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            lsvResult.Items.Clear();
            // Both sides are lower-cased, so the match ignores case. An empty search text matches
            // every message.
            string text = txtSearch.Text.ToLower();
            try
            {
                // The using block closes the stream after the loop and also when an exception is
                // thrown.
                using (FileStream fStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    MboxrdStorageReader reader = new MboxrdStorageReader(fStream, new MboxLoadOptions());
                    int serial = 0;
                    // The loop ends when ReadNextMessage returns null at the end of the file.
                    for (MailMessage message = reader.ReadNextMessage(); message != null; message = reader.ReadNextMessage())
                    {
                        // The post-increment makes the listed number a 1-based file position. With
                        // SelectedPos 2, serial 0 and 1 skip the first two messages. The third
                        // passes at 2 and is listed as 3.
                        if (serial++ < SelectedPos)
                            continue;
                        string from = Convert.ToString(message.From);
                        // The fields are joined with newlines, so text typed in the single-line
                        // box cannot match across two fields.
                        if ((message.Subject + "\n" + from + "\n" + message.To + "\n" + message.CC).ToLower().Contains(text))
                            lsvResult.Items.Add(new ListViewItem(new[] { serial.ToString(), message.Date.ToString(), from, message.Subject }));
                    }
                }
            }
            catch (Exception ex)
            {
                // Rows added before the error stay in the list.
                MessageBox.Show(ex.Message, Text);
            }
        }
    }
}
