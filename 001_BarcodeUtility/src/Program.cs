using System;
using System.Windows.Forms;

namespace BarcodeUtility
{
    static class Program
    {
        /// <summary>The main form, which holds the tabs and the barcode reader.</summary>
        public static MainForm mf;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // An exception of an event handler is shown in the exception dialog and the program goes on when the user
            // ignores it (Abort closes it), as Windows Forms does on .NET; Mono's, with no handler, prints it and ends.
            Application.ThreadException += (sender, e) => new ThreadExceptionDialog(e.Exception).ShowDialog();
            mf = new MainForm();
            Application.Run(mf);
        }

        /// <summary>Sets a control's Enabled state from any thread.</summary>
        public static void SetEnabled(Control control, bool enabled)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new Action<Control, bool>(SetEnabled), control, enabled);
                return;
            }
            control.Enabled = enabled;
        }
    }
}
