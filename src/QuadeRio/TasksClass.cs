/*
 * Holds three strings, each behind a plain property that reads and writes its own private field
 * with no checks, so null and empty values are stored as given.
 */
using System.Windows.Forms;
using System.Data.OleDb;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Clients.Exchange.WebService;

namespace QuadeRio
{
    /// <summary>
    /// A new instance has every field null until its setter runs.
    /// </summary>
    public class TasksClass
    {
        private string _SenderName;

        public string SenderName
        {
            get { return _SenderName; }
            set { _SenderName = value; }
        }

        private string _Serial;

        public string Serial
        {
            get { return _Serial; }
            set { _Serial = value; }
        }

        private string _Subject;

        public string Subject
        {
            get { return _Subject; }
            set { _Subject = value; }
        }

    }
}
