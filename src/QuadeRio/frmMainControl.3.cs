/*
 * Appends diagnostic lines to log files in the log directory and decides whether a MAPI message
 * passes the filters chosen on the form. MatchesFilter compares the message subject, a sender
 * string supplied by the caller, the display recipients and a date against the text boxes and date
 * pickers whose check boxes are ticked. A message passes only when every enabled filter matches.
 * Both logging methods swallow all exceptions, so a failed write does not reach the caller.
 */
namespace QuadeRio
{
    using Aspose.Email.Mapi;
    using System;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.IO;
    using System.Windows.Forms;

    public partial class frmMainControl : Form
    {
        /// <summary>
        /// Appends message as one line to a file in strLogDirectoryPath whose name comes from
        /// StringTable, creating the file first when it does not exist; any exception is swallowed.
        /// </summary>
        private void WriteLog(string message)
        {
            try
            {
                StreamWriter streamWriter;
                FileStream output = null;
                FileInfo info;
                string path = (strLogDirectoryPath + StringTable.Get(210999));
                info = new FileInfo(path);
                // A newly created file is empty, while an existing one is opened in Append mode so
                // the writer starts after its last line.
                if (!info.Exists)
                {
                    output = info.Create();
                }
                else
                {
                    output = new FileStream(path, FileMode.Append);
                }
                streamWriter = new StreamWriter(output);
                streamWriter.WriteLine(message);
                // Closing the writer flushes the line and closes the FileStream underneath it.
                streamWriter.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Appends one line to MBOXSummary.txt in strLogDirectoryPath, the file shown when a run
        /// ends. Any failure is swallowed, as in WriteLog.
        /// </summary>
        private void WriteSummaryInFile(string message)
        {
            try
            {
                // AppendAllText creates the file if needed and opens and closes it on each call.
                File.AppendAllText(strLogDirectoryPath + "\\MBOXSummary.txt", message + Environment.NewLine);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true when no filter is enabled, or when every enabled filter matched;
        /// filterCount counts ticked filters and matchCount counts the ones that matched. For
        /// example, with Subject and From ticked and only the subject matching, the counts are 2
        /// and 1, so the method returns false.
        /// </summary>
        private bool MatchesFilter(MapiMessage message, string sender, DateTime messageDate)
        {
            string subject = message.Subject;
            string from = string.Empty;
            try
            {
                from = sender;
            }
            catch
            {
            }
            string recipients = string.Empty;
            try
            {
                // If reading DisplayTo throws, recipients stays empty, and an enabled To filter
                // then cannot match.
                recipients = message.DisplayTo;
            }
            catch
            {
            }
            DateTime date = messageDate;
            // When the string form of messageDate equals a StringTable value, the message's
            // delivery date is used instead.
            if (messageDate.ToString() == StringTable.Get(211028))
            {
                date = message.DeliveryTime.Date;
            }
            else
            {
                date = messageDate;
            }
            int filterCount = 0;
            int matchCount = 0;
            try
            {
                if (this.chkSubject.Checked)
                {
                    filterCount++;
                    // Characters not allowed in Windows file names become underscores before the
                    // comparison. The filter text is not changed, so a filter such as "re_"
                    // matches the subject "Re: Plan", while a filter containing ':' cannot match.
                    if (subject.Length > 0)
                    {
                        subject = subject.Replace(':', '_');
                        subject = subject.Replace('*', '_');
                        subject = subject.Replace('?', '_');
                        subject = subject.Replace('>', '_');
                        subject = subject.Replace('<', '_');
                        subject = subject.Replace('|', '_');
                        subject = subject.Replace(Convert.ToChar(34), '_');
                        subject = subject.Replace('\\', '_');
                        subject = subject.Replace('/', '_');
                        subject = subject.Replace('\t', '_');
                        subject = subject.Replace('\n', '_');
                    }
                    string subjectFilter = this.txtSubject.Text.ToString();
                    // This is a case-insensitive substring test. An empty subject or empty filter
                    // text still counts as an enabled filter but never as a match.
                    if (((subject.Length > 0) && (subjectFilter.Length > 0)) && (subject.ToLower().IndexOf(subjectFilter.ToLower(), 0) != -1))
                    {
                        matchCount++;
                    }
                }
            }
            catch
            {
            }
            try
            {
                if (this.chkFrom.Checked)
                {
                    filterCount++;
                    // Same replacement and matching as for the subject, applied to the sender
                    // string.
                    if (from.Length > 0)
                    {
                        from = from.Replace(':', '_');
                        from = from.Replace('*', '_');
                        from = from.Replace('?', '_');
                        from = from.Replace('>', '_');
                        from = from.Replace('<', '_');
                        from = from.Replace('|', '_');
                        from = from.Replace(Convert.ToChar(34), '_');
                        from = from.Replace('\\', '_');
                        from = from.Replace('/', '_');
                        from = from.Replace('\t', '_');
                        from = from.Replace('\n', '_');
                    }
                    string fromFilter = this.txtFrom.Text.ToString();
                    if (((from.Length > 0) && (fromFilter.Length > 0)) && (from.ToLower().IndexOf(fromFilter.ToLower(), 0) != -1))
                    {
                        matchCount++;
                    }
                }
            }
            catch
            {
            }
            try
            {
                // This check box enables the recipient filter, which is matched against txtTo.
                if (this.ca97f13b517aa41b939a7935b13d038b8.Checked)
                {
                    filterCount++;
                    if (recipients.Length > 0)
                    {
                        recipients = recipients.Replace(':', '_');
                        recipients = recipients.Replace('*', '_');
                        recipients = recipients.Replace('?', '_');
                        recipients = recipients.Replace('>', '_');
                        recipients = recipients.Replace('<', '_');
                        recipients = recipients.Replace('|', '_');
                        recipients = recipients.Replace(Convert.ToChar(34), '_');
                        recipients = recipients.Replace('\\', '_');
                        recipients = recipients.Replace('/', '_');
                        recipients = recipients.Replace('\t', '_');
                        recipients = recipients.Replace('\n', '_');
                    }
                    string toFilter = this.txtTo.Text.ToString();
                    if (((recipients.Length > 0) && (toFilter.Length > 0)) && (recipients.ToLower().IndexOf(toFilter.ToLower(), 0) != -1))
                    {
                        matchCount++;
                    }
                }
            }
            catch
            {
            }
            try
            {
                if (this.chkDateFrom.Checked)
                {
                    filterCount++;
                    // dtpTo is read here too, because only chkDateFrom controls the whole date
                    // range.
                    DateTime startValue = this.dtpFrom.Value;
                    DateTime endValue = this.dtpTo.Value;
                    // Times are dropped so only calendar days are compared. The range includes the
                    // start day and excludes the end day: with dtpFrom on day 1 and dtpTo on day
                    // 3, messages from days 1 and 2 match, but a message from day 3 does not.
                    DateTime startDate = new DateTime(startValue.Year, startValue.Month, startValue.Day);
                    date = new DateTime(date.Year, date.Month, date.Day);
                    int comparison = DateTime.Compare(date, startDate);
                    if (comparison >= 0)
                    {
                        DateTime endDate = new DateTime(endValue.Year, endValue.Month, endValue.Day);
                        comparison = DateTime.Compare(date, endDate);
                        if (comparison < 0)
                        {
                            matchCount++;
                        }
                    }
                }
            }
            catch
            {
            }
            // When no filter is enabled, every message passes.
            if (filterCount == 0)
            {
                return true;
            }
            if ((matchCount > 0) && (filterCount == matchCount))
            {
                return true;
            }
            return false;
        }
    }
}
