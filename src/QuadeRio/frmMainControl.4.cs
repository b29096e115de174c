/*
 * Converts one mbox file into per-message output. An MboxrdStorageReader parses the messages one
 * at a time, and each message's raw bytes are sliced from the same FileStream by tracking stream
 * positions. When the raw text carries certain headers, it is rewritten: some header lines are
 * stripped and attachment references are resolved to files in an "Mbox-Examine" folder. The
 * rewritten text is then reloaded from a temporary file. Each message passes through
 * MatchesFilter. For saving type 5, an accepted message is rendered to HTML behind a header block,
 * converted to PDF with Aspose.Pdf, and restamped with iTextSharp to embed attachments and, in
 * demo mode, a watermark. Form state such as bCancelConvert, blDemo and ListSelectedPath steers
 * the run, and errors are mostly swallowed per message.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace QuadeRio
{
    public partial class frmMainControl : System.Windows.Forms.Form
    {
        /// <summary>
        /// Reads every message of the mbox file at strTreePath and writes output files under
        /// folderPath, reporting progress per accepted message and a folder summary at the end.
        /// Only saving type 5 produces files in this method. If the file cannot be opened or
        /// parsed, the method shows the error, sets bCancelConvert and returns before any message
        /// is read. folderInfo_Write is stored into the form field of the same name, and the other
        /// parameters are copied so that each message starts from the caller's values.
        /// </summary>
        public void ReadFolderStructure(int iSavingType, Aspose.Email.Storage.Pst.FolderInfo folderInfo_Write, String folderPath, string strTreePath, String strCurrentFolder, Aspose.Email.Clients.Imap.ImapClient clientImapTarget)
        {
            // Any exception not caught further in ends the work on this mailbox silently,
            // including the summary lines, because this catch is empty.
            try
            {
                //------ Save Folder Structure to PST FolderInfo logic.
                this.folderInfo_Write = folderInfo_Write;

                // folderPath can be extended with subfolder names while a message is handled, so
                // the base output folder is kept here and restored at the start of every message
                // pass.
                string exportPath = folderPath;
                // Filled with the Labels heading when the PDF header block is built, and cleared
                // before each use.
                String strMessageLabels = String.Empty;

                // Holds the MAPI form of the current message. It is reset to null at the top of
                // each pass and rebuilt from the parsed message after filtering.
                Aspose.Email.Mapi.MapiMessage MM;

                /* MBOX IMPLEMENTATION  */
                FileStream fsMbxSource = null;
                // Reads raw bytes from the same stream the mbox reader parses. The slicing step
                // uses the stream's Position after each ReadNextMessage as the end of that
                // message's bytes.
                BinaryReader br = null;
                // Kept outside the try so it can be disposed at the end of the method after the
                // loop.
                Aspose.Email.Storage.Mbox.MboxrdStorageReader mboxIn = null;
                try
                {
                    // Read-only access. Any failure in opening the file, wrapping it, or
                    // constructing the mbox reader lands in the catch below.
                    fsMbxSource = new FileStream(strTreePath, FileMode.Open, FileAccess.Read);
                    br = new BinaryReader(fsMbxSource);
                    mboxIn = new Aspose.Email.Storage.Mbox.MboxrdStorageReader(fsMbxSource, new Aspose.Email.Storage.Mbox.MboxLoadOptions());

                }
                catch (Exception exMess)
                {
                    // Closes the stream if it was opened, then sets the same cancel flag the
                    // message loop checks, shows the error in a top-most box and returns, so no
                    // summary is written for this file.
                    if (fsMbxSource != null)
                        fsMbxSource.Close();
                    bCancelConvert = true;
                    System.Windows.Forms.DialogResult result = TopMostMessageBox.Show(exMess.Message, strMessageBoxCaption);
                    return;
                }


                // Reset for every message. Nothing later in this method reads it.
                String strMainContentType = string.Empty;

                // Copies of the caller's IMAP client and current folder name. Every message pass
                // restores its parameters from these copies.
                Aspose.Email.Clients.Imap.ImapClient client = clientImapTarget;
                String strCurrentFolder_1 = strCurrentFolder;
                String strMessage = string.Empty;
                // Only the part after the last backslash is shown in strRemainLog, trimmed to its
                // last 40 characters with "..." in front. For example, a 50-character file name
                // loses its first 10 characters and becomes a 43-character string. A path with no
                // backslash leaves strRemainLog unchanged.
                int iterator = strTreePath.LastIndexOf('\\');
                if (iterator != -1)
                {
                    string strPath = strTreePath.Substring(iterator + 1);
                    string outputPOP = strPath;
                    if (outputPOP.Length > 40)
                    {
                        outputPOP = outputPOP.Remove(0, (outputPOP.Length) - 40);
                        outputPOP = "..." + outputPOP;
                    }
                    strRemainLog = outputPOP;
                }

                //---------------
                Aspose.Email.MailMessage mailMessage = null;
                try
                {
                    // A parse error here leaves mailMessage null, so the loop below does not run
                    // and only the summary for zero messages is written.
                    mailMessage = mboxIn.ReadNextMessage();
                }
                catch
                {
                }

                // Counts messages that passed filtering. It numbers temporary and output file
                // names and is compared against the demo limit of 25.
                int iMesCounter = 0;
                // Receives the part of a selected path below strTreePath when the folder-selection
                // block runs.
                string strMessageTreeName = string.Empty;
                // Not read again in this method.
                String strTempDir = System.IO.Path.GetTempPath();

                // Only ever closed at the end of the method, and only if it is not null.
                StreamReader tempSteam = null;
                // Reused for several paths: resolved attachment candidates, the temporary
                // temp-folder file of the Delivered-To check, and finally whatever is deleted in
                // the per-message cleanup.
                string attachment_path = System.IO.Path.GetTempPath();

                // Stream offset where the current message's raw bytes begin. It starts at the
                // file's beginning and is advanced only by the slicing step.
                Int64 fl1 = 0;

                // Each pass clears this list and adds exactly one entry, so the inner for loop
                // runs once per message.
                List<String> EmailsPath = new List<string>();
                // counter counts messages whose PDF pipeline reached its end. lnMail counts every
                // message taken from the reader, including rejected and failed ones. Both feed the
                // summary line.
                int counter = 0;
                int lnMail = 0;
                // While this stays false, the per-message path string is cleared and the
                // folder-selection block is skipped, so blUse stays true until the filter check.
                // It also decides the summary format.
                bool blExclude = false;
                while (mailMessage != null)
                {
                    try
                    {
                        // Counted before the cancel and demo checks, so a message that stops the
                        // loop is still included in lnMail.
                        lnMail++;

                        // Cancellation is only noticed between messages. A message already in
                        // progress finishes first.
                        if (bCancelConvert==true)
                        {
                            break;
                        }

                        // In demo mode, conversion stops once 25 messages have passed filtering.
                        // Rejected messages do not use up this allowance because iMesCounter only
                        // grows for accepted ones.
                        if (blDemo==true && iMesCounter >= 25)
                        {
                            break;
                        }

                        //****** for filtering folders during export
                        bool blUse = true;
                        blExclude = false;
                        strMessage = string.Empty;
                        byte[] source = null;
                        strMainContentType = string.Empty;
                        // Cleared so that a message which fails before conversion cannot reuse the
                        // previous message's MAPI object.
                        MM = null;

                        // Capture array of bytes from FileStream
                     
                        try
                        {
                            // Seeks back to the previous end and reads up to the reader's current
                            // position. For example, if the first message ends at 1200, bytes
                            // 0–1199 are read and fl1 becomes 1200. If the second ends at 2500,
                            // the next 1300 bytes are read. Reading exactly fl2 − fl1 bytes leaves
                            // Position at fl2 again, so the mbox reader continues where it
                            // stopped. If this fails, source stays null and the rewrite block is
                            // skipped.
                            Int64 fl2 = fsMbxSource.Position;
                            fsMbxSource.Seek(fl1, System.IO.SeekOrigin.Begin);
                            source = br.ReadBytes((int)(fl2 - fl1));
                            fl1 = fl2;
                        }
                        catch
                        {
                        }

                        string strText = string.Empty;

                        try
                        {
                            // When source is null, decoding throws. The catch then still adds the
                            // single list entry, so the message is handled with its parsed form
                            // only.
                            strText = Encoding.UTF8.GetString(source);
                            EmailsPath.Clear();
                            strMessage = string.Empty;
                            blExclude = false;
                            //Content-Type: message/rfc822
                            EmailsPath.Add("Content-Type: message/rfc822");
                        }
                        catch
                        {
                            EmailsPath.Clear();
                            blExclude = false;
                            //Content-Type: message/rfc822
                            EmailsPath.Add("Content-Type: message/rfc822");
                        }

                        // The loop body restores folderPath and the other parameters first, so
                        // subfolders added for one message never carry over into the next.
                        for (int ik = 0; ik < EmailsPath.Count; ik++)
                        {
                            folderInfo_Write = this.folderInfo_Write;
                            folderPath = exportPath;
                            clientImapTarget = client;
                            strCurrentFolder = strCurrentFolder_1;
                            //****
                            String strPath = EmailsPath[ik];
                            // The entry is kept only when blExclude is true. Otherwise the empty
                            // path keeps the selection block below from running.
                            if (blExclude == false)
                                strPath = string.Empty;

                            // Without the raw bytes there is nothing to rewrite, and the parsed
                            // message goes straight to filtering.
                            if (source != null)
                            {
                                try
                                {
                                    // The message is kept only if some selected path contains
                                    // strTreePath (case-insensitive) and, after strTreePath and
                                    // one leading backslash are removed, equals strPath. For
                                    // example, "C:\m\a.mbox\Work" with tree "C:\m\a.mbox" leaves
                                    // "Work". An empty remainder is treated as a match.
                                    if (strPath.Length > 0)
                                    {
                                        blUse = false;

                                        bool blContain = false;
                                        for (int itt = 0; itt < ListSelectedPath.Count; itt++)
                                        {
                                            // The containment test ignores case, but the Replace
                                            // on the next lines is case-sensitive. A selected path
                                            // that matches only by case therefore keeps its full
                                            // text.
                                            blContain = ListSelectedPath[itt].ToLower().Contains(strTreePath.ToLower());
                                            if (blContain == true)
                                            {
                                                strMessageTreeName = ListSelectedPath[itt];
                                                strMessageTreeName = strMessageTreeName.Replace(strTreePath, "");
                                                if (strMessageTreeName.Length > 0)
                                                {
                                                    String strVal = strMessageTreeName.Substring(0, 1);
                                                    if (strVal == "\\")
                                                        strMessageTreeName = strMessageTreeName.Remove(0, 1);
                                                }

                                                if (strMessageTreeName.Length == 0)
                                                {
                                                    strMessageTreeName = strPath;
                                                }

                                                if (strMessageTreeName == strPath)
                                                {
                                                    blUse = true;
                                                    //******
                                                    String strMessageTree = strMessageTreeName.Replace("Message-Folder: ", "\\");
                                                    int found = 1;
                                                    while (found != -1)
                                                    {
                                                        found = -1;
                                                        found = strMessageTree.IndexOf('\\');
                                                        if (found != -1)
                                                        {
                                                            String strTree = strMessageTree.Substring(0, found);
                                                            if (!System.IO.Directory.Exists(folderPath + '\\' + strTree))
                                                            {
                                                                folderPath = folderPath + '\\' + strTree;
                                                                System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(folderPath);
                                                            }
                                                            else
                                                                folderPath = folderPath + '\\' + strTree;
                                                            // Drops the segment just handled and its backslash,
                                                            // so the next IndexOf finds the following separator.
                                                            // The last segment leaves the loop through the else
                                                            // branch.
                                                            strMessageTree = strMessageTree.Remove(0, found + 1);
                                                        }
                                                        else
                                                        {
                                                            String strTree = strMessageTree;

                                                            if (!System.IO.Directory.Exists(folderPath + '\\' + strTree))
                                                            {
                                                                folderPath = folderPath + '\\' + strTree;
                                                                System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(folderPath);
                                                            }
                                                            else
                                                                folderPath = folderPath + '\\' + strTree;

                                                            break;
                                                        }
                                                    }

                                                    //******
                                                    break;
                                                }
                                            }

                                        }
                                    }

                                    if (blUse)
                                    {
                                        // The raw text is rewritten only when one of these three
                                        // markers appears. Otherwise the message keeps the form
                                        // the mbox reader parsed.
                                        if (strText.IndexOf("X-GM-THRID", 0) != -1 || strText.IndexOf("X-Attachment-Id", 0) != -1 || strText.IndexOf("Content-Location", 0) != -1)
                                        {
                                            // These five IgnoreCase patterns target X-GM-THRID,
                                            // X-GM-MSGID and X-GM-LABELS text. The first three
                                            // replace each match with a line break. The last two
                                            // delete the match together with any text before it on
                                            // the same line, because the dot does not cross a
                                            // newline.
                                            strText = System.Text.RegularExpressions.Regex.Replace(strText, "(X-GM-THRID: [0-9]*\\d + [A-Z])", "\r\n", RegexOptions.IgnoreCase);
                                            strText = System.Text.RegularExpressions.Regex.Replace(strText, "(X-GM-MSGID: [0-9]*\\d + [A-Z])", "\r\n", RegexOptions.IgnoreCase);
                                            strText = System.Text.RegularExpressions.Regex.Replace(strText, "(X-GM-LABELS:*[^\\n])", "\r\n", RegexOptions.IgnoreCase);
                                            strText = System.Text.RegularExpressions.Regex.Replace(strText, "(.*?)X-GM-MSGID: [0-9]*\\d*\\D", "", RegexOptions.IgnoreCase);
                                            strText = System.Text.RegularExpressions.Regex.Replace(strText, "(.*?)X-GM-LABELS: [0-9]*\\d*\\D", "", RegexOptions.IgnoreCase);

                                            // The rewritten text is written to "ak" plus the
                                            // message counter plus ".text" in the temp folder, and
                                            // this file is deleted in the per-message cleanup.
                                            strMessage = System.IO.Path.GetTempPath();
                                            strMessage = strMessage + "ak" + iMesCounter.ToString() + ".text";

                                            // Collects file paths to attach after the rewritten
                                            // text is reloaded. A path is only attached if the
                                            // file exists at that time.
                                            List<String> attachmentPath = new List<string>();

                                            if (strText.IndexOf("X-Attachment-Id", 0) != -1)
                                            {
                                                int iLoc = 0;
                                                // Each pass takes the text between the first two
                                                // double quotes after the marker as a file path. For
                                                // example, X-Attachment-Id: "C:\x\f.png" gives
                                                // strValue "C:\x\f.png" and strGetValue "f.png". If
                                                // no closing quote follows, the loop ends and the
                                                // remaining markers stay in the text.
                                                while (true)
                                                {
                                                    int found = strText.IndexOf("X-Attachment-Id", iLoc);
                                                    if (found == -1)
                                                    {
                                                        break;
                                                    }

                                                    string strValue = string.Empty;
                                                    String strGetValue = string.Empty;
                                                    int index = strText.IndexOf('"', found);
                                                    int last = strText.IndexOf('"', index + 1);
                                                    if (index != -1 && last != -1)
                                                    {
                                                        // Keeps everything before the closing quote and then
                                                        // drops everything up to and including the opening
                                                        // quote, leaving only the quoted text.
                                                        strValue = strText.Substring(0, last);
                                                        strValue = strValue.Remove(0, index + 1);
                                                        int f3 = strValue.LastIndexOf('\\');
                                                        strGetValue = strValue;
                                                        if (f3 != -1)
                                                            strGetValue = strGetValue.Remove(0, f3 + 1);

                                                        // When the quoted path does not exist, the bare file
                                                        // name is looked up in an "Mbox-Examine" folder near
                                                        // the mailbox instead. The attributes of strTreePath
                                                        // decide which way that folder is found.
                                                        if (System.IO.File.Exists(strValue) == false)
                                                        {
                                                            String strData = strTreePath;
                                                            String strData1 = strTreePath;
                                                            FileAttributes attr = System.IO.File.GetAttributes(strData1);

                                                            //detect whether its a directory or not
                                                            if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
                                                            {
                                                                int iIndex = strData.IndexOf('\\', strData1.Length + 1);
                                                                if (iIndex == -1)
                                                                    iIndex = strData.IndexOf('\\', strData1.Length);

                                                                if (iIndex != -1)
                                                                {
                                                                    strData = strData.Substring(0, iIndex);
                                                                    attachment_path = strData + "\\Mbox-Examine\\";
                                                                    attachment_path += strGetValue;
                                                                    if (System.IO.File.Exists(attachment_path))
                                                                        strValue = attachment_path;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // For a mailbox file, the folder holding it is tried
                                                                // first. If that fails, the path is cut at its first
                                                                // "\Mbox-Examine". For example,
                                                                // "D:\Exp\Mbox-Examine\Inbox.mbox" first tries
                                                                // "D:\Exp\Mbox-Examine\Mbox-Examine\f.png" and then
                                                                // "D:\Exp\Mbox-Examine\f.png".
                                                                int iData = strData.LastIndexOf('\\');
                                                                if (iData != -1)
                                                                {
                                                                    strData = strData.Substring(0, iData);
                                                                    attachment_path = strData + "\\Mbox-Examine\\";
                                                                    attachment_path += strGetValue;
                                                                    if (System.IO.File.Exists(attachment_path))
                                                                        strValue = attachment_path;
                                                                    else
                                                                    {
                                                                        iData = strData.IndexOf("\\Mbox-Examine");
                                                                        if (iData != -1)
                                                                        {
                                                                            strData = strData.Substring(0, iData);
                                                                            attachment_path = strData + "\\Mbox-Examine\\";
                                                                            attachment_path += strGetValue;
                                                                            if (System.IO.File.Exists(attachment_path))
                                                                                strValue = attachment_path;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // The path is recorded even if no existing file was
                                                        // found. The existence check made before attaching
                                                        // filters it out.
                                                        attachmentPath.Add(strValue);

                                                        // Removes the marker through the closing quote and
                                                        // restarts the search from the beginning. Each pass
                                                        // removes the marker it found, so the loop ends.
                                                        strText = strText.Remove(found, last - found + 1);
                                                        iLoc = 0;
                                                    }
                                                    else
                                                        break;
                                                }
                                            }

                                            if (strText.IndexOf("Content-Location", 0) != -1)
                                            {
                                                int nLocation = 0;
                                                while (true)
                                                {
                                                    int found = strText.IndexOf("Content-Location", nLocation);
                                                    if (found == -1)
                                                    {
                                                        break;
                                                    }

                                                    string strValue = string.Empty;
                                                    String strGetValue = string.Empty;
                                                    // "Content-Location" is 16 characters long, so index
                                                    // points two characters past its start plus the
                                                    // name. After the Remove below, the value starts at
                                                    // found + 18 and runs up to, but not including, the
                                                    // next colon. For example, with the marker at 100,
                                                    // the value begins at 118.
                                                    int index = found + 17;
                                                    int last = strText.IndexOf(':', index + 1);
                                                    if (index != -1 && last != -1)
                                                    {
                                                        strValue = strText.Substring(0, last);
                                                        strValue = strValue.Remove(0, index + 1);

                                                        // Unlike the X-Attachment-Id loop, the mailbox
                                                        // path's attributes are read for every
                                                        // Content-Location marker.
                                                        String strData = strTreePath;
                                                        String strData1 = strTreePath;
                                                        FileAttributes attr = System.IO.File.GetAttributes(strData1);

                                                        //detect whether its a directory or not
                                                        if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
                                                        {
                                                            int iIndex = strData.IndexOf('\\', strData1.Length + 1);
                                                            if (iIndex == -1)
                                                                iIndex = strData.IndexOf('\\', strData1.Length);

                                                            // Here a name is only added to the attachment list
                                                            // once a matching file has been found. Unresolved
                                                            // names are dropped.
                                                            if (iIndex != -1)
                                                            {
                                                                strData = strData.Substring(0, iIndex);
                                                                attachment_path = strData + "\\Mbox-Examine\\";
                                                                attachment_path += strValue;
                                                                if (System.IO.File.Exists(attachment_path))
                                                                {
                                                                    strValue = attachment_path;
                                                                    attachmentPath.Add(strValue);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Same two-step lookup as for X-Attachment-Id: the
                                                            // folder beside the mailbox first, then the part of
                                                            // the path before its first "\Mbox-Examine".
                                                            int iData = strData.LastIndexOf('\\');
                                                            if (iData != -1)
                                                            {
                                                                strData = strData.Substring(0, iData);
                                                                attachment_path = strData + "\\Mbox-Examine\\";
                                                                attachment_path += strValue;
                                                                if (System.IO.File.Exists(attachment_path))
                                                                {
                                                                    strValue = attachment_path;
                                                                    attachmentPath.Add(strValue);
                                                                }
                                                                else
                                                                {
                                                                    iData = strData.IndexOf("\\Mbox-Examine");
                                                                    if (iData != -1)
                                                                    {
                                                                        strData = strData.Substring(0, iData);
                                                                        attachment_path = strData + "\\Mbox-Examine\\";
                                                                        attachment_path += strValue;
                                                                        if (System.IO.File.Exists(attachment_path))
                                                                        {
                                                                            strValue = attachment_path;
                                                                            attachmentPath.Add(strValue);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        // Removes the marker through the ending colon plus
                                                        // 36 more characters, and the search restarts from
                                                        // the beginning. If fewer characters remain, Remove
                                                        // throws, and the surrounding catch ends the
                                                        // rewrite, leaving the parsed message unchanged.
                                                        strText = strText.Remove(found, (last - found) + 1 + 36);
                                                        nLocation = 0;
                                                    }
                                                    else
                                                        break;
                                                }
                                            }
                                            // The rewritten text replaces the parsed message only
                                            // if the temp file can be written and loaded. On any
                                            // failure, the original mailMessage continues.
                                            // Attachments are added one by one after loading, and
                                            // missing files are skipped.
                                            if (strText.Length > 0)
                                            {
                                                try
                                                {
                                                    System.IO.File.WriteAllBytes(strMessage, System.Text.Encoding.UTF8.GetBytes(strText));

                                                    mailMessage = Aspose.Email.MailMessage.Load(strMessage);
                                                    for (int init = 0; init < attachmentPath.Count; init++)
                                                        if (System.IO.File.Exists(attachmentPath[init]))
                                                        {
                                                            Aspose.Email.Attachment aTachment1 = new Aspose.Email.Attachment(attachmentPath[init]);
                                                            mailMessage.Attachments.Add(aTachment1);
                                                        }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }

                                }
                                catch
                                {
                                }
                            }
                            //****

                            // A message the filter rejects is neither converted nor counted.
                            if (blUse && !MatchesFilter(Aspose.Email.Mapi.MapiMessage.FromMailMessage(mailMessage), Convert.ToString(mailMessage.From), mailMessage.Date))
                                blUse = false;

                            // Only messages that survived folder selection and MatchesFilter reach
                            // here, and the counter is raised before any output is made. A failure
                            // later in conversion therefore leaves a gap in the numbered file
                            // names.
                            if (blUse == true)
                            {
                                iMesCounter++;
                                //Update the sart and end indices.
                                UpdateConvertProgress(iMesCounter);

                                try
                                {
                                    // Setting the body encoding can throw for some messages. That
                                    // failure is ignored and conversion continues.
                                    mailMessage.BodyEncoding = System.Text.Encoding.UTF8;
                                }
                                catch
                                {
                                }
                                // A Unicode MAPI copy whose Body feeds the check below and whose
                                // ClientSubmitTime supplies the header date.
                                MM = Aspose.Email.Mapi.MapiMessage.FromMailMessage(mailMessage, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);
                                // Starts as the same object as mailMessage and is replaced only
                                // when the Delivered-To check reloads the message.
                                Aspose.Email.MailMessage mailMessageCheck = mailMessage;

                                //Attachment for this email content checking.
                                try
                                {
                                    // Only the temporary copy below may be deleted at the end, not
                                    // an attachment found beside the mailbox.
                                    attachment_path = System.IO.Path.GetTempPath();
                                    // A body that is null or shorter than 20 characters makes
                                    // Substring throw. The check is then skipped and the message
                                    // is converted as it is.
                                    String strCheck = MM.Body.Substring(0, 20);
                                    strCheck = strCheck.Trim();

                                    //Some Email might contain this text in the body.
                                    //Yahoo mail export check.
                                    if (strCheck.Contains("Delivered-To"))
                                    {
                                        try
                                        {
                                            // Named with the counter only, without the "ak" prefix
                                            // used by the rewrite file, so the two temporary files
                                            // do not collide.
                                            attachment_path = System.IO.Path.GetTempPath();
                                            attachment_path = attachment_path + iMesCounter.ToString() + ".text";
                                            if (System.IO.File.Exists(attachment_path))
                                                System.IO.File.Delete(attachment_path);

                                            // The message is saved as EML and read back as text.
                                            // After every CRLF followed by a tab is turned into a
                                            // plain CRLF, the message is reloaded from that file
                                            // and MM is rebuilt from it.
                                            mailMessageCheck.Save(attachment_path, Aspose.Email.SaveOptions.DefaultEml);
                                            if (System.IO.File.Exists(attachment_path))
                                            {
                                                byte[] byt = System.IO.File.ReadAllBytes(attachment_path);
                                                String str = Encoding.UTF8.GetString(byt);
                                                str = str.Replace("\r\n\t", "\r\n");
                                                System.IO.File.WriteAllBytes(attachment_path, System.Text.Encoding.UTF8.GetBytes(str));

                                                mailMessageCheck = Aspose.Email.MailMessage.Load(attachment_path);
                                                MM = Aspose.Email.Mapi.MapiMessage.FromMailMessage(mailMessageCheck);
                                            }

                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                catch
                                {
                                }


                                //****

                                if (iSavingType == 5) //PDF
                                {
                                    // The message is first saved as a Unicode MSG next to the
                                    // output. Once the HTML rendering exists, the MSG is deleted
                                    // again inside the try below.
                                    string strPath2 = folderPath + "\\" + iMesCounter.ToString() + ".msg";
                                    if (File.Exists(strPath2))
                                        File.Delete(strPath2);

                                    try
                                    {
                                        mailMessageCheck.BodyEncoding = Encoding.UTF8;
                                    }
                                    catch
                                    {
                                    }

                                    mailMessageCheck.Save(strPath2, Aspose.Email.SaveOptions.DefaultMsgUnicode);
                                    //*** End

                                    try
                                    {
                                        String strPath1 = folderPath + "\\" + iMesCounter.ToString() + ".htm";
                                        // This HTML rendering is later read back as bytes, placed
                                        // after the header block, and written over the same file.
                                        // That file becomes the PDF source.
                                        mailMessageCheck.Save(strPath1, Aspose.Email.SaveOptions.DefaultHtml);

                                        if (File.Exists(strPath2))
                                            File.Delete(strPath2);

                                        byte[] bytees = System.IO.File.ReadAllBytes(strPath1);

                                        // Built from the possibly reloaded message. Its
                                        // attachments drive the attachment list, the choice of
                                        // temporary PDF name, and the files embedded into the PDF.
                                        Aspose.Email.Mapi.MapiMessage mapiMessage1 = Aspose.Email.Mapi.MapiMessage.FromMailMessage(mailMessageCheck, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);
                                        strMessageLabels = string.Empty;
                                        try
                                        {
                                            String strHead = MM.ClientSubmitTime.ToString();
                                        }
                                        catch
                                        {
                                            String strMailData = mailMessageCheck.Date.ToString();
                                        }

                                        // CC part
                                        String strCC = string.Empty;
                                        try
                                        {
                                            if (mailMessageCheck.CC.Count > 0)
                                            {
                                              String strC = mailMessageCheck.CC.ToString();
                                            }
                                        }
                                        catch
                                        {
                                        }



                                        //To List attachment name.
                                        String strAttachmentList = string.Empty;
                                        // The same list is walked again later to embed the
                                        // attachment files into the stamped PDF.
                                        List<Aspose.Email.Mapi.MapiAttachment> iterator1 = mapiMessage1.Attachments.ToList();
                                        foreach (Aspose.Email.Mapi.MapiAttachment a in iterator1)
                                        {
                                            // Takes the first non-null name in the order
                                            // LongFileName, DisplayName, FileName. An attachment
                                            // with no name still gets embedded but is left out of
                                            // the header list.
                                            String strName = string.Empty;
                                            if (a.LongFileName != null)
                                                strName = a.LongFileName;
                                            else if (a.DisplayName != null)
                                                strName = a.DisplayName;
                                            else if (a.FileName != null)
                                                strName = a.FileName;

                                            if (strName.Length > 0)
                                            {
                                                strAttachmentList = strAttachmentList + strName;
                                                strAttachmentList = strAttachmentList + "<br />";
                                            }
                                        }


                                        String strHeaderLine = string.Empty;
                                        String strHeaderSubject = string.Empty;
                                        String strReplace = string.Empty;
                                        try
                                        {
                                            strMessageLabels = "<b>Labels: </b>";
                                            //Label String check.

                                        }
                                        catch
                                        { }

                                        strHeaderLine = "<font color=\"Black\">--- All MAIL NORMAL HEADERS BELOW ---</font><div><br><span><span>" + strMessageLabels + "</span>";
                                        try
                                        {
                                            // Prefers the MAPI submit time. The date parsed from
                                            // the message is used only when the first string is
                                            // empty.
                                            if (MM.ClientSubmitTime.ToString().Length > 0)
                                                strHeaderLine = strHeaderLine + "<br /><b>Date: </b>" + MM.ClientSubmitTime.ToString() + "</span>";
                                            else if (mailMessageCheck.Date.ToString().Length > 0)
                                                strHeaderLine = strHeaderLine + "<br /><b>Date: </b>" + mailMessageCheck.Date.ToString() + "</span>";
                                        }
                                        catch
                                        {
                                        }
                                        try
                                        {
                                            if (mailMessageCheck.From.ToString().Length > 0)
                                                strHeaderLine = strHeaderLine + "<br /><b>From: </b>" + System.Net.WebUtility.HtmlEncode(mailMessageCheck.From.ToString()) + "</span>";
                                        }
                                        catch
                                        {
                                        }
                                        try
                                        {
                                            if (mailMessageCheck.To.ToString().Length > 0)
                                                strHeaderLine = strHeaderLine + "<br /><b>To: </b>" + System.Net.WebUtility.HtmlEncode(mailMessageCheck.To.ToString()) + "</span>";
                                        }
                                        catch
                                        {
                                        }

                                        try
                                        {
                                            if (mailMessageCheck.CC.Count > 0)
                                                strHeaderLine = strHeaderLine + "<br /><b>CC: </b>" + System.Net.WebUtility.HtmlEncode(mailMessageCheck.CC.ToString()) + "</span>";
                                        }
                                        catch
                                        {
                                        }

                                        try
                                        {
                                            if (mailMessageCheck.Bcc.Count > 0)
                                                strHeaderLine = strHeaderLine + "<br /><b>BCC: </b>" + System.Net.WebUtility.HtmlEncode(mailMessageCheck.Bcc.ToString()) + "</span>";
                                        }
                                        catch
                                        {
                                        }

                                        try
                                        {
                                            if (mailMessageCheck.Subject.ToString().Length > 0)
                                            {
                                                strHeaderLine = strHeaderLine + "<br /><b>Subject: </b>" + System.Net.WebUtility.HtmlEncode(mailMessageCheck.Subject.ToString()) + "</span>";
                                                // The subject copy has characters that are not
                                                // allowed in Windows file names replaced with
                                                // underscores. For example, "Re: a/b?" becomes "Re_
                                                // a_b_".
                                                strHeaderSubject = mailMessageCheck.Subject.ToString();
                                                String strLengths = strHeaderSubject.Trim();

                                                strHeaderSubject = strHeaderSubject.Replace(':', '_');
                                                strHeaderSubject = strHeaderSubject.Replace('*', '_');
                                                strHeaderSubject = strHeaderSubject.Replace('?', '_');
                                                strHeaderSubject = strHeaderSubject.Replace('>', '_');
                                                strHeaderSubject = strHeaderSubject.Replace('<', '_');
                                                strHeaderSubject = strHeaderSubject.Replace('|', '_');
                                                strHeaderSubject = strHeaderSubject.Replace('"', '_');
                                                strHeaderSubject = strHeaderSubject.Replace('\\', '_');
                                                strHeaderSubject = strHeaderSubject.Replace('/', '_');
                                                strHeaderSubject = strHeaderSubject.Replace('\t', '_');
                                                strHeaderSubject = strHeaderSubject.Replace('\n', '_');

                                            }
                                        }
                                        catch
                                        {
                                        }
                                        // Attachment names were joined with "<br />", so each name
                                        // shows on its own line under the heading.
                                        if (strAttachmentList.Length > 0)
                                            strHeaderLine = strHeaderLine + "<br /><b>Attachments: </b>" + strAttachmentList.ToString() + "</span>";

                                        strHeaderLine = strHeaderLine + "<span><font color=\"Black\">-------------------------------------------</font></span></div><div><p><br /></div></p>";

                                        // The header block comes first, then the full HTML
                                        // rendering and closing tags. The result is written over
                                        // the rendering file.
                                        strHeaderLine = strHeaderLine + System.Text.Encoding.UTF8.GetString(bytees);
                                        strHeaderLine = strHeaderLine + "</div></body></html>";

                                        System.IO.File.WriteAllBytes(strPath1, System.Text.Encoding.UTF8.GetBytes(strHeaderLine));

                                        //* Get MAIL Subject
                                        String strMailSubject = string.Empty;

                                        String strHTMLName = string.Empty;

                                        //Get the mail subject date time for name make the file(s).
                                        strMailSubject = GetExportFileName(MM, mailMessageCheck, iMesCounter);

                                        strHTMLName = folderPath + "\\" + strMailSubject;
                                        strHTMLName = strHTMLName + ".pdf";

                                        //Ex - 62.pdf

                                        if (System.IO.File.Exists(strHTMLName))
                                        //Check Same File name(s) exist or not.
                                        {
                                            //Create a new file (Receiver receives the more pdf file(s)).
                                            //Ex - 62_63.pdf

                                            strHTMLName = string.Empty;
                                            strHTMLName = folderPath + "\\" + strMailSubject + "_" + iMesCounter.ToString() + ".pdf";
                                        }

                                        //---


                                        try
                                        {
                                            //*** to create the file before using it.
                                            using (var iutputStream = System.IO.File.Create(strHTMLName))
                                            {
                                                File.Create(strHTMLName).Close();
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        if (System.IO.File.Exists(strHTMLName))
                                            System.IO.File.Delete(strHTMLName);
                                        else
                                            strHTMLName = folderPath + "\\" + iMesCounter.ToString() + ".pdf";

                                        String strPDFPath = strHTMLName;


                                        // With attachments, Aspose writes to a fixed
                                        // "PDFPrinted.pdf". Without them, it writes straight to
                                        // the final name. In both cases the stamped "Real.pdf"
                                        // later replaces strPDFPath and is copied to strHTMLName.
                                        if (mapiMessage1.Attachments.Count > 0)
                                            strPDFPath = folderPath + "\\" + "PDFPrinted" + ".pdf";

                                        // html file to pdf file
                                        using (FileStream fileStream = new FileStream(strPath1, FileMode.Open))
                                        {
                                            // The HTML file's own path is given to the load
                                            // options alongside the open stream, and pages are set
                                            // to portrait.
                                            var htmloptions = new Aspose.Pdf.HtmlLoadOptions(strPath1);
                                            htmloptions.PageInfo.IsLandscape = false;
                                            var document = new Aspose.Pdf.Document(fileStream, htmloptions);
                                            document.Save(strPDFPath);
                                            fileStream.Close();
                                        }

                                        //****** start

                                        string RA_strFile = folderPath + "\\" + "Real" + ".pdf";
                                        // The reader opens the Aspose output, and the stamper
                                        // writes a modified copy to Real.pdf. The stamper's writer
                                        // is what file attachments are embedded through.
                                        PdfReader RA_reader = new PdfReader(strPDFPath);
                                        FileStream RA_stream = new FileStream(RA_strFile, FileMode.Create);
                                        PdfStamper RA_pdfStamper = new PdfStamper(RA_reader, RA_stream);
                                        PdfWriter RA_writer = RA_pdfStamper.Writer;

                                        foreach (Aspose.Email.Mapi.MapiAttachment a1 in iterator1)
                                        {
                                            String strName = string.Empty;
                                            if (a1.LongFileName != null)
                                                strName = a1.LongFileName;
                                            else if (a1.DisplayName != null)
                                                strName = a1.DisplayName;
                                            else if (a1.FileName != null)
                                                strName = a1.FileName;

                                            try
                                            {
                                                if (strName != null)
                                                {
                                                    // Each attachment is saved beside the output under
                                                    // its bare file name, embedded into the PDF from
                                                    // that file, and then deleted. A failure on one
                                                    // attachment skips only that attachment.
                                                    String attachment_path_1 = folderPath + '\\' + System.IO.Path.GetFileName(strName);
                                                    a1.Save(attachment_path_1);
                                                    PdfFileSpecification pdfFil = PdfFileSpecification.FileEmbedded(RA_writer, attachment_path_1, attachment_path_1, null);
                                                    RA_writer.AddFileAttachment(attachment_path_1, pdfFil);

                                                    if (System.IO.File.Exists(attachment_path_1))
                                                        System.IO.File.Delete(attachment_path_1);
                                                }
                                            }
                                            catch
                                            {

                                            }
                                        }

                                        // In demo mode, every page gets "License expired" drawn
                                        // under its content: Helvetica at size 25, blue at 40%
                                        // opacity, centred and rotated 45 degrees. Pages are
                                        // numbered from 1.
                                        if (blDemo == true)
                                        {
                                            for (int j = 1; j <= RA_reader.NumberOfPages; j++)
                                            {
                                                iTextSharp.text.Rectangle rectangle = RA_reader.GetPageSizeWithRotation(j);
                                                PdfContentByte customBackGround = RA_pdfStamper.GetUnderContent(j);
                                                customBackGround.SetFontAndSize(BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED), 25);
                                                PdfGState gState = new PdfGState();
                                                gState.FillOpacity = 0.4f;
                                                customBackGround.SetGState(gState);
                                                customBackGround.SetColorFill(new BaseColor(0, 0, 255));
                                                customBackGround.BeginText();
                                                customBackGround.ShowTextAligned(Element.ALIGN_CENTER, "License expired", (rectangle.Width) / 2, (rectangle.Height) / 2, 45);
                                                customBackGround.EndText();
                                            }
                                        }


                                        // Closing the stamper writes Real.pdf, and the reader is
                                        // closed only after that.
                                        RA_pdfStamper.Close();
                                        RA_reader.Close();

                                        // strPDFPath is deleted before the copy. When there are no
                                        // attachments it equals strHTMLName, so the copy target is
                                        // free again.
                                        if (System.IO.File.Exists(RA_strFile))
                                        {
                                            if (File.Exists(strPDFPath))
                                                System.IO.File.Delete(strPDFPath);
                                            {
                                                System.IO.File.Copy(RA_strFile, strHTMLName);
                                                System.IO.File.Delete(RA_strFile);
                                            }


                                        }
                                        else
                                            if (File.Exists(RA_strFile))
                                            System.IO.File.Delete(RA_strFile);

                                        //*** End

                                        if (System.IO.File.Exists(strPath1))
                                            System.IO.File.Delete(strPath1);

                                        // Counts only messages whose PDF steps all ran without an
                                        // exception, which is the total shown in the summary.
                                        counter++;
                                    }
                                    catch
                                    {
                                    }
                                }

                                // After the reset to the temp folder path, this is either the
                                // Delivered-To temp file or a folder path. A folder path does not
                                // pass the File.Exists check.
                                if (System.IO.File.Exists(attachment_path))
                                    System.IO.File.Delete(attachment_path);

                                // Empty unless the raw text was rewritten, in which case this
                                // deletes the "ak" temp file.
                                if (System.IO.File.Exists(strMessage))
                                    System.IO.File.Delete(strMessage);
                            }
                        }
                    }
                    catch
                    {

                    }

                    // If reading the next message throws, one retry follows. A second failure sets
                    // null and ends the loop, so the remaining messages of the file are not read.
                    // Because fl1 only moves in the slicing step, the next slice also spans the
                    // bytes of a message that failed to read.
                    try
                    {
                        mailMessage = mboxIn.ReadNextMessage();
                    }
                    catch
                    {
                        try
                        {
                            mailMessage = mboxIn.ReadNextMessage();
                        }
                        catch
                        {
                            mailMessage = null;
                        }
                    }

                }

                try
                {
                    // The reader is disposed first, then the binary reader and the stream
                    // underneath both are closed.
                    if (mboxIn != null)
                    {
                        mboxIn.Dispose();
                        br.Close();
                        fsMbxSource.Close();
                        fsMbxSource = null;
                    }
                }
                catch
                {
                }

                try
                {
                    // Closed only when it was set.
                    if (tempSteam != null)
                    {
                        tempSteam.Close();
                        tempSteam = null;
                    }
                }
                catch
                {
                }

                //Update the sart and end indices.
                try
                {
                    // The folder line is written first, then the totals. For example, 10 PDFs from
                    // 12 messages read gives "   Finish - Total: 10  /  12". In demo mode, or when
                    // blExclude is true, only the converted count is shown.
                    string ServerString = "Folder: " + strTreePath;
                    WriteSummaryInFile(ServerString);

                    if (blDemo == true || blExclude == true)
                        ServerString = "   Finish - Total: " + counter.ToString();
                    else
                        if (lnMail > 0)
                        ServerString = "   Finish - Total: " + counter.ToString() + "  /  " + lnMail.ToString();
                    else
                        ServerString = "   Finish - Total: " + counter.ToString();

                    WriteSummaryInFile(ServerString);
                }
                catch
                {
                }

            }
            catch
            {

            }


        }
    }
}
