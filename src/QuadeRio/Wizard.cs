using System;
using System.Windows.Forms;
using System.IO;

using Aspose.Email;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Mapi;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        delegate void AddCalendarItemDelegate(CalendarClass item, int iTot);
        delegate void AddContactsItemDelegate(ContactsClass item, int iTot);

        /// <summary>
        /// Adds one calendar row. Called off the UI thread, it re-invokes itself there with the
        /// same arguments; a null item adds nothing, and any exception is swallowed.
        /// </summary>
        void HandleAddCalendarItem(CalendarClass item, int iTot)
        {
            try
            {
                if (!lsvwData.InvokeRequired)
                {
                    if (item != null)
                    {
                        System.Windows.Forms.ListViewItem AppInfo = new System.Windows.Forms.ListViewItem(); AppInfo.SubItems.Add(item.Serial); ListViewItem.ListViewSubItem level = AppInfo.SubItems.Add(item.StartingDate); ListViewItem.ListViewSubItem fileSize = AppInfo.SubItems.Add(item.Subject);
                        var iInvoke = this.Invoke(new System.Windows.Forms.MethodInvoker(() => { lsvwData.Items.Add(AppInfo); }));
                    }
                }
                else
                {

                    object[] o = { item, iTot };
                    // The array order must match the delegate signature: item first, then iTot.
                    var iController = this.Invoke(new AddCalendarItemDelegate(HandleAddCalendarItem), o);

                }
            }
            catch { }
        }


        /// <summary>
        /// Same pattern as HandleAddCalendarItem, with one sub-item per contact field in column
        /// order.
        /// </summary>
        void HandleAddContactsItem(ContactsClass item, int iTot)
        {
            try
            {
                if (!lsvwData.InvokeRequired)
                {
                    if (item != null)
                    {
                        System.Windows.Forms.ListViewItem AppInfo = new System.Windows.Forms.ListViewItem(); AppInfo.SubItems.Add(item.SNo); ListViewItem.ListViewSubItem level = AppInfo.SubItems.Add(item.FullName); ListViewItem.ListViewSubItem fileSize = AppInfo.SubItems.Add(item.Email); ListViewItem.ListViewSubItem Company = AppInfo.SubItems.Add(item.Company); ListViewItem.ListViewSubItem JobTitle = AppInfo.SubItems.Add(item.JobTitle); ListViewItem.ListViewSubItem WebPageAddress = AppInfo.SubItems.Add(item.WebPageAddress); ListViewItem.ListViewSubItem BusinessAaddress = AppInfo.SubItems.Add(item.BusinessAddress); ListViewItem.ListViewSubItem BusinessPhoneNo = AppInfo.SubItems.Add(item.BusinessPhoneNo); ListViewItem.ListViewSubItem HomePhoneNo = AppInfo.SubItems.Add(item.HomePhoneNo); ListViewItem.ListViewSubItem BusinessFaxNo = AppInfo.SubItems.Add(item.BusinessFaxNo); ListViewItem.ListViewSubItem MobilePhoneNo = AppInfo.SubItems.Add(item.MobilePhoneNo); ListViewItem.ListViewSubItem HomeAddress = AppInfo.SubItems.Add(item.HomeAddress);
                        var iInvoke = this.Invoke(new System.Windows.Forms.MethodInvoker(() => { lsvwData.Items.Add(AppInfo); }));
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



        /// <summary>
        /// Resets the calendar state, then lists messages until the reader returns null or
        /// isDownload is set. ReadTasks and the closing progress call (-1) run on both the success
        /// and failure paths.
        /// </summary>
        private void ReadMessages()
        {
            try
            {

                calendars.Clear();
                isAttachmentDownload = false;
                iTotalCalendars = 0;
                string subject;
                int m_count = 0;
                // Progress is signalled with 0 before reading and -1 when done.
                HandleAddProgress(null, 0);
                try
                {
                    FileStream fStream = new FileStream(m_path, FileMode.Open, FileAccess.Read);
                    MboxrdStorageReader reader = new MboxrdStorageReader(fStream, new MboxLoadOptions());
                    MailMessage message = reader.ReadNextMessage();
                    while (message != null)
                    {
                        try
                        {
                            // isDownload is checked once per message, so reading stops at the next
                            // message boundary.
                            if (isDownload)
                            {
                                break;
                            }
                            else
                            {
                                MapiMessage eml = MapiMessage.FromMailMessage(message);
                                string att = "Not Attached";
                                if (eml.Attachments.Count >= 1)
                                    att = "Attached";

                                m_count += 1;

                                string dt = eml.ClientSubmitTime.ToLongDateString();
                                string sDateTime = string.Empty;
                                // The time part is appended only when it can be read; otherwise
                                // sDateTime stays empty.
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
                                    subject = eml.Subject;
                                    if (subject.Length == 0)
                                        subject = "";
                                }
                                catch
                                {
                                    subject = "";
                                }

                                HandleAddInboxItem(new InBoxClass() { Att = att, Serial = m_count.ToString(), DateTime = sDateTime, From = from, To = to, Subject = subject }, m_count);

                                // Both lists get one entry per listed message in the same order,
                                // so index i pairs a stream position with serial i+1.
                                long n = fStream.Position;//Get position in file
                                indexOfItemList.Add(n);//Add Position
                                priorityOfItemList.Add(m_count);
                                // The status shows the list view's row count, not m_count.
                                toolStripStatusLabel1.Text = string.Concat("Items: ", lsvwData.Items.Count);
                            }
                        }
                        catch { }
                        // If a read fails, one more read is tried. If that also throws, the outer
                        // catch ends the loop.
                        try
                        {
                            message = reader.ReadNextMessage();
                        }
                        catch
                        {
                            message = reader.ReadNextMessage();
                        }
                    }



                }
                catch { }
                ReadTasks();
                HandleAddProgress(null, -1);
                
            }
            catch
            {
                HandleAddProgress(null, -1);
                ReadTasks();
            }
        }

        void lsvAttach_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Relies on MailAttachs holding attachments in the same order as the rows of
            // lsvAttach.
            Aspose.Email.Mapi.MapiAttachment eml = MailAttachs[lsvAttach.Items.IndexOf(lsvAttach.SelectedItems[0])];
            // For "report.pdf" the filter becomes ".pdf Files|*.pdf".
            sv.Filter = System.IO.Path.GetExtension(eml.FileName) + " Files|*" + System.IO.Path.GetExtension(eml.FileName);
            sv.FileName = System.IO.Path.GetFileName(eml.FileName);
            if (sv.ShowDialog() == DialogResult.OK)
                eml.Save(sv.FileName);
        }

        private void btnExport_Click(object sender, MouseEventArgs e)
        {
            if (lsvwData.SelectedItems.Count <= 0)
            {
                System.Windows.Forms.DialogResult result =
                    System.Windows.Forms.MessageBox.Show("Please select An Item");
                return;
            }
        }
    }
}
