/*
 * Drives the Windows Forms program without a user. Its reads private fields and calls private
 * methods by reflection, and pumps the message loop until a condition holds. Dialogs polls the
 * open forms on a timer and answers message boxes, folder and save dialogs, and any form type
 * registered with On. Data writes temporary mbox folders and points PATH and the current directory
 * at the StandIns folder. A test creates Dialogs before the click that opens a dialog, then calls
 * Check once that click returns; because Data changes process-wide settings, test parallelization
 * is turned off below.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace QuadeRio.Tests
{
    /// <summary>Reaches the forms' private members, as their own handlers do.</summary>
    static class Its
    {
        /// <summary>
        /// Private members of base classes are not returned by GetField on a derived type even with
        /// these flags, which is why Get walks the base chain itself.
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// The first type up the chain that declares the name wins, so a derived field hides a
        /// same-named base field; a name found on no type raises MissingFieldException, and a wrong
        /// T fails in the cast.
        /// </summary>
        public static T Get<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null)
                    return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>
        /// Looks only on the runtime type, and the name must pick out one method, since overloads
        /// are not told apart by the arguments.
        /// </summary>
        public static object Call(object o, string name, params object[] args)
        {
            try
            {
                return o.GetType().GetMethod(name, All).Invoke(o, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the handler's own exception so the test sees its type rather than the
                // reflection wrapper.
                throw e.InnerException;
            }
        }

        /// <summary>Runs the message loop until done() holds.</summary>
        public static void Pump(Func<bool> done, int seconds = 120)
        {
            // The deadline is wall-clock time, 120 seconds unless the caller passes another.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException();
                // DoEvents lets timers, click handlers and background worker completion run on
                // this thread so done() can turn true; the short sleep keeps the loop from
                // spinning.
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }
    }

    /// <summary>
    /// Answers the program's dialogs as a user would: message boxes are read and closed (Yes/No
    /// boxes with Answer), folder and save dialogs get FolderPath (none cancels) and SavePath,
    /// and a form of a type given to On runs its action while it is shown.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        /// <summary>
        /// Text of each message box answered, in the order the ticks saw them.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Answer is reset to Yes after each registered action, so a No chosen for one form does
        /// not carry over to later boxes.
        /// </summary>
        public DialogResult Answer = DialogResult.Yes;
        public string FolderPath;
        public string SavePath;
        /// <summary>
        /// Keyed by exact form type; On for a type already registered replaces its action.
        /// </summary>
        readonly Dictionary<Type, Action<Form>> actions = new Dictionary<Type, Action<Form>>();
        /// <summary>
        /// Forms already answered and still visible, so a later tick does not answer the same one
        /// twice.
        /// </summary>
        readonly HashSet<Form> handled = new HashSet<Form>();
        readonly List<System.Windows.Forms.Timer> timers = new List<System.Windows.Forms.Timer>();
        /// <summary>
        /// Only the first exception thrown by an action is kept.
        /// </summary>
        Exception failure;

        public Dialogs()
        {
            // Polling starts at once, which is why Dialogs must exist before a modal dialog blocks
            // the test.
            Start();
        }

        public void On<T>(Action<T> action) where T : Form
        {
            // Lookup is by the form's exact runtime type, so the cast back to T holds.
            actions[typeof(T)] = f => action((T)f);
        }

        void Start()
        {
            // A Windows Forms timer ticks on the UI thread inside whatever message loop runs,
            // including the nested loop of a modal dialog, so it can answer that dialog.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += Tick;
            timers.Add(timer);
            timer.Start();
        }

        void Tick(object sender, EventArgs e)
        {
            // A dialog's form is shown again on its next use.
            handled.RemoveWhere(f => !f.Visible);
            // Copied to a list because closing or showing forms during the loop changes OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || handled.Contains(f))
                    continue;
                // The message box and common dialog forms are internal types of the Windows Forms
                // implementation, so they are matched by type name and read through Its.
                string kind = f.GetType().Name;
                if (kind == "MessageBoxForm")
                {
                    handled.Add(f);
                    Messages.Add(Its.Get<string>(f, "msgbox_text"));
                    // Setting DialogResult ends the box's modal loop with that result; only YesNo
                    // boxes get Answer, any other button set gets OK.
                    f.DialogResult = Its.Get<MessageBoxButtons>(f, "msgbox_buttons") == MessageBoxButtons.YesNo ? Answer : DialogResult.OK;
                }
                else if (kind == "DialogForm")
                {
                    handled.Add(f);
                    // The dialog form's owner field holds the component that showed it.
                    object owner = Its.Get<object>(f, "owner");
                    if (owner is FolderBrowserDialog folder)
                    {
                        folder.SelectedPath = FolderPath;
                        // A null FolderPath makes the folder dialog return Cancel.
                        f.DialogResult = FolderPath == null ? DialogResult.Cancel : DialogResult.OK;
                    }
                    else
                    {
                        // Any other owner is treated as a file dialog: SavePath is typed into its
                        // file name box and its accept button clicked, as a user would.
                        Its.Get<ComboBox>(owner, "fileNameComboBox").Text = SavePath;
                        Its.Get<Button>(owner, "openSaveButton").PerformClick();
                    }
                }
                else if (actions.TryGetValue(f.GetType(), out Action<Form> action))
                {
                    handled.Add(f);
                    // A timer does not tick inside its own handler, so a new one answers the
                    // dialogs that the action opens.
                    Start();
                    try
                    {
                        action(f);
                    }
                    catch (Exception ex)
                    {
                        // An exception escaping a timer tick would not reach the test, so it is
                        // stored and Check rethrows it.
                        failure = failure ?? ex;
                    }
                    Answer = DialogResult.Yes;
                    // Closing the form after the action lets the code that showed it continue.
                    f.Close();
                }
            }
        }

        /// <summary>Rethrows what failed inside a form's action.</summary>
        public void Check()
        {
            // The captured exception becomes the inner exception, so the failing assertion's
            // message is kept.
            if (failure != null)
                throw new Exception("Failed while the form was shown", failure);
        }

        public void Dispose()
        {
            // Stops every timer started, including those added for registered forms.
            foreach (System.Windows.Forms.Timer timer in timers)
                timer.Dispose();
        }
    }

    /// <summary>Mailboxes made for the tests, the stand-ins and their log.</summary>
    static class Data
    {
        /// <summary>
        /// Found once, when Data is first used.
        /// </summary>
        public static readonly string StandIns = FindStandIns();

        static string FindStandIns()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Climbs from the test output folder to the first ancestor holding stubs/bin; the
            // folder must exist somewhere above it.
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "bin")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "stubs", "bin");
        }

        /// <summary>Starts the program's programs through the stand-ins, as the README does.</summary>
        public static string UseStandIns()
        {
            // The log sits in a fresh folder, so each call returns a new path.
            string log = Path.Combine(NewFolder(), "standins.log");
            Environment.SetEnvironmentVariable("STANDIN_LOG", log);
            // Prepended with ':' as separator so programs started by name resolve in StandIns
            // first; the change lasts for the whole process.
            Environment.SetEnvironmentVariable("PATH", StandIns + ":" + Environment.GetEnvironmentVariable("PATH"));
            Environment.CurrentDirectory = StandIns;
            return log;
        }

        public static string NewFolder()
        {
            // A GUID in N form gives each call a new empty folder under the temp path; these
            // folders are never deleted here.
            string dir = Path.Combine(Path.GetTempPath(), "quaderio-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Builds one mbox entry: a From separator line, headers, then a body whose '&gt;From' line
        /// is an escaped From line that must not split the message. date is a format string with i
        /// as the minutes, e.g. i = 7 gives 10:07:00; null drops the Date header. With neither
        /// attachment nor part the body is plain text; otherwise it is multipart/mixed with
        /// boundary BB, and part is inserted raw after a boundary, so it must carry its own
        /// headers.
        /// </summary>
        public static string Message(int i, string subject, string from = "Alice Smith <alice@example.com>", string date = "Mon, 02 Mar 2026 10:{0:00}:00 +0000", string cc = null, string attachment = null, string part = null)
        {
            StringBuilder m = new StringBuilder("From alice@example.com Mon Mar  2 10:00:00 2026\n");
            m.Append("From: " + from + "\nTo: Bob <bob@example.com>\n");
            if (cc != null)
                m.Append("Cc: " + cc + "\n");
            if (date != null)
                m.Append("Date: " + string.Format(date, i) + "\n");
            m.Append("Subject: " + subject + "\nMIME-Version: 1.0\n");
            string body = "Hello number " + i + ".\n>From the start, this line was quoted.\nBye.\n";
            if (attachment == null && part == null)
                return m.Append("Content-Type: text/plain; charset=utf-8\n\n" + body + "\n").ToString();
            m.Append("Content-Type: multipart/mixed; boundary=\"BB\"\n\n--BB\nContent-Type: text/plain; charset=utf-8\n\n" + body);
            if (attachment != null)
                m.Append("--BB\nContent-Type: application/octet-stream\nContent-Disposition: attachment; filename=\"" + attachment + "\"\nContent-Transfer-Encoding: base64\n\n" + Convert.ToBase64String(AttachmentBytes) + "\n");
            if (part != null)
                m.Append("--BB\n" + part);
            // Closing boundary and blank line, for the same reason.
            return m.Append("--BB--\n\n").ToString();
        }

        /// <summary>
        /// Each byte value from 0 to 255 once, so a saved copy that alters any byte does not
        /// compare equal.
        /// </summary>
        public static readonly byte[] AttachmentBytes = Enumerable.Range(0, 256).Select(b => (byte)b).ToArray();

        /// <summary>
        /// inbox.mbox (4 messages: a Cc, an attachment, a VTODO task), sent.mbox (2) and
        /// sub/archive.mbox (30, the fifth without a date).
        /// </summary>
        public static string Mailboxes()
        {
            string dir = NewFolder();
            // A calendar part holding one VTODO, which the wizard tests count as the inbox's only
            // task.
            string todo = "Content-Type: text/calendar; charset=utf-8\n\nBEGIN:VCALENDAR\nBEGIN:VTODO\nSUMMARY:Write report\nEND:VTODO\nEND:VCALENDAR\n";
            File.WriteAllText(Path.Combine(dir, "inbox.mbox"), Message(1, "First hello", cc: "Carol <carol@example.com>") + Message(2, "Invoice 12", attachment: "report.bin") + Message(3, "Task for you", part: todo) + Message(4, "Last one", from: "Dave <dave@example.org>"));
            File.WriteAllText(Path.Combine(dir, "sent.mbox"), Message(1, "Sent one") + Message(2, "Sent two"));
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            // Message 5 gets no Date header; the subject's non-ASCII letter makes the file need
            // UTF-8 reading.
            File.WriteAllText(Path.Combine(dir, "sub", "archive.mbox"), string.Concat(Enumerable.Range(1, 30).Select(i => Message(i, "Archive " + i + " café", date: i == 5 ? null : "Tue, 03 Mar 2026 09:{0:00}:00 +0000"))));
            return dir;
        }
    }
}
