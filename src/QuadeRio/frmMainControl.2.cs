/*
 * Builds a file name for exporting one email message. The subject and sender are cleaned of
 * characters that cannot appear in Windows file names, and the timestamp is split into
 * zero-width-checked parts. The parts are then joined in the order chosen by the format selector
 * c2baef437467e633bdc8b725f14ce106a. Separators and padding come from StringTable entries 7872,
 * 7875, 5828 and 7985.
 */
using System;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using System.Net.Mail;
using System.Net.Configuration;
using Aspose.Email.Mapi;
using Aspose.Pdf;


namespace QuadeRio
{
    public partial class frmMainControl : System.Windows.Forms.Form
    {
        /// <summary>
        /// The MAPI message supplies the delivery time, the mail message supplies the subject,
        /// sender and fallback date, and messageIndex is used only by format 9. The result is an
        /// empty string when the selector is outside 0 to 9.
        /// </summary>
        private string GetExportFileName(Aspose.Email.Mapi.MapiMessage mapiMessage, Aspose.Email.MailMessage mailMessage, int messageIndex)
        {
            string fileName = string.Empty;
            string subject = string.Empty;
            string sender = string.Empty;
            string day = string.Empty;
            string month = string.Empty;
            string year = string.Empty;
            string hour = string.Empty;
            string minute = string.Empty;
            string second = string.Empty;
            try
            {
                // If Subject is null, ToString throws, the empty catch swallows it, and subject
                // stays empty, so the name still builds without it.
                if (mailMessage.Subject.ToString().Length > 0)
                {
                    subject = mailMessage.Subject.ToString();
                    subject = subject.Trim();
                    // Each character in this chain, including tab and line breaks, is replaced
                    // with an underscore so that the subject can sit inside a path; for example
                    // "Re: a/b" becomes "Re_ a_b".
                    subject = subject.Replace(':', '_');
                    subject = subject.Replace('*', '_');
                    subject = subject.Replace('?', '_');
                    subject = subject.Replace('>', '_');
                    subject = subject.Replace('<', '_');
                    subject = subject.Replace('|', '_');
                    subject = subject.Replace('\"', '_');
                    subject = subject.Replace('\\', '_');
                    subject = subject.Replace('/', '_');
                    subject = subject.Replace('\t', '_');
                    subject = subject.Replace('\n', '_');
                    subject = subject.Replace('\r', '_');
                }
            }
            catch
            {

            }
            try
            {
                // Same guard as for the subject: a missing sender leaves sender empty rather than
                // stopping the export.
                if (mailMessage.From.ToString().Length > 0)
                {
                    sender = mailMessage.From.ToString();
                    sender = sender.Trim();
                    sender = sender.Replace(':', '_');
                    sender = sender.Replace('*', '_');
                    sender = sender.Replace('?', '_');
                    sender = sender.Replace('>', '_');
                    sender = sender.Replace('<', '_');
                    sender = sender.Replace('|', '_');
                    sender = sender.Replace('\"', '_');
                    sender = sender.Replace('\\', '_');
                    sender = sender.Replace('/', '_');
                    sender = sender.Replace('\t', '_');
                    sender = sender.Replace('\n', '_');
                }

            }
            catch
            {

            }
            // The MAPI delivery time is tried first; any exception while reading it switches the
            // whole date to mailMessage.Date in the catch below.
            try
            {
                day = mapiMessage.DeliveryTime.Day.ToString();
                month = mapiMessage.DeliveryTime.Month.ToString();

                // Parts with a single digit get StringTable entry 7985 in front, so day 5 becomes
                // that entry plus "5", while day 12 is left as "12".
                if (day.Length == 1)
                    day = StringTable.Get(7985) + day;
                if (month.Length == 1)
                    month = StringTable.Get(7985) + month;

                // The year is never padded, since it is taken as written.
                year = mapiMessage.DeliveryTime.Year.ToString();

                hour = mapiMessage.DeliveryTime.Hour.ToString();
                if (hour.Length == 1)
                    hour = StringTable.Get(7985) + hour;

                minute = mapiMessage.DeliveryTime.Minute.ToString();
                if (minute.Length == 1)
                    minute = StringTable.Get(7985) + minute;

                second = mapiMessage.DeliveryTime.Second.ToString();
                if (second.Length == 1)
                    second = StringTable.Get(7985) + second;
            }
            catch
            {
                // This fallback is not wrapped in its own try, so an exception here reaches the
                // caller.
                day = mailMessage.Date.Day.ToString();
                month = mailMessage.Date.Month.ToString();

                if (day.Length == 1)
                    day = StringTable.Get(7985) + day;
                if (month.Length == 1)
                    month = StringTable.Get(7985) + month;

                year = mailMessage.Date.Year.ToString();

                hour = mailMessage.Date.Hour.ToString();
                if (hour.Length == 1)
                    hour = StringTable.Get(7985) + hour;

                minute = mailMessage.Date.Minute.ToString();
                if (minute.Length == 1)
                    minute = StringTable.Get(7985) + minute;

                second = mailMessage.Date.Second.ToString();
                if (second.Length == 1)
                    second = StringTable.Get(7985) + second;

            }

            // Each branch joins the parts in a fixed order. Entry 7872 separates fields, and entry
            // 7875 separates parts of the date, for example in format 0 the subject, then 7872,
            // then day 7875 month 7875 year.
            if (c2baef437467e633bdc8b725f14ce106a == 0)
            {
                fileName = (subject + StringTable.Get(7872) + day + StringTable.Get(7875) + month + StringTable.Get(7875) + year);
            }
            else if (c2baef437467e633bdc8b725f14ce106a == 1)
            {
                fileName = (sender + StringTable.Get(7872) + subject + StringTable.Get(7872) + year + StringTable.Get(7875) + month + StringTable.Get(7875) + day);
            }
            else if (c2baef437467e633bdc8b725f14ce106a == 2)
            {
                fileName = (sender + StringTable.Get(7872) + subject + StringTable.Get(7872) + day + StringTable.Get(7875) + month + StringTable.Get(7875) + year);
            }
            else if (c2baef437467e633bdc8b725f14ce106a == 3)
            {
                fileName = (day + StringTable.Get(7875) + month + StringTable.Get(7875) + year + StringTable.Get(7872) + sender + StringTable.Get(7872) + subject);
            }
            else if (c2baef437467e633bdc8b725f14ce106a == 4)
            {
                // Format 4 puts entry 5828 between the date and the hour, and then separates the
                // hour, minute and second with entry 7872.
                fileName = (year + StringTable.Get(7875) + month + StringTable.Get(7875) + day + StringTable.Get(5828) + hour + StringTable.Get(7872) + minute + StringTable.Get(7872) + second + StringTable.Get(7872) + sender + StringTable.Get(7872) + subject);
            }
            else if (c2baef437467e633bdc8b725f14ce106a == 5)
            {
                // Hour and minute are joined with no separator, so 09 and 05 give "0905".
                fileName = (year + StringTable.Get(7875) + month + StringTable.Get(7875) + day + StringTable.Get(7875) + hour + minute);
            }
            else if (c2baef437467e633bdc8b725f14ce106a == 6)
            {
                fileName = (sender + StringTable.Get(7872) + year + StringTable.Get(7875) + month + StringTable.Get(7875) + day + StringTable.Get(7875) + hour + minute);
            }
            else if (c2baef437467e633bdc8b725f14ce106a == 7)
            {
                fileName = (month + StringTable.Get(7875) + day + StringTable.Get(7875) + year + StringTable.Get(7872) + subject + StringTable.Get(7872) + sender);
            }
            else if (c2baef437467e633bdc8b725f14ce106a == 8)
            {
                fileName = (year + StringTable.Get(7875) + month + StringTable.Get(7875) + day + StringTable.Get(7872) + sender + StringTable.Get(7872) + subject);
            }
            else if (c2baef437467e633bdc8b725f14ce106a == 9)
            {
                // Format 9 ignores every message field and uses only the caller's index, so the
                // caller decides whether names are unique.
                fileName = messageIndex.ToString();
            }

            // No check is made for length or for duplicate names; whoever writes the file has to
            // handle them.
            return fileName;
        }

    }
}
