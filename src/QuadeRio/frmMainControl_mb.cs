/*
 * Converts each mbox file in srcMboxFiles by working out an output folder under the selected path,
 * creating it, and passing the file to ReadFolderStructure with mode 5. bCancelConvert is checked
 * before each file, so a cancel takes effect before the next file starts, and an error in one file
 * is swallowed so the rest still run. Afterwards it writes closing lines to the summary log, calls
 * UpdateForm, and shows the result. It then opens the summary file and the output folder if they
 * exist.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Aspose.Email;
using Aspose.Email.Storage.Mbox;
using System.Net.Mail;


namespace QuadeRio
{
    public partial class frmMainControl : System.Windows.Forms.Form
    {
        #region SourceReading
        #region Evaluate mbox Files
        private void EvaluateMboxFiles()
        {
            try
            {
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (bCancelConvert)
                            break;

                        string strMboxFileName = string.Empty;
                        string strNewSubFolderName = string.Empty;
                        int intinitialslashIndexpos = -1;
                        // With blAddFolders set, each file's folder is named after the last
                        // segment of strSourceDirectory, so all files share one folder (C:\Mail
                        // gives Mail). Otherwise the folder takes the file's own name
                        // (C:\Mail\Inbox.mbox gives Inbox.mbox).
                        if (blAddFolders)
                        {
                            intinitialslashIndexpos = strSourceDirectory.ToString().LastIndexOf('\\');
                            if (intinitialslashIndexpos != -1)
                            {
                                strMboxFileName = strSourceDirectory.ToString().Substring(intinitialslashIndexpos + 1);
                            }
                        }
                        else
                        {
                            intinitialslashIndexpos = srcMboxFiles[i].ToString().LastIndexOf('\\');
                            if (intinitialslashIndexpos != -1)
                                strMboxFileName = srcMboxFiles[i].ToString().Substring(intinitialslashIndexpos + 1);
                            try
                            {
                                // Removes the source directory and its separator, then keeps only
                                // the directory part, so C:\Mail\2020\Inbox.mbox under C:\Mail
                                // gives 2020, and a top-level file gives an empty name. If the
                                // file path is shorter than the source directory plus one,
                                // Substring throws and the catch leaves the name empty.
                                strNewSubFolderName = srcMboxFiles[i].ToString().Substring(strSourceDirectory.Length + 1);
                                intinitialslashIndexpos = strNewSubFolderName.LastIndexOf('\\');
                                if (intinitialslashIndexpos == -1)
                                    strNewSubFolderName = string.Empty;
                                else
                                    strNewSubFolderName = strNewSubFolderName.Substring(0, intinitialslashIndexpos);
                            }
                            catch { }
                        }

                        string strDestinationDirectory = string.Empty;
                        try
                        {

                            // A subfolder makes the output mirror the source tree, as
                            // Out\2020\Inbox.mbox; otherwise it is Out\Inbox.mbox. CreateDirectory
                            // also creates missing parents and does nothing if the folder already
                            // exists. A failure here is ignored, and the path is still passed on.
                            if (strNewSubFolderName.Length > 0)
                            {
                                strDestinationDirectory = txt_Selectpath.Text + "\\" + strNewSubFolderName + "\\" + strMboxFileName;
                                DirectoryInfo di = Directory.CreateDirectory(strDestinationDirectory);

                            }
                            else
                            {
                                strDestinationDirectory = txt_Selectpath.Text + '\\' + strMboxFileName;
                                Directory.CreateDirectory(strDestinationDirectory);
                            }
                        }
                        catch { }

                        ReadFolderStructure(5, null, strDestinationDirectory, srcMboxFiles[i].ToString(), "", null);

                    }
                    catch { }
                }



                // The text is chosen from bCancelConvert, so a run stopped mid-list reports a
                // cancel even though earlier files were written.
                string strMessage = string.Empty;
                if (bCancelConvert)
                    strMessage = "Conversion has been cancelled.";
                else
                    strMessage = "Conversion has been done.";

                strMessage += "\r\nCheck the output folder:  " + txt_Selectpath.Text.Trim();

                try
                {
                    // Logging errors are swallowed so the user still sees the result message.
                    string strTextLine = "Stop at : " + txt_Selectpath.Text.Trim();
                    WriteSummaryInFile(strTextLine);
                    if (bCancelConvert)
                    {
                        WriteSummaryInFile("Conversion has been cancelled.");
                    }
                    else
                    {
                        WriteSummaryInFile("Convertion completed.");
                    }
                }
                catch { }


                // Read before UpdateForm, so the folder opened at the end is the one this run
                // wrote to, even if the text box changes.
                string strTemp = txt_Selectpath.Text;
                UpdateForm();
                DialogResult dr = TopMostMessageBox.Show(strMessage, strMessageBoxCaption);

                // The demo notice comes as a second box after the result, and its wording depends
                // on cea0507e9942dfddb700be96879a7a496.
                if (blDemo)
                {
                    if (cea0507e9942dfddb700be96879a7a496)
                        strMessage = "Demo version can decode only first five messages from each mbox file, you will need to use full version for converting complete data.\r\nA limited demo version to extract attachments from mail messages and save then individually in a folder. For Complete version please visit www.mailtools.example website.";

                    else
                        strMessage = "Demo version can decode only first five messages from each mbox file, you will need to use full version for converting complete data.\r\nA demo version that you can use to view complete mail message(s), their attachments and attachments within embedded messages from mbox files in a structured and well-formatted way. For Complete version please visit www.mailtools.example website.";
                    TopMostMessageBox.Show(strMessage, strMessageBoxCaption);
                }

                string strFilePath = strLogDirectoryPath + "\\MBOXSummary.txt";
                if (System.IO.File.Exists(strFilePath))
                {
                    System.Diagnostics.Process notePad;
                    // Passing the file to explorer.exe opens it in the program associated with
                    // .txt files.
                    notePad = System.Diagnostics.Process.Start("explorer.exe", strFilePath);
                }


                // strTemp holds the path as it stood before UpdateForm ran.
                if (Directory.Exists(strTemp))
                {
                    System.Diagnostics.Process notePad;
                    notePad = System.Diagnostics.Process.Start("explorer.exe", strTemp);
                }
            }
            catch (Exception mce)
            {
                // Only errors outside the per-file try blocks reach here, and just their message
                // is shown.
                MessageBox.Show(mce.Message);
            }
        }
        #endregion
        #endregion
    }
}
