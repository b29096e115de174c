/*
 * Handles the main form's events: confirming exit, choosing a destination, launching an external
 * archiver, cancelling a conversion, and reshaping the form when the target format changes.
 * cmbboxTargetFormat_Selected stores the chosen format index in iSelectedImapStore, and
 * cmdSelectDestination_Click later reads it to pick between a folder browser and a save-file
 * dialog. Both handlers set cd881fa8da77802341cb52a7356c4d646 to StringTable entry 210922 on the
 * file-based paths (index 0, plus 14 in the format handler) and to 221568 elsewhere. Default names
 * are built from a "yyyyMMddHHmmss" stamp, so two choices made a second or more apart get
 * different names.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using MboxViewer;
using MBoxArchiver;

namespace QuadeRio
{ 
    public partial class frmMainControl : System.Windows.Forms.Form
    {
		/// <summary>
		/// The form closes only when the user answers Yes. Setting e.Cancel to true on any other
		/// result keeps the form open. The caption comes from the shared field
		/// strMessageBoxCaption, which the other prompts in this class also use.
		/// </summary>
		private void frmMainControl_FormClosing(object sender, FormClosingEventArgs e)
		{
			string strMessageCaption = MboxViewer.Resources.UI.wxPromptReadyToExit;
			MessageBoxButtons btnMessageBox = MessageBoxButtons.YesNo;
			
			// Displays the MessageBox.
			DialogResult MsgResult = MessageBox.Show(strMessageCaption, strMessageBoxCaption, btnMessageBox,  MessageBoxIcon.Question);
			if (MsgResult == DialogResult.Yes)        
			{
				e.Cancel = false;
			}
			else
			{
				e.Cancel = true;
			}
		}
		
		private void frmMainControl_FormClosed(object sender, CancelEventArgs e)
		{			
		}
		
		private void cmdSelectDestination_Click(object sender, EventArgs e)
		{
			string strDateTime = null;
			string strTargetFolder = null;
			string strTargetFileName = null;	
			
			// Index 0 opens a save-file dialog, and every other index opens a folder browser. The
			// else-if test is the exact complement of the first test, so exactly one branch runs.
			if (iSelectedImapStore != 0)
			{
				// The path is cleared before the dialog opens, so cancelling the browser leaves
				// the box empty rather than showing the previous default.
				txt_Selectpath.Text = string.Empty;
				folderBrowserDialog.SelectedPath = string.Empty;
				if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
			
				strDateTime = DateTime.Now.ToString("yyyyMMddHHmmss");
				strTargetFolder = folderBrowserDialog.SelectedPath;
				// A timestamped subfolder is appended to the chosen folder, so picking C:\Out
				// gives C:\Out\ followed by 14 digits.
				strTargetFolder += "\\" + strDateTime; 
				// The folder is created as soon as it is chosen, before any run starts.
				DirectoryInfo newFolder = Directory.CreateDirectory(strTargetFolder);
				
				txt_Selectpath.Text = strTargetFolder;
				cd881fa8da77802341cb52a7356c4d646 = StringTable.Get(221568);
			}
			else if (iSelectedImapStore == 0)
			{
				// Here a cancelled dialog also leaves the path box empty, but it leaves
				// cd881fa8da77802341cb52a7356c4d646 unchanged.
				txt_Selectpath.Text = string.Empty;
				strDateTime = DateTime.Now.ToString("yyyyMMddHHmmss");
				strTargetFileName = "archive" + strDateTime;
				
				// The suggested name is "archive" plus the stamp. The extension comes from the
				// dialog's Filter, which cmbboxTargetFormat_Selected sets for index 0.
				saveFileDialog_Destination.FileName = strTargetFileName; 
				if (saveFileDialog_Destination.ShowDialog() == DialogResult.OK)
				{
					txt_Selectpath.Text = saveFileDialog_Destination.FileName;
					cd881fa8da77802341cb52a7356c4d646 = StringTable.Get(210922);
				}
			}
		}
		
		private void cmdAbout_Click(object sender, EventArgs e)
		{
			// The About box is shown modally, so the main form is blocked until it closes.
			DialogResult  dlgResult = new About().ShowDialog();
		}
		
		private void cmdRun_Click(object sender,  EventArgs e)
		{
			// The run happens only if the executable path from resources exists on disk. Otherwise
			// the click does nothing and shows no message.
			if (File.Exists(MBoxArchiver.Resources.UI.SyveTraMBOXArchiver))
			{
				Process process = Process.Start(MBoxArchiver.Resources.UI.SyveTraMBOXArchiver, cca4bc298e7af3936d79c316c561088c7);
				// WaitForExit runs on the UI thread, so this form stops responding until the
				// external process ends.
				process.WaitForExit();
				process.Dispose();
				// After the process exits, the form is reinitialised by calling its own Load
				// handler directly.
				frmMainControl_Load(this, EventArgs.Empty);
			}
		}
		
		private void cmdCancel_Click(object sender,  EventArgs e)
		{
			// The conversion loops check the flag at the next message; UpdateForm clears it.
			bCancelConvert = true;
		}
		
		private void cbSaveAs_Select(object sender, EventArgs e)
		{
			// This is -1 when the combo box has no selection.
			c2baef437467e633bdc8b725f14ce106a = defaultComboListBox.SelectedIndex;
		}
		
		private void cmbboxTargetFormat_Selected(object sender,  EventArgs e)
		{
			// This block resets state on every change: it restores the Run caption, hides four
			// controls, clears the path and enables browsing. The index-specific branches below
			// then turn on only what they need.
			cd562295bb75ed018959544fbf16b6ae7.Text = MboxViewer.Resources.UI.btnRun;
			c8b6d104fad4dda4578049a10deff8093.Visible = false;
			c39efb5a2ddb1ee3b694917669326e5ca.Visible = false;
			cfc36503e25b150c8390afa9cd7dc7b48.Visible = false;
			c7090db3324da6b8f9c037297873f715d.Visible = false;
			txt_Selectpath.Text = "";
			btnDestBrowse.Enabled = true;
			c5c532afcc2b0cf0d4d6469ed26169e7f.Visible = false;
			// The extra tab page is removed on every change and only the formats that need it add it
			// back.
			TabCtrl.TabPages.Remove(SearchPage);
			// Every branch below keys off this index, and cmdSelectDestination_Click reads the
			// same field later.
			iSelectedImapStore = destinationType.SelectedIndex;
			
			// Index 0 builds a Desktop path ending in ".iso". The file name depends on
			// blAddFolders, the number of srcMboxFiles, and whether
			// c68aa550447893d91f4878d331e4ee382 is checked.
			if (iSelectedImapStore == 0)
			{
				lblSelectPath.Visible = true;
				txt_Selectpath.Visible = true;
				btnDestBrowse.Visible = true;
				c79277dbd57f3f52e2865930b74c3aa4b.Visible = false;
				c08b10f6f963fac7ace5671f93ac26e50.Visible = false;
				ca74f06d1f7a6540832dd34632167ffd3.Visible = false;
				c4e289eb08795e59d76af40574867b7d7.Visible = false;
				c8b6d104fad4dda4578049a10deff8093.Visible = false;
				c9d32c236c78782684615dc63c65575f2.Visible = false;
				c39efb5a2ddb1ee3b694917669326e5ca.Visible = false;
				c3672916314dc5a2d2422a5464b1cbc5a.Visible = false;
				c7f447d83e4189ccfec93b07a4450079b.Visible = true;
				ca2c5df4f9676f630492d7622202fa320.Visible = true;
				defaultComboListBox.Visible = false;
				lblDefault.Visible = false;
				
				txt_Selectpath.Text = Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
				saveFileDialog_Destination.InitialDirectory = txt_Selectpath.Text;
				cd881fa8da77802341cb52a7356c4d646 = StringTable.Get(210922);
				saveFileDialog_Destination.Filter = "ISO File (*.ISO)|*.iso";
				
				string strDateTime = DateTime.Now.ToString("yyyyMMddHHmmss");
				string strTargetFileName = null;
				
				if (blAddFolders)
				{
					string strFolderName = string.Empty;
					// srcMboxFiles must hold at least one entry here. The last path segment is
					// used as the name, so "C:\Mail\Work" gives "Work". If the entry has no
					// backslash, the name and path stay at the Desktop folder.
					int intSeparatorPosition = srcMboxFiles[0].ToString().LastIndexOf('\\');
					if (intSeparatorPosition != -1)
					{
						strFolderName = srcMboxFiles[0].ToString().Substring(intSeparatorPosition + 1);
						// The result is stamp + StringTable entry 7872 + folder name, and the path
						// box gets Desktop\thatname.iso.
						strTargetFileName = strDateTime + StringTable.Get(7872) + strFolderName;
						saveFileDialog_Destination.FileName = strTargetFileName;
						txt_Selectpath.Text = txt_Selectpath.Text + "\\" + strTargetFileName + ".iso";
					}
					// In folder mode this checkbox is cleared and disabled, so it cannot affect
					// naming.
					c68aa550447893d91f4878d331e4ee382.Enabled = false;
					c68aa550447893d91f4878d331e4ee382.Checked = false;
				}
				else if (srcMboxFiles.Count == 1)
				{
					// This case is reached only when blAddFolders is false and exactly one source
					// file is listed.
					string strSourceFileName = string.Empty;
					int intSeparatorPosition = srcMboxFiles[0].ToString().LastIndexOf('\\');
					if (intSeparatorPosition != -1)
					{
						strSourceFileName = srcMboxFiles[0].ToString().Substring(intSeparatorPosition + 1);
						// Drops the extension, so "inbox.mbox" and "inbox.mbx" both become "inbox".
						strSourceFileName = Path.GetFileNameWithoutExtension(strSourceFileName);
						strTargetFileName = strDateTime + StringTable.Get(7872) + strSourceFileName;
						saveFileDialog_Destination.FileName = strTargetFileName;
						txt_Selectpath.Text = txt_Selectpath.Text + "\\" + strTargetFileName + ".iso";
					}
				}
				else if (!c68aa550447893d91f4878d331e4ee382.Checked)
				{
					// With several files and the checkbox unchecked, the name is "archive" plus
					// the stamp. The checked case below uses the bare stamp.
					strTargetFileName = "archive" + strDateTime;
					saveFileDialog_Destination.FileName = strTargetFileName;
					txt_Selectpath.Text = saveFileDialog_Destination.InitialDirectory + "\\" + strTargetFileName + ".iso";
				}
				else
				{
					strTargetFileName = strDateTime;
					saveFileDialog_Destination.FileName = strTargetFileName;
					txt_Selectpath.Text = saveFileDialog_Destination.InitialDirectory + "\\" + strTargetFileName + ".iso";
				}
				
				c68aa550447893d91f4878d331e4ee382.Visible = true;
				return;
			}
			
			c7f447d83e4189ccfec93b07a4450079b.Visible = false;
			ca2c5df4f9676f630492d7622202fa320.Visible = false;
			c68aa550447893d91f4878d331e4ee382.Visible = false;
			
			// Indices 16 to 23 share one layout that hides the path controls and shows four other
			// controls. Only 16 and 17 also add SearchPage back and set up its extra controls.
			if (iSelectedImapStore >= 16 && iSelectedImapStore <= 23)
			{
				if (iSelectedImapStore == 16)
				{
					TabCtrl.TabPages.Add(SearchPage);
					SearchPage.Text = StringTable.Get(221745);
					cdf9c03725eec4acd7397877b68247588.Text = StringTable.Get(221776);
					c79277dbd57f3f52e2865930b74c3aa4b.Text = StringTable.Get(221825);
					c5c532afcc2b0cf0d4d6469ed26169e7f.Visible = true;
					c7f447d83e4189ccfec93b07a4450079b.Visible = true;
					ca2c5df4f9676f630492d7622202fa320.Visible = true;
					c7f447d83e4189ccfec93b07a4450079b.Enabled = true;
					// At the moment of the change, the enabled state of
					// ca2c5df4f9676f630492d7622202fa320 follows whether
					// c7f447d83e4189ccfec93b07a4450079b is checked.
					if (c7f447d83e4189ccfec93b07a4450079b.Checked)
					{
						ca2c5df4f9676f630492d7622202fa320.Enabled = true;
					}
					else
					{
						ca2c5df4f9676f630492d7622202fa320.Enabled = false;
					}
					c7090db3324da6b8f9c037297873f715d.Visible = true;
					cfc36503e25b150c8390afa9cd7dc7b48.Visible = true;
					cfc36503e25b150c8390afa9cd7dc7b48.Text = StringTable.Get(221870);
					// The Run button caption changes only when this box is already checked.
					// Otherwise it keeps the btnRun text set in the reset.
					if (c7090db3324da6b8f9c037297873f715d.Checked)
					{
						cd562295bb75ed018959544fbf16b6ae7.Text = StringTable.Get(221551);
					}
				}
				else if (iSelectedImapStore == 17)
				{
					TabCtrl.TabPages.Add(SearchPage);
					SearchPage.Text = StringTable.Get(221745);
					cdf9c03725eec4acd7397877b68247588.Text = StringTable.Get(221776);
					c79277dbd57f3f52e2865930b74c3aa4b.Text = StringTable.Get(222004);
					c5c532afcc2b0cf0d4d6469ed26169e7f.Visible = true;
					c7f447d83e4189ccfec93b07a4450079b.Visible = true;
					ca2c5df4f9676f630492d7622202fa320.Visible = true;
					c7f447d83e4189ccfec93b07a4450079b.Enabled = true;
					if (c7f447d83e4189ccfec93b07a4450079b.Checked)
					{
						ca2c5df4f9676f630492d7622202fa320.Enabled = true;
					}
					else
					{
						ca2c5df4f9676f630492d7622202fa320.Enabled = false;
					}
					c7090db3324da6b8f9c037297873f715d.Visible = true;
					cfc36503e25b150c8390afa9cd7dc7b48.Visible = true;
					cfc36503e25b150c8390afa9cd7dc7b48.Text = StringTable.Get(216704);
					if (c7090db3324da6b8f9c037297873f715d.Checked)
					{
						cd562295bb75ed018959544fbf16b6ae7.Text = StringTable.Get(221551);
					}
				}
				else if (iSelectedImapStore == 18)
				{
					c79277dbd57f3f52e2865930b74c3aa4b.Text = StringTable.Get(222041);
				}
				else if (iSelectedImapStore == 19)
				{
					c79277dbd57f3f52e2865930b74c3aa4b.Text = StringTable.Get(222088);
				}
				else if (iSelectedImapStore == 20)
				{
					c79277dbd57f3f52e2865930b74c3aa4b.Text = StringTable.Get(222139);
				}
				else if (iSelectedImapStore == 21)
				{
					c79277dbd57f3f52e2865930b74c3aa4b.Text = StringTable.Get(222178);
				}
				else if (iSelectedImapStore == 22)
				{
					c79277dbd57f3f52e2865930b74c3aa4b.Text = StringTable.Get(222223);
				}
				else if (iSelectedImapStore == 23)
				{
					c79277dbd57f3f52e2865930b74c3aa4b.Text = StringTable.Get(222268);
				}
				
				// These steps apply to all of 16 to 23. The path box is hidden but still holds a
				// value.
				cd881fa8da77802341cb52a7356c4d646 = StringTable.Get(221568);
				defaultComboListBox.Visible = false;
				lblDefault.Visible = false;
				lblSelectPath.Visible = false;
				txt_Selectpath.Visible = false;
				btnDestBrowse.Visible = false;
				c79277dbd57f3f52e2865930b74c3aa4b.Visible = true;
				c08b10f6f963fac7ace5671f93ac26e50.Visible = true;
				ca74f06d1f7a6540832dd34632167ffd3.Visible = true;
				c4e289eb08795e59d76af40574867b7d7.Visible = true;
				
				string strDateTime = DateTime.Now.ToString("yyyyMMddHHmmss");
				// For these indices the hidden path holds only the 14-digit stamp, with no folder
				// in front of it.
				txt_Selectpath.Text = strDateTime;
				
				// A second switch sets extra controls. 16 enables
				// c7090db3324da6b8f9c037297873f715d, 17 and 23 show different control sets, and 18
				// to 22 hide them all.
				if (iSelectedImapStore == 16)
				{
					c7090db3324da6b8f9c037297873f715d.Enabled = true;
				}
				else if (iSelectedImapStore == 17)
				{
					c8b6d104fad4dda4578049a10deff8093.Visible = true;
					c8b6d104fad4dda4578049a10deff8093.Text = StringTable.Get(222311);
					c39efb5a2ddb1ee3b694917669326e5ca.Visible = true;
					c9d32c236c78782684615dc63c65575f2.Visible = false;
					c3672916314dc5a2d2422a5464b1cbc5a.Visible = false;
					c7090db3324da6b8f9c037297873f715d.Enabled = true;
				}
				else if (iSelectedImapStore == 23)
				{
					c8b6d104fad4dda4578049a10deff8093.Visible = true;
					c8b6d104fad4dda4578049a10deff8093.Text = StringTable.Get(222338);
					c9d32c236c78782684615dc63c65575f2.Visible = true;
					c39efb5a2ddb1ee3b694917669326e5ca.Visible = true;
					c3672916314dc5a2d2422a5464b1cbc5a.Visible = true;
				}
				else
				{
					c8b6d104fad4dda4578049a10deff8093.Visible = false;
					c9d32c236c78782684615dc63c65575f2.Visible = false;
					c39efb5a2ddb1ee3b694917669326e5ca.Visible = false;
					c3672916314dc5a2d2422a5464b1cbc5a.Visible = false;
				}
				return;
			}
			
			// Index 14 mirrors index 0 with a Desktop default, but it takes the filter and
			// extension from StringTable and always names the file "archive" plus the stamp.
			if (iSelectedImapStore == 14)
			{
				lblSelectPath.Visible = true;
				txt_Selectpath.Visible = true;
				btnDestBrowse.Visible = true;
				c79277dbd57f3f52e2865930b74c3aa4b.Visible = false;
				c08b10f6f963fac7ace5671f93ac26e50.Visible = false;
				ca74f06d1f7a6540832dd34632167ffd3.Visible = false;
				c4e289eb08795e59d76af40574867b7d7.Visible = false;
				c8b6d104fad4dda4578049a10deff8093.Visible = false;
				c9d32c236c78782684615dc63c65575f2.Visible = false;
				c39efb5a2ddb1ee3b694917669326e5ca.Visible = false;
				c3672916314dc5a2d2422a5464b1cbc5a.Visible = false;
				defaultComboListBox.Visible = false;
				lblDefault.Visible = false;
				
				txt_Selectpath.Text = Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
				saveFileDialog_Destination.InitialDirectory = txt_Selectpath.Text;
				cd881fa8da77802341cb52a7356c4d646 = StringTable.Get(210922);
				
				string strDateTime = DateTime.Now.ToString("yyyyMMddHHmmss");
				string strTargetFileName = "archive" + strDateTime;
				saveFileDialog_Destination.FileName = strTargetFileName;
				saveFileDialog_Destination.Filter = StringTable.Get(222369);
				txt_Selectpath.Text = txt_Selectpath.Text + "\\" + strTargetFileName + StringTable.Get(222400);
				return;
			}
			
			// All remaining indices start from this layout: the combo and path controls are shown
			// and the 16–23 controls are hidden. Indices 15 and 4 then adjust it.
			defaultComboListBox.Visible = true;
			lblDefault.Visible = true;
			lblSelectPath.Visible = true;
			txt_Selectpath.Visible = true;
			btnDestBrowse.Visible = true;
			c79277dbd57f3f52e2865930b74c3aa4b.Visible = false;
			c08b10f6f963fac7ace5671f93ac26e50.Visible = false;
			ca74f06d1f7a6540832dd34632167ffd3.Visible = false;
			c4e289eb08795e59d76af40574867b7d7.Visible = false;
			c8b6d104fad4dda4578049a10deff8093.Visible = false;
			c9d32c236c78782684615dc63c65575f2.Visible = false;
			c39efb5a2ddb1ee3b694917669326e5ca.Visible = false;
			c3672916314dc5a2d2422a5464b1cbc5a.Visible = false;
			
			// Index 15 looks for a profile folder under ApplicationData.
			// cf510adb4375fbd055697937f583dba0c becomes true only if one is found.
			if (iSelectedImapStore == 15)
			{
				cf510adb4375fbd055697937f583dba0c = false;
				defaultComboListBox.Visible = false;
				lblDefault.Visible = false;
				
				string strProfilesFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
				strProfilesFolder += StringTable.Get(222409);
				// If the base folder is missing, a warning is shown and the handler returns. The
				// path box stays empty from the reset and the flag stays false.
				if (!Directory.Exists(strProfilesFolder))
				{
					string strMessageText = StringTable.Get(222452);
					MessageBoxButtons btnMessageBox = MessageBoxButtons.OK;
					MessageBox.Show(strMessageText, strMessageBoxCaption, btnMessageBox, MessageBoxIcon.Exclamation);
					return;
				}
				
				string strProfileName = string.Empty;
				// The second line of a settings file is taken as the profile name, with a
				// StringTable token removed. Any read failure leaves the name empty, which leads
				// to the directory scan below.
				try
				{
					string strSettingsFile = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
					strSettingsFile += StringTable.Get(222592);
					using (StreamReader reader = new StreamReader(strSettingsFile))
					{
						string strFirstLine = reader.ReadLine();
						strProfileName = reader.ReadLine() ?? string.Empty;
						strProfileName = strProfileName.Replace(StringTable.Get(222643), "");
					}
				}
				catch
				{
				}
				
				cd881fa8da77802341cb52a7356c4d646 = StringTable.Get(221568);
				DirectoryInfo profilesDirectory = new DirectoryInfo(strProfilesFolder);
				string strProfileFolder = string.Empty;
				
				// The named folder is used only if it exists and the name is non-empty. The length
				// test rejects an empty name even though the base path plus "\" would exist.
				if (Directory.Exists(strProfilesFolder + "\\" + strProfileName) && strProfileName.Length > 0)
				{
					strProfileFolder = strProfilesFolder + "\\" + strProfileName;
				}
				else
				{
					// Otherwise the first subfolder whose name ends with StringTable entry 222678
					// is taken, in whatever order the file system enumerates them.
					foreach (DirectoryInfo profileDirectory in profilesDirectory.EnumerateDirectories())
					{
						if (profileDirectory.Name.EndsWith(StringTable.Get(222678)))
						{
							strProfileFolder = profileDirectory.FullName;
							break;
						}
					}
				}
				
				// On success, a suffix is appended to the folder and the result is stored in
				// c115d12b4987509b55b69412e66b678d3 and shown. On failure, a warning is shown and
				// the path stays empty.
				if (strProfileFolder.Length > 0)
				{
					cf510adb4375fbd055697937f583dba0c = true;
					strProfileFolder += StringTable.Get(222695);
					c115d12b4987509b55b69412e66b678d3 = strProfileFolder;
					txt_Selectpath.Text = c115d12b4987509b55b69412e66b678d3;
					return;
				}
				
				string strNotFoundText = StringTable.Get(222734);
				MessageBoxButtons btnNotFound = MessageBoxButtons.OK;
				DialogResult MsgResult = MessageBox.Show(strNotFoundText, strMessageBoxCaption, btnNotFound, MessageBoxIcon.Exclamation);
				return;
			}
			
			// Index 4 hides the combo box and its label, and every other index in this group shows
			// them.
			if (iSelectedImapStore == 4)
			{
				defaultComboListBox.Visible = false;
				lblDefault.Visible = false;
			}
			else
			{
				defaultComboListBox.Visible = true;
				lblDefault.Visible = true;
			}
			
			// The default for these formats is a Desktop subfolder named by the stamp, with no
			// extension, for example Desktop\ followed by 14 digits.
			string strCurrentDateTime = DateTime.Now.ToString("yyyyMMddHHmmss");
			string strCurrentUserDesktop = Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
			strCurrentUserDesktop += "\\" + strCurrentDateTime;
			txt_Selectpath.Text = strCurrentUserDesktop;
			cd881fa8da77802341cb52a7356c4d646 = StringTable.Get(221568);
		}
		
		private void dgListFolders_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
		}
    }
}
