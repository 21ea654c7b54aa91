using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.VisualBasic.PowerPacks;

namespace TorviNia
{
    /// <summary>
    /// The program's start and the helpers the tabs call from any thread: each Set* runs on the thread that owns the
    /// control.
    /// </summary>
    static class Program
    {
        public static ModuleHandler _modHandler = null;

        public static MainWindow mf = null;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // An exception of an event handler is shown in the exception dialog and the program goes on when the user
            // ignores it (Abort closes it), as Windows Forms does on .NET; Mono's, with no handler, prints it and ends.
            Application.ThreadException += (sender, e) => new ThreadExceptionDialog(e.Exception).ShowDialog();
            _modHandler = new ModuleHandler();
            // Composing the modules creates the main window (the exported IHost) on this thread.
            _modHandler.InitializeModules();
            mf = (MainWindow)_modHandler.Host;
            Application.Run(mf);
            _modHandler.Dispose();
        }

        private static void OnUiThread(Control control, Action action)
        {
            // Every control is set on the main window's thread, the one that pumps messages: a control whose handle
            // another thread made (an event or timer thread) would take its calls to a thread that pumps none.
            Control owner = mf == null || !mf.IsHandleCreated ? control : mf;
            if (owner.InvokeRequired)
                owner.Invoke(action);
            else
                action();
        }

        /// <summary>
        /// Shows a message box on the main window's thread. Windows makes a box shown on another thread modal to that
        /// thread's windows only; Mono's disables every open form from there, the main window too, while the main
        /// window's thread draws it, and two threads then draw at once.
        /// </summary>
        public static DialogResult ShowOnUiThread(Func<DialogResult> show)
        {
            if (mf == null)
                return show();
            DialogResult result = DialogResult.None;
            OnUiThread(mf, () => result = show());
            return result;
        }

        public static void SetEnabled(Control control, bool enabled)
        {
            OnUiThread(control, () => control.Enabled = enabled);
        }

        public static void SetVisible(Control control, bool visible)
        {
            OnUiThread(control, () => control.Visible = visible);
        }

        public static void SetText(Control control, string text)
        {
            OnUiThread(control, () => control.Text = text);
        }

        public static void SetBackcolor(Control control, Color color)
        {
            OnUiThread(control, () => control.BackColor = color);
        }

        public static void SetFillColor(ShapeContainer container, RectangleShape shape, Color color)
        {
            OnUiThread(container, () => shape.FillColor = color);
        }

        public static void SetValue(ProgressBar bar, int value)
        {
            OnUiThread(bar, () => bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value)));
        }

        public static void SetMaximum(ProgressBar bar, int maximum)
        {
            OnUiThread(bar, () => bar.Maximum = maximum);
        }

        public static void SetSelectedIndex(ListBox list, int index)
        {
            OnUiThread(list, () => list.SelectedIndex = index);
        }

        /// <summary>Closes the form that holds the control, without the questions of a normal exit.</summary>
        public static void ForceClose(Control control)
        {
            OnUiThread(control, () => control.FindForm().Close());
        }

        /// <summary>Keeps only the digits of the box (and a leading minus sign where negatives are allowed).</summary>
        public static void ValidateInteger(TextBox box, bool allowNegative)
        {
            Validate(box, (c, i) => char.IsDigit(c) || (allowNegative && c == '-' && i == 0));
        }

        /// <summary>Keeps only the digits of the box, one decimal separator and a leading minus sign where allowed.</summary>
        public static void ValidateDouble(TextBox box, bool allowNegative)
        {
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            bool seen = false;
            Validate(box, (c, i) =>
            {
                if (char.IsDigit(c) || (allowNegative && c == '-' && i == 0))
                    return true;
                if (separator.IndexOf(c) < 0 || seen)
                    return false;
                seen = true;
                return true;
            });
        }

        private static void Validate(TextBox box, Func<char, int, bool> keep)
        {
            string text = box.Text;
            var kept = new System.Text.StringBuilder();
            for (int i = 0; i < text.Length; i++)
                if (keep(text[i], kept.Length))
                    kept.Append(text[i]);
            if (kept.Length != text.Length)
            {
                int caret = Math.Max(0, box.SelectionStart - (text.Length - kept.Length));
                box.Text = kept.ToString();
                box.SelectionStart = Math.Min(caret, box.Text.Length);
            }
        }

        /// <summary>The box's whole number, 0 when it holds none.</summary>
        public static long GetLongFromTextBox(TextBox box)
        {
            long value;
            return long.TryParse(box.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out value) ? value : 0;
        }

        /// <summary>The box's number, 0 when it holds none.</summary>
        public static double GetDoubleFromTextBox(TextBox box)
        {
            double value;
            return double.TryParse(box.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : 0;
        }
    }
}
