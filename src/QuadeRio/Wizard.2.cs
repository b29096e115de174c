/*
 * Handlers and helpers for a form that browses PST stores and other files: a tree view picks a
 * source, listView1 lists its records, and listView2 lists the attachments of the message being
 * shown. Each column-layout method appends columns to listView1, so the list must be cleared
 * before one is called, as CreateAllNodesForOtherfiles does before ShowInboxData. Loading runs on
 * the LoadTreeview and LoadRecords background workers, started from the export button and from
 * node selection. Checkbox handlers pick rows by image index, and Word-to-PDF and OCR work is
 * handed to separate executables.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Aspose.Email.Mapi;
using Aspose.Email;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// Moves to the previous record. It reads the text of the selected row's second column
        /// (SubItems[1]) as an integer. If that is 5, the labels are cleared and
        /// DisplayRequiredPage(4, 4, index) is called. If it is 0, nothing happens. Non-numeric
        /// text makes Convert.ToInt32 throw, and the empty catch absorbs it.
        /// </summary>
        private void btnprev_Click(object sender, EventArgs e)
        {
            try
            {
                // The first tab is selected even when no row is selected or the step back is
                // refused.
                tabControl1.SelectedTab = tabControl1.TabPages[0];
                int _pre = 0;
                if (this.listView1.SelectedItems.Count > 0)
                {
                    int index = this.listView1.Items.IndexOf(this.listView1.SelectedItems[0]);
                    ListViewItem item = listView1.Items[index];

                    string pos = item.SubItems[1].Text;
                    int a = Convert.ToInt32(pos);
                    // Keeps the requested position at zero or above.
                    if (a - 1 >= 0)
                    {
                        _pre = a - 1;
                        this.lblAdd3.Text = "";
                        this.lblEmails.Text = "";
                        this.lblReceivedDate.Text = "";
                        this.lblSubject.Text = "";
                        this.lblFromAdd.Text = "";
                        DisplayRequiredPage(_pre, _pre, index);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Checks every row whose ImageIndex is 0 or 1 and unchecks all other rows, so earlier
        /// checks on those rows are cleared.
        /// </summary>
        private void chkAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listView1.Items)
            {
                if (item.ImageIndex == 0 || item.ImageIndex == 1)
                    item.Checked = true;
                else
                    item.Checked = false;
            }
        }

        /// <summary>
        /// Refuses to search when the tree is empty. Otherwise it opens SearchMails modally with
        /// the current SelectedPos and filePath.
        /// </summary>
        private void searchToolStripButton_Click(object sender, EventArgs e)
        {
            if (treeView1.Nodes.Count <= 0)
            {
                MessageBox.Show("No PST file is present to search. Please add PST to open...");
                return;
            }
            DialogResult res = new SearchMails(SelectedPos,filePath).ShowDialog();
        }
        /// <summary>
        /// Checks every row regardless of its image.
        /// </summary>
        private void ChkAllRecordsProps_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listView1.Items)
                item.Checked = true;
        }

        /// <summary>
        /// Checks only rows with ImageIndex 1 or 3 and unchecks the rest.
        /// </summary>
        private void chkAllMyfiles_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listView1.Items)
            {
                if (item.ImageIndex != 1 && item.ImageIndex != 3)
                    item.Checked = false;
                else
                    item.Checked = true;
            }
        }

        /// <summary>
        /// Applies the same 1-or-3 rule as chkAllMyfiles_Click.
        /// </summary>
        private void chkAllMyandEfiles_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listView1.Items)
                if (item.ImageIndex != 1 && item.ImageIndex != 3)
                    item.Checked = false;
                else
                    item.Checked = true;
        }

        /// <summary>
        /// Shows the attachment panel and label only when the message has attachments. It then
        /// rebuilds listView2 and _attachments together, adding one entry to each per attachment in
        /// the same order, so row n of listView2 matches _attachments[n].
        /// </summary>
        private void MyMapiMessage(MapiMessage _mess)
        {
            if (_mess.Attachments.Count > 0)
            {
                panel1.Visible = true;
                lblAttachments.Visible = true;
                
            }

            else
            {
                panel1.Visible = false;
                lblAttachments.Visible = false;
            }
            // Both collections are emptied even when there are no attachments, so a previous
            // message's attachments never stay visible.
            listView2.Items.Clear();
            _attachments.Clear();
            try
            {
                if (_mess.Attachments.Count > 0)
                {
                    foreach (MapiAttachment mp in _mess.Attachments)
                    {
                        _attachments.Add(mp);
                    
                                ListViewItem item = new ListViewItem();
                                string extn = System.IO.Path.GetExtension(mp.LongFileName);
                                
                                item.Text = mp.LongFileName;
                                ListViewItem lstItem = listView2.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
               
            }

        }

        /// <summary>
        /// Rebuilds filePath from the selected tree node and reloads the record list. Node Name
        /// values are collected from the node up to the root, then joined root-first with
        /// backslashes. When isSubDirs is false, the first prefix that exists as a file wins. For
        /// names "C:", "docs", "a.pst", the candidates are "C:", "C:\docs" and "C:\docs\a.pst", and
        /// the walk stops at the first one that is a file. When isSubDirs is true, the full joined
        /// path is taken. A null SelectedNode throws, and the catch absorbs it.
        /// </summary>
        private void CreateAllNodesForOtherfiles()
        {
            string nextLvl = string.Empty;
            try
            {
                if (filePath != string.Empty)
                {
                    this.selectedNode = treeView1.SelectedNode;//Stores the path to selected node 
                    fullPathToSelectedNode.Clear();
                    fullPathToSelectedNode.Add(this.treeView1.SelectedNode.Name);
                    for (TreeNode tn = this.treeView1.SelectedNode.Parent; tn != null; tn = tn.Parent)
                    {
                        fullPathToSelectedNode.Add(tn.Name);
                    }

                    string alldirs = string.Empty;
                    string temp = string.Empty;

                    // Walks the list backwards because it was filled from the selected node
                    // upward.
                    for (int i = fullPathToSelectedNode.Count - 1; i >= 0; i--)
                    {
                        string str = fullPathToSelectedNode[i];
                        alldirs = alldirs + str;


                        //For the first time whether it is file or not,If it is file store in temp else break.
                        //For the rest whether it is directory or not.store the path in temp and break.
                        if (isSubDirs)
                        {
                            temp = alldirs;

                        }
                        else
                        {
                            // Breaking here keeps the shortest existing file prefix, so names of
                            // nodes below a file node are left out of filePath.
                            if (System.IO.File.Exists(alldirs))
                            {
                                temp = alldirs;
                                break;
                            }

                        }
                        // Adds the separator only between names, so the path never ends with a
                        // backslash.
                        if (i != 0)
                            alldirs = alldirs + @"\";
                    }

                    // An empty temp means no candidate qualified. filePath is then left unchanged
                    // and nothing is reloaded.
                    if (temp.Length > 0)
                        filePath = temp;
                    else
                        return;
                    // Both branches store FullPath, which is built from node Text and the tree's
                    // PathSeparator rather than from the Name values joined above.
                    if (isSubDirs)
                        selectedPath = this.treeView1.SelectedNode.FullPath; //path to the selected directory to search for otherfiles(subdirs treeview)
                    else
                        selectedPath = this.treeView1.SelectedNode.FullPath; //path to the selected file to  add to subdirs file

                    selectedNodeImage = this.treeView1.SelectedNode.ImageIndex;
                    if (listView1 != null)
                    {
                        // ListView.Clear also drops items and columns. This must come before
                        // ShowInboxData, which appends columns and sets widths by index.
                        listView1.Columns.Clear();
                        listView1.Clear();

                    }


                    readSNPstfilebtn.Enabled = false;
                    ShowInboxData();
                    readSNPstfilebtn.Enabled = true;
                    lblfilesize.Text = "";
                    searchToolStripButton.Enabled = true;
                    // RunWorkerAsync throws if LoadRecords is still busy, and that exception lands
                    // in the empty catch.
                    LoadRecords.RunWorkerAsync();
                }
            }
            catch
            {

            }
        }



        //Contact Records
        public void MakeContactDatatable()
        {
            // Appends 13 columns with PosIndex last, unlike the mail and task layouts, which put
            // it third. Widths are set only for the first six columns, so the rest keep the
            // default width.
            try
            {

                ColumnHeader _pos = listView1.Columns.Add("Pos", "Pos");
                ColumnHeader _entryId = listView1.Columns.Add("EntryId", "EntryId");
                ColumnHeader _name = listView1.Columns.Add("Name", "Name");
                ColumnHeader _email1 = listView1.Columns.Add("Email1", "Email1");
                ColumnHeader _email2 = listView1.Columns.Add("Email2", "Email2");
                ColumnHeader _email3 = listView1.Columns.Add("Email3", "Email3");
                ColumnHeader _company = listView1.Columns.Add("Company", "Company");
                ColumnHeader _department = listView1.Columns.Add("Department", "Department");
                ColumnHeader _jobTitle = listView1.Columns.Add("JobTitle", "JobTitle");
                ColumnHeader _phoneWork = listView1.Columns.Add("Phone Work", "Phone Work");
                ColumnHeader _phoneHome = listView1.Columns.Add("Phone Home", "Phone Home");
                ColumnHeader _phoneOther = listView1.Columns.Add("Phone Other", "Phone Other");
                listView1.Columns.Add("PosIndex", "PosIndex");
                // Width indices assume listView1 had no columns before this call. Otherwise the
                // widths land on older columns.
                listView1.Columns[0].Width = 40;
                listView1.Columns[1].Width = 50;
                listView1.Columns[2].Width = 260;
                listView1.Columns[3].Width = 200;
                listView1.Columns[4].Width = 260;
                listView1.Columns[5].Width = 260;


            }
            catch { }

        }

        //Calendar records
        public void ShowCalendar()
        {
            // Appends four columns (Pos, EntryId, Start Date, Subject). This is the only layout
            // here without a PosIndex column.
            try
            {
                ColumnHeader _pos = listView1.Columns.Add("Pos", "Pos");
                ColumnHeader _entryId = listView1.Columns.Add("EntryId", "EntryId");
                ColumnHeader _startDate = listView1.Columns.Add("Start Date", "Start Date");
                ColumnHeader _subject = listView1.Columns.Add("Subject", "Subject");

                listView1.Columns[0].Width = 40;
                listView1.Columns[1].Width = 50;
                listView1.Columns[2].Width = 250;
                listView1.Columns[3].Width = 1200;
            }
            catch { }

        }

        //Email records
        public void ShowInboxData()
        {
            try
            {
                // Appends six columns in the order Pos, EntryId, PosIndex, From, ReceivedDate,
                // Subject. The widths below follow that order, so PosIndex gets 200.
                ColumnHeader pos = listView1.Columns.Add("Pos", "Pos");
                ColumnHeader entryId = listView1.Columns.Add("EntryId", "EntryId");
                listView1.Columns.Add("PosIndex", "PosIndex");
                ColumnHeader _from = listView1.Columns.Add("From", "From");
                ColumnHeader _receivDate = listView1.Columns.Add("ReceivedDate", "ReceivedDate");
                ColumnHeader _subject = listView1.Columns.Add("Subject", "Subject");
                listView1.Columns[0].Width = 40;
                listView1.Columns[1].Width = 50;
                listView1.Columns[2].Width =200;
                listView1.Columns[3].Width = 120;
                listView1.Columns[4].Width = 120;
                listView1.Columns[5].Width = 400;
            }
            catch { }
        }



        //Records
        public void ShowTasks()
        {
            try
            {
                // Appends four columns, with PosIndex third and a wide Subject column last.
                ColumnHeader pos = listView1.Columns.Add("Pos", "Pos");
                ColumnHeader entryId = listView1.Columns.Add("EntryId", "EntryId");
                listView1.Columns.Add("PosIndex", "PosIndex");
                ColumnHeader _Subject = listView1.Columns.Add("Subject", "Subject");
                listView1.Columns[0].Width = 40;
                listView1.Columns[1].Width = 50;
                listView1.Columns[2].Width = 200;
                listView1.Columns[3].Width = 1400;

            }
            catch { }
        }

        /// <summary>
        /// Opens a fixed web address through the shell's default handler.
        /// </summary>
        private void viewSourceLinkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://source.example/viewer");

        }

        /// <summary>
        /// Opens the same address as the menu item.
        /// </summary>
        private void pictureBox3_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://source.example/viewer");
        }

        /// <summary>
        /// Lets the user pick a root folder and starts loading its tree in the background. The
        /// export button is hidden while the dialog is open and gets its earlier visibility back on
        /// cancel.
        /// </summary>
        private void PBExport_Click(object sender, EventArgs e)
        {
            try
            {

                folders.Clear();
                bool blExportVisible = this.PBExport.Visible;
                this.PBExport.Visible = false;
                FolderSelect.FolderSelectDialog folderDlg = new FolderSelect.FolderSelectDialog();

                if (folderDlg.ShowDialog(this.Handle))
                {
                    // Accepting a folder resets the view state: the list and tree are cleared,
                    // isWindowExplorer and isSubDirs are set to false, and Dataloaded is set to
                    // false before LoadTreeview starts.
                    listView1.Clear(); //remove existing data from the listview
                    lblResult.Visible = true;
                    isWindowExplorer = false;
                    isSubDirs = false;
                    this.PBExport.Visible = false;
                    treeView1.Nodes.Clear();
                    defaultDir = folderDlg.FileName;
                    LoadViewer.Visible = true;
                    searchToolStripButton.Enabled = true;
                    Dataloaded = false;
                    LoadTreeview.RunWorkerAsync();

                }
                else
                    this.PBExport.Visible = blExportVisible;
            }
            catch
            {
                this.lblResult.Visible = false;
            }

        }


        /// <summary>
        /// Starts WordtoPDF.exe, resolved against the working directory, and does not wait for it
        /// to finish.
        /// </summary>
        private void btnWordToPDF_Click(object sender, EventArgs e)
        {
            // Convert Word document to PDF document
            System.Diagnostics.Process proc2 = System.Diagnostics.Process.Start("WordtoPDF.exe");
        }

        /// <summary>
        /// Runs TestOCR.exe on pdfFile only if the executable exists in the working directory, then
        /// rebuilds the view.
        /// </summary>
        private void btnPDFOCR_Click(object sender, EventArgs e)
        {
            try
            {
                //convert scanned PDF to searchable text format PDF using OCR
                if (File.Exists("TestOCR.exe"))
                {
                    // Quotes a non-empty path so a path with spaces reaches the tool as one
                    // argument. A null or empty pdfFile is passed unchanged.
                    string pdfArgument = string.IsNullOrEmpty(pdfFile) ? pdfFile : "\"" + pdfFile + "\"";
                    System.Diagnostics.Process proc = System.Diagnostics.Process.Start("TestOCR.exe", pdfArgument);
                    // Blocks the UI thread until the tool exits, so CreateAllNodesForOtherfiles sees its output.
                    proc.WaitForExit();
                    proc.Dispose();
                    CreateAllNodesForOtherfiles();
                }
                
                }
            catch { }
        }
    

        //Get the long path of multiple selected nodes

        private List<string> childNodesPath(TreeNodeCollection nodes)
        {
            // Recursive, depth-first collection of checked nodes' FullPath values. A checked node
            // comes before its descendants, and children of unchecked nodes are still searched.
            // With A unchecked and its child B checked, the result is ["A\B"] under the default
            // separator. A null collection yields an empty list.
            List<string> myPath = new List<string>();
            if (nodes != null)
            {
                foreach (TreeNode node in nodes)
                {
                    if (node.Checked)
                        myPath.Add(node.FullPath);
                    myPath.AddRange(childNodesPath(node.Nodes));
                }
            }
            return myPath;

        }

    }
}
