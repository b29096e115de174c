using System;
using System.Windows.Forms;

namespace QuadeRio
{
    /// <summary>
    /// A message box above every other window. Called from a worker thread, it is shown on the
    /// thread of the last open form.
    /// </summary>
    internal static class TopMostMessageBox
    {
        public static DialogResult Show(string text, string caption)
        {
            Form owner = Application.OpenForms.Count > 0 ? Application.OpenForms[Application.OpenForms.Count - 1] : null;
            if (owner != null && owner.InvokeRequired)
                return (DialogResult)owner.Invoke(new Func<DialogResult>(() => Show(text, caption)));
            if (owner != null)
                owner.TopMost = true;
            try
            {
                return MessageBox.Show(owner, text, caption);
            }
            finally
            {
                if (owner != null)
                    owner.TopMost = false;
            }
        }
    }
}
