/*
 * Pushes progress and status text from worker threads onto the form's controls, builds the map
 * from source accounts to destination accounts, loads the two library licences, resets the screen
 * between runs and splits backslash-separated folder paths. Most updaters check InvokeRequired on
 * one control. When called off the UI thread, they wrap themselves in a MethodInvoker and re-enter
 * through Invoke, so control changes happen on the UI thread while the worker waits for them.
 * UpdateFormControls works in stages chosen by its argument: 0 clears the account grid, the
 * destination list and the menu; 1 collects destination users, fills the grid and the context
 * menu, and auto-maps; -1 reports a failure. Shared form state such as iSelectedImapStore,
 * actualDestinationUsers, MdaemonUsers and objDestinationUserDomainBased ties these stages
 * together. Most exceptions are swallowed, so a failed update leaves controls as they were.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;
using Aspose.Email;
using Aspose.Email.Mapi;

namespace QuadeRio
{
    public partial class frmMainControl : System.Windows.Forms.Form
    {
        /// <summary>
        /// Lower-casing first matters because TextInfo.ToTitleCase leaves words that are entirely
        /// upper case unchanged. The current culture decides the casing rules. A null address
        /// throws NullReferenceException.
        /// </summary>
        private string ConvertEmailAddressToCamelCase(string address)
        {
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(address.ToLower());
        }

        //Update progress information
        private void UpdateConvertProgress(int value)
        {
            // A value of 0 shows the starting text, and any other value shows the count. The bar
            // is only moved for positive values, so a negative value changes the label but not the
            // bar. ProgressBar.Value throws if the value is outside Minimum..Maximum, and nothing
            // in this method catches that.
            if (!this.lblProgress.InvokeRequired)
            {
                this.pbConvert.Visible = true;
                if (value != 0)
                    this.lblProgress.Text = "Messages Processed " + value.ToString();
                else
                    this.lblProgress.Text = "Starting Message Processing...";
                if (value > 0)
                    this.pbConvert.Value = value;
            }
            else
            {
                // Re-runs this same method on the UI thread. Invoke blocks the calling worker
                // until the label and bar have been updated.
                MethodInvoker update = delegate
                {
                    UpdateConvertProgress(value);
                };
                object result = this.Invoke(update);
            }
        }

        //Update move/copy progress information
        private void UpdateProgressDesItemCopyMove(int value)
        {
            // Every exception is dropped here, including one from Invoke on a disposed form, so a
            // failed progress update never stops the copy/move work.
            try
            {
                if (!this.lblCopyMoveProgress.InvokeRequired)
                {
                    this.lblCopyMoveProgress.Text = "Copy/Move Progress " + value.ToString();
                }
                else
                {
                    MethodInvoker update = delegate
                    {
                        UpdateProgressDesItemCopyMove(value);
                    };
                    object result = this.Invoke(update);
                }
            }
            catch
            {
            }
        }

        //Get Destination Users - IMAP
        private void UpdateFormControls(int iMsgs)
        {
            try
            {
                // Only lblAccountMap is checked, but every control changed below belongs to the
                // same form and UI thread, so this one check covers them all.
                if (!this.lblAccountMap.InvokeRequired)
                {
                    this.pbGetUsers.Visible = true;
                    this.lblGetUsers.Visible = true;
                    // This runs before the stage logic, so stage 1 also sets the bar to 1. An
                    // out-of-range value throws, and the outer catch ends the call before any
                    // stage runs.
                    if (iMsgs > 0)
                        this.pbGetUsers.Value = iMsgs;
                    try
                    {
                        // Stage 0 resets for a fresh search: it clears the grid, the collected
                        // destination names and the context-menu items, so that stage 1 can index
                        // grid rows from zero.
                        if (iMsgs == 0)
                        {
                            this.lblGetUsers.Visible = true;
                            this.lblGetUsers.Text = "Searching for destination users...";
                            this.btnCompleteAccountMap.Enabled = false;

                            this.gridAccountMap.Rows.Clear();
                            this.objDestinationUserDomainBased.Clear();
                            this.strMigrateUsers.Items.Clear();

                            // Only stores 16 and 17 relabel the second column. Other stores keep
                            // whatever header text the column already has.
                            if (this.iSelectedImapStore == 16)
                                this.gridAccountMap.Columns[1].HeaderText = "Destination Folder";
                            else if (this.iSelectedImapStore == 17)
                                this.gridAccountMap.Columns[1].HeaderText = "Destination Mailbox";
                        }
                        else if (iMsgs == 1)
                        {
                            // Stage 1 builds objDestinationUserDomainBased as "Display Name
                            // <address>" strings, which the grid, the menu and the auto-map below
                            // all share.
                            List<string> strAccountName = new List<string>();
                            List<string> strUserNames = new List<string>();

                            string strAccountUserName;

                            // With 100 or more destination users, a search dialog lets the user
                            // narrow the list instead of loading every user.
                            if (this.actualDestinationUsers.Length >= 100)
                            {
                                SearchUsersExchange objShowDestination = new SearchUsersExchange(this.actualDestinationUsers, this.iSelectedImapStore);
                                try
                                {
                                    objShowDestination.strMessageBoxCaption = strMessageBoxCaption;
                                    objShowDestination.iListViewSelectedIndex = this.iSelectedImapStore;
                                }
                                catch
                                {
                                }
                                DialogResult objResult = objShowDestination.ShowDialog();
                                // The dialog's picks are copied only when it reports
                                // iButtonPressed == 2. Otherwise the list stays empty, and the
                                // fallback below loads every user.
                                if (objShowDestination.iButtonPressed == 2)
                                {
                                    strUserNames = objShowDestination.strUserName;
                                    strAccountName = objShowDestination.strAccountsSelected;

                                    // The two lists are paired by index, so the name at i goes
                                    // with the address at i. If the address list is shorter,
                                    // indexing throws and that entry is skipped.
                                    for (int i = 0; i < strUserNames.Count; i++)
                                    {
                                        try
                                        {
                                            string strUserAddress = strAccountName[i];
                                            string strAccountDisplayName = strUserNames[i];
                                            strAccountUserName = strAccountDisplayName + " <" + strUserAddress + ">";
                                            this.objDestinationUserDomainBased.Add(strAccountUserName);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                objShowDestination.Dispose();
                            }
                            // This runs when the dialog was not shown or yielded nothing. Each
                            // destination user's first usable address is added.
                            if (this.objDestinationUserDomainBased.Count == 0)
                            {
                                for (int i = 0; i < this.actualDestinationUsers.Length; i++)
                                {
                                    try
                                    {
                                        string strCurrUserAddress;
                                        // If the first address starts with "exchangelegacydn" (any
                                        // case) and a second address exists, the second one is
                                        // used. A user with no addresses throws on [0] and is
                                        // skipped.
                                        strCurrUserAddress = ((Aspose.Email.MailAddress)(this.actualDestinationUsers[i].EmailAddresses[0])).Address;
                                        if (strCurrUserAddress.IndexOf("exchangelegacydn", 0, StringComparison.OrdinalIgnoreCase) == 0)
                                            if (this.actualDestinationUsers[i].EmailAddresses.Count > 1)
                                                strCurrUserAddress = ((Aspose.Email.MailAddress)(this.actualDestinationUsers[i].EmailAddresses[1])).Address;

                                        string strAccountUserAddress = strCurrUserAddress;
                                        ListViewItem objAccountUser = new ListViewItem();
                                        string[] strAddress = strAccountUserAddress.Split(new char[] { ',' });
                                        strAccountUserName = this.actualDestinationUsers[i].DisplayName + " <" + strAddress[0] + ">";
                                        this.objDestinationUserDomainBased.Add(strAccountUserName);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }

                            // Removing and then inserting at index 1 places the setup page second
                            // in the tab order wherever it was before, and the following
                            // SelectedIndex = 1 brings it to the front.
                            this.MigrateMainControl.TabPages.Remove(this.SetUpMigrationPage);
                            this.MigrateMainControl.TabPages.Insert(1, this.SetUpMigrationPage);
                            this.lblGetUsers.Visible = false;
                            this.lblGetUsers.Text = "";
                            this.pbGetUsers.Visible = false;
                            this.MigrateMainControl.SelectedIndex = 1;
                            this.btnCompleteAccountMap.Enabled = true;
                            // Each source user gets one row, with a placeholder in column 1 and
                            // "0" in column 2. Rows[i] lines up with MdaemonUsers[i] only because
                            // stage 0 emptied the grid.
                            for (int i = 0; i < MdaemonUsers.Count; i++)
                            {
                                try
                                {
                                    this.gridAccountMap.Rows.Add();
                                    this.gridAccountMap.Rows[i].Cells[0].Value = (string)MdaemonUsers[i];
                                    this.gridAccountMap.Rows[i].Cells[1].Value = "[SELECT ACCOUNT]";
                                    this.gridAccountMap.Rows[i].Cells[2].Value = "0";
                                }
                                catch
                                {
                                }
                            }

                            // Each destination string becomes a context-menu item. All items share
                            // mouseClickOnMenuItem, which gets the chosen account from the clicked
                            // item.
                            ToolStripMenuItem menuItem = null;
                            for (int i = 0; i < this.objDestinationUserDomainBased.Count; i++)
                            {
                                try
                                {
                                    menuItem = (ToolStripMenuItem)this.strMigrateUsers.Items.Add((string)this.objDestinationUserDomainBased[i]);
                                    menuItem.Click += new EventHandler(this.mouseClickOnMenuItem);
                                }
                                catch
                                {
                                }
                            }

                            //Auto Map Accounts
                            for (int i = 0; i < MdaemonUsers.Count; i++)
                            {
                                try
                                {
                                    // Every destination is tested against each source row, and
                                    // each match overwrites the cell, so the last matching
                                    // destination in the list wins. The tests run in order: the
                                    // full source string case-sensitively, then
                                    // case-insensitively, then the part before '@' both ways.
                                    string strCurrentUserAccount = MdaemonUsers[i];
                                    for (int j = 0; j < this.objDestinationUserDomainBased.Count; j++)
                                    {
                                        try
                                        {
                                            string strCurrentDestAccount = this.objDestinationUserDomainBased[j];
                                            // Any match found by this case-sensitive test would
                                            // also be found by the case-insensitive IndexOf below.
                                            // Either way the cell gets the same value.
                                            if (strCurrentDestAccount.Contains(strCurrentUserAccount))
                                            {
                                                this.gridAccountMap.Rows[i].Cells[1].Value = (string)strCurrentDestAccount;
                                            }
                                            else
                                            {
                                                if (strCurrentDestAccount.IndexOf(strCurrentUserAccount, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    this.gridAccountMap.Rows[i].Cells[1].Value = (string)strCurrentDestAccount;
                                                }
                                                else
                                                {
                                                    string strCurrentSource = strCurrentUserAccount;
                                                    // If there is no '@', the prefix ends at the first
                                                    // '.'. For example, "john.smith" gives "john". A
                                                    // source with neither character gets no prefix test.
                                                    // A source starting with '@' gives an empty prefix,
                                                    // which every destination contains.
                                                    int p = strCurrentSource.IndexOf('@');
                                                    if (p == -1)
                                                        p = strCurrentSource.IndexOf('.');
                                                    if (p != -1)
                                                    {
                                                        strCurrentSource = strCurrentSource.Substring(0, p);
                                                        if (strCurrentDestAccount.Contains(strCurrentSource))
                                                        {
                                                            this.gridAccountMap.Rows[i].Cells[1].Value = (string)strCurrentDestAccount;
                                                        }
                                                        else
                                                        {
                                                            if (strCurrentDestAccount.IndexOf(strCurrentSource, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                            {
                                                                this.gridAccountMap.Rows[i].Cells[1].Value = (string)strCurrentDestAccount;
                                                            }
                                                        }
                                                    }
                                                }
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
                            }
                        }
                        else if (iMsgs == -1)
                        {
                            // -1 reports an authorization failure. Other values, such as 2, only
                            // move the progress bar above.
                            this.lblGetUsers.Visible = true;
                            this.lblGetUsers.Text = "Authorization Failed.  Please check your connection settings.";
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
                else
                {
                    MethodInvoker update = delegate
                    {
                        UpdateFormControls(iMsgs);
                    };
                    object result = this.Invoke(update);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Despite its name, this only shows the copy/move progress label when bUser is true and
        /// hides it when false. The visibility change runs on the UI thread.
        /// </summary>
        private void GetAccountUsers(bool bUser)
        {
            try
            {
                if (!this.lblAccountMap.InvokeRequired)
                {
                    if (bUser)
                        this.lblCopyMoveProgress.Visible = true;
                    else
                        this.lblCopyMoveProgress.Visible = false;
                }
                else
                {
                    MethodInvoker del = delegate
                    {
                        GetAccountUsers(bUser);
                    };
                    this.Invoke(del);
                }
            }
            catch
            {
            }
        }

        //Get Folders
        private void UpdateFormFolders(int iFolders)
        {
            // The first block shows the folder count and the bar, and the second picks the status
            // message. Called off the UI thread, each block invokes the whole method, so both
            // blocks run twice on the UI thread with the same result.
            try
            {
                if (!this.lblFoldersFound.InvokeRequired)
                {
                    // This label shows the raw argument, so -1 and -2 appear as "Total Folders
                    // Found -1" or "-2". The bar only moves for positive values.
                    this.lblFoldersFound.Text = "Total Folders Found " + iFolders.ToString();
                    this.pbGetUsers.Visible = true;
                    this.lblGetUsers.Visible = true;
                    if (iFolders > 0)
                        this.pbGetUsers.Value = iFolders;
                }
                else
                {
                    MethodInvoker update = delegate
                    {
                        UpdateFormFolders(iFolders);
                    };
                    object result = this.Invoke(update);
                }
            }
            catch
            {
            }
            try
            {
                if (this.lblGetUsers.InvokeRequired)
                {
                    MethodInvoker del = delegate
                    {
                        UpdateFormFolders(iFolders);
                    };
                    object result = this.Invoke(del);
                }
                else
                {
                    // -1 and 0 report connection problems, 1 uses the singular "User Account", -2
                    // leaves the text unchanged, and any other value uses the plural. For example,
                    // 5 gives strConvertFrom + " - Processing & Exporting Data for 5 User Accounts
                    // ...".
                    if (iFolders == -1)
                    {
                        this.lblGetUsers.Visible = true;
                        this.lblGetUsers.Text = "Authorization Failed.  Please check your connection settings.";
                    }
                    else if (iFolders == 0)
                    {
                        this.lblGetUsers.Visible = true;
                        this.lblGetUsers.Text = "No Folders Found.  Please check your connection settings.";
                    }
                    else if (iFolders == 1)
                    {
                        this.lblGetUsers.Visible = true;
                        string strImportMsg = string.Empty;
                        strImportMsg = strImportMsg + strConvertFrom + " - Processing & Exporting Data for " + iFolders.ToString() + " User Account ...";
                        this.lblGetUsers.Text = strImportMsg;
                    }
                    else if (iFolders != -2)
                    {
                        this.lblGetUsers.Visible = true;
                        string strImportMsg = string.Empty;
                        strImportMsg = strImportMsg + strConvertFrom + " - Processing & Exporting Data for " + iFolders.ToString() + " User Accounts ...";
                        this.lblGetUsers.Text = strImportMsg;
                    }
                }
            }
            catch
            {
            }
        }

        //Get MBOXFolders
        private void UpdateFormMBOXFolders(int iFolders)
        {
            // This mirrors UpdateFormFolders for mailbox files. Here -2 means scanning is in
            // progress and -1 means failure; both hide the bar. Other values show the folder
            // count, and positive ones move the bar.
            MethodInvoker del;
            try
            {
                if (!this.lblFoldersFound.InvokeRequired)
                {
                    if (iFolders == -1)
                    {
                        this.lblGetUsers.Visible = true;
                        this.lblGetUsers.Text = "Authorization Failed.  Please check your connection settings.";
                        this.pbGetUsers.Visible = false;
                    }
                    else if (iFolders == -2)
                    {
                        this.lblGetUsers.Visible = true;
                        this.lblGetUsers.Text = "Scanning Folders...";
                        this.pbGetUsers.Visible = false;
                    }
                    else
                    {
                        this.lblFoldersFound.Text = "Total Folders Found " + iFolders.ToString();
                        this.pbGetUsers.Visible = true;
                        this.lblGetUsers.Visible = true;
                        if (iFolders > 0)
                            this.pbGetUsers.Value = iFolders;
                    }
                }
                else
                {
                    del = delegate
                    {
                        UpdateFormMBOXFolders(iFolders);
                    };
                    this.Invoke(del);
                }
            }
            catch
            {
            }
            try
            {
                // When called off the UI thread, the whole method is invoked again, so the first
                // block's changes are applied twice with the same outcome.
                if (this.lblGetUsers.InvokeRequired)
                {
                    del = delegate
                    {
                        UpdateFormMBOXFolders(iFolders);
                    };
                    object result = this.Invoke(del);
                }
                else if (iFolders == -1)
                {
                    this.lblGetUsers.Visible = true;
                    this.lblGetUsers.Text = "Authorization Failed.  Please check your connection settings.";
                    this.pbGetUsers.Visible = false;
                }
                else if (iFolders == -2)
                {
                    this.lblGetUsers.Visible = true;
                    this.lblGetUsers.Text = "Scanning Folders...";
                    this.pbGetUsers.Visible = false;
                }
                else if (iFolders == 0)
                {
                    // Values below -2 match no branch here and only change lblFoldersFound above.
                    this.lblGetUsers.Visible = true;
                    this.lblGetUsers.Text = "No Folders Found.  Please check your connection settings.";
                }
                else if (iFolders == 1)
                {
                    this.lblGetUsers.Visible = true;
                    string strImportMsg = string.Empty;
                    strImportMsg = strImportMsg + "Total Folders Found " + "1";
                    this.lblGetUsers.Text = strImportMsg;
                }
                else if (iFolders > 1)
                {
                    this.lblGetUsers.Visible = true;
                    string strImportMsg = string.Empty;
                    // For example, 7 gives "Processing & Exporting Data for 7 Folder(s)...". A
                    // count of 1 instead shows "Total Folders Found 1".
                    strImportMsg = strImportMsg + "Processing & Exporting Data for " + iFolders.ToString() + " Folder(s)...";
                    this.lblGetUsers.Text = strImportMsg;
                }
            }
            catch
            {
            }
        }


        //initalizing ASPOSE License
        private void Initialize()
        {
            // Each licence sits in its own try block, so a failure loading the email licence does
            // not stop the PDF licence from loading.
            try
            {
                string license1 = "<ASPOSE_LICENSE_BASE64>";
                // The Base64 text is decoded to bytes, passed through a UTF-8 string and back to
                // bytes, and then handed to SetLicense as a stream.
                byte[] szData = System.Convert.FromBase64String(license1);
                string strLicense1 = System.Text.Encoding.UTF8.GetString(szData);
                byte[] byteArray1 = System.Text.Encoding.UTF8.GetBytes(strLicense1);
                MemoryStream objStream1 = new MemoryStream(byteArray1);
                Aspose.Email.License objLicense = new Aspose.Email.License();
                objLicense.SetLicense(objStream1);
            }
            catch (System.Exception)
            {
            }
            try
            {
                string license2 = "<ASPOSE_LICENSE_BASE64>";
                byte[] szData = System.Convert.FromBase64String(license2);
                string strLicense2 = System.Text.Encoding.UTF8.GetString(szData);
                byte[] byteArray2 = System.Text.Encoding.UTF8.GetBytes(strLicense2);
                MemoryStream objStream2 = new MemoryStream(byteArray2);
                Aspose.Pdf.License objLicense = new Aspose.Pdf.License();
                objLicense.SetLicense(objStream2);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// XORs every byte with iValue. Applying it twice with the same value restores the input:
        /// 0x41 ^ 0x20 = 0x61, and 0x61 ^ 0x20 = 0x41. Convert.ToByte throws OverflowException when
        /// a result falls outside 0..255, which an iValue outside that range can cause.
        /// </summary>
        public byte[] GetBytes(byte[] szData, int iValue)
        {
            byte[] byteArray = new byte[szData.Length];
            for (int i = 0; i < szData.Length; i++)
                byteArray[i] = Convert.ToByte(szData[i] ^ iValue);
            return byteArray;
        }

        //Reset Controls on the Screen
        private void UpdateForm()
        {
            // The delegate is built up front but only used when the call arrives off the UI
            // thread. It then re-enters this method there.
            MethodInvoker objResetControls = delegate
            {
                UpdateForm();
            };
            try
            {
                if (this.lblConvertStatus.InvokeRequired)
                {
                    object result = this.Invoke(objResetControls);
                }
                else
                {
                    // This puts the screen back into its idle state after a run: it re-enables
                    // browsing and conversion, clears text and progress, and hides both bars.
                    this.btnBrowse.Enabled = true;
                    this.btnDestBrowse.Enabled = true;
                    this.txtReportName.Clear();
                    bool bFocus = this.txtStatus.Focus();
                    this.lblConvertStatus.Text = string.Empty;
                    this.lblLicense.Text = string.Empty;
                    this.pbConvert.Value = 0;
                    this.pbConvert.Visible = false;
                    this.pbGetUsers.Visible = false;
                    this.lblGetUsers.Visible = false;
                    this.lblProgress.Text = string.Empty;
                    this.txtStatus.Text = string.Empty;
                    this.lblFoldersFound.Text = string.Empty;
                    this.btnBrowse.Text = "Browse ...";
                    this.btnDestBrowse.Text = "Browse ...";
                    // Clearing the flag means the next conversion does not start out already
                    // marked as cancelled.
                    bCancelConvert = false;
                    this.cmdConvert.Enabled = true;
                    // The browse button's text is changed only for stores 16 and 17 when the
                    // NovellGW8OldStructure box is checked. Otherwise it keeps the "Browse ..."
                    // set just above.
                    if (iSelectedImapStore == 16 || iSelectedImapStore == 17)
                        if (this.NovellGW8OldStructure.Checked)
                            this.btnBrowse.Text = "Select Message Folder ...";
                    // Stores 0 and 4 hide the report-name field, and others show it. For stores
                    // 16–23, the block further down hides it again, so that later block takes
                    // precedence.
                    if (iSelectedImapStore == 0 || iSelectedImapStore == 4)
                    {
                        this.txtReFormattingStartingMsg.Visible = false;
                        this.lblReportName.Visible = false;
                        this.txtReFormattingStartingMsg.Enabled = false;
                        this.lblReportName.Enabled = false;
                    }
                    else
                    {
                        this.txtReFormattingStartingMsg.Visible = true;
                        this.lblReportName.Visible = true;
                        this.txtReFormattingStartingMsg.Enabled = true;
                        this.lblReportName.Enabled = true;
                    }
                    // The add-files button is only re-enabled when more than one mailbox file is
                    // listed. Otherwise its Enabled state is left as it was.
                    if (srcMboxFiles.Count > 1)
                        this.cmdMboxAddFiles.Enabled = true;
                    this.btnBrowseSource.Enabled = true;
                    this.btnExportFolderNames.Enabled = true;
                    // Stores 16–23 drop the current Client and server address and show the server
                    // connection fields again, ready for a new connection. Store 0 instead shows
                    // the add-files button, and every other store hides it.
                    if (iSelectedImapStore == 16 || iSelectedImapStore == 17 || iSelectedImapStore == 18 || iSelectedImapStore == 19 || iSelectedImapStore == 20 || iSelectedImapStore == 21 || iSelectedImapStore == 22 || iSelectedImapStore == 23)
                    {
                        Client = null;
                        this.strServerAddress = "";
                        this.txtReFormattingStartingMsg.Visible = false;
                        this.lblReportName.Visible = false;
                        this.lblLicenseCaption.Visible = false;
                        this.lblLicense.Visible = false;
                        this.btnLicense.Visible = false;
                        this.lblServerName.Visible = true;
                        this.txtServerName.Visible = true;
                        this.lblServerUser.Visible = true;
                        this.txtServerUser.Visible = true;
                        this.txtServerName.Enabled = true;
                        this.txtServerUser.Enabled = true;
                        this.txtServerPassword.Enabled = true;
                        this.btnServerConnect.Enabled = true;
                    }
                    else if(iSelectedImapStore == 0)
                        this.cmdMboxAddFiles.Visible = true;
                    else
                        this.cmdMboxAddFiles.Visible = false;
                    this.lblLicense.Enabled = true;
                    this.btnLicense.Enabled = true;
                    // Clearing the selected folder, the index and both folder lists stops the next
                    // run from reusing the previous run's selection.
                    this.strSelectedFolder = string.Empty;
                    this.iFolderIndex = 0;
                    this.SelectedFolders.Clear();
                    this.DestFolders.Clear();
                    this.lblCopyMoveProgress.Visible = false;
                }
            }
            catch
            {
            }
        }

        //Get the folder name after the last separator
        private string ExtractFolderName(string folder_name)
        {
            // Example: "Inbox\\Sub\\Leaf" gives "Leaf". A name without a backslash is returned
            // whole, and a trailing backslash gives an empty string.
            int iLastIndex = folder_name.LastIndexOf("\\");
            if (iLastIndex != -1)
            {
                string strFolderName = folder_name.Substring(iLastIndex + 1, folder_name.Length - iLastIndex - 1);
                return strFolderName;
            }
            else
                return folder_name;
        }

        //Get the folder path before the last separator
        private string ExtractParentFolderPath(string folder_name)
        {
            // Example: "Inbox\\Sub\\Leaf" gives "Inbox\\Sub". A name without a backslash is
            // returned unchanged, so a top-level folder counts as its own parent.
            int iLastIndex = folder_name.LastIndexOf("\\");
            return iLastIndex != -1 ? folder_name.Substring(0, iLastIndex) : folder_name;
        }

        /// <summary>
        /// Starts an external process with strProcessArguments and blocks the UI thread until it
        /// exits, so the form does not respond meanwhile. It then calls IsFindUserAccountClosed.
        /// </summary>
        private void LaunchExternalTool(object sender, EventArgs e)
        {
            System.Diagnostics.Process objProcess = System.Diagnostics.Process.Start("helper.example", strProcessArguments);
            objProcess.WaitForExit();
            objProcess.Dispose();
            bool nvalue = IsFindUserAccountClosed();
        }
    }
}
