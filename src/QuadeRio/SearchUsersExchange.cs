/*
 * Fills a checkbox list with one row per contact, holding its display name and first e-mail
 * address. The OK handler copies the ticked rows into the public lists and sets the other public
 * fields, which the caller reads after the dialog returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Aspose.Email.PersonalInfo;

namespace QuadeRio
{
    /// <summary>
    /// Lists the destination users it is given; OK returns the ticked ones in strUserName and
    /// strAccountsSelected, paired by index, and sets iButtonPressed to 2.
    /// </summary>
    public class SearchUsersExchange : Form
    {
        public string strMessageBoxCaption;
        /// <summary>
        /// Holds iSelectedStore unchanged; this class never reads it.
        /// </summary>
        public int iListViewSelectedIndex;
        /// <summary>
        /// Stays 0 unless OK is clicked.
        /// </summary>
        public int iButtonPressed;
        public List<string> strUserName = new List<string>();
        public List<string> strAccountsSelected = new List<string>();
        private readonly ListView lsvUsers = new ListView { View = View.Details, CheckBoxes = true, Dock = DockStyle.Fill };

        public SearchUsersExchange(Contact[] users, int iSelectedStore)
        {
            iListViewSelectedIndex = iSelectedStore;
            lsvUsers.Columns.Add("Name", 200);
            lsvUsers.Columns.Add("Address", 250);
            foreach (Contact user in users)
            {
                // A contact without any address gets an empty Address column. Otherwise its first
                // entry is cast to MailAddress.
                string strAddress = user.EmailAddresses.Count > 0 ? ((Aspose.Email.MailAddress)user.EmailAddresses[0]).Address : string.Empty;
                lsvUsers.Items.Add(new ListViewItem(new[] { user.DisplayName, strAddress }));
            }
            Button btnOK = new Button { Text = "OK", Dock = DockStyle.Bottom };
            btnOK.Click += delegate
            {
                // CheckedItems follows list order, so the same index in both lists refers to the
                // same row.
                foreach (ListViewItem item in lsvUsers.CheckedItems)
                {
                    strUserName.Add(item.SubItems[0].Text);
                    strAccountsSelected.Add(item.SubItems[1].Text);
                }
                iButtonPressed = 2;
                DialogResult = DialogResult.OK;
            };
            // Docking runs in reverse z-order, so the Fill list is added first. The bottom button
            // then docks before it, and the list takes the remaining space.
            Controls.Add(lsvUsers);
            Controls.Add(btnOK);
            ClientSize = new System.Drawing.Size(480, 360);
            Text = "Select users";
        }
    }
}
