/*
 * Builds a fixed-size About dialog entirely in code, with no designer file.
 */
using System;
using System.Windows.Forms;

namespace QuadeRio
{
    /// <summary>
    /// The program's title and version, with an OK button.
    /// </summary>
    public class About : Form
    {
        public About()
        {
            Label lblTitle = new Label { Text = Application.ProductName, Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(260, 20) };
            // The version is read from the assembly that defines About, which is this program's
            // own assembly.
            Label lblVersion = new Label { Text = "Version " + typeof(About).Assembly.GetName().Version, Location = new System.Drawing.Point(12, 40), Size = new System.Drawing.Size(260, 20) };
            // On a form shown modally, a button with a DialogResult closes the form and returns
            // that value.
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(197, 70) };
            Controls.AddRange(new Control[] { lblTitle, lblVersion, btnOK });
            // Pressing Enter clicks OK.
            AcceptButton = btnOK;
            ClientSize = new System.Drawing.Size(284, 105);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About";
        }
    }
}
