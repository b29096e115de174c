/*
 * Starts the message loop with Wizard as the main form.
 */
using System;
using System.Windows.Forms;

namespace QuadeRio
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Wizard());
        }
    }
}
