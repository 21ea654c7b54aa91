using System.ComponentModel.Composition;
using System.Windows.Forms;
using XFE.Infrastructure.Interfaces.Services;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;
using MessageBoxResult = System.Windows.MessageBoxResult;

namespace TorviNia
{
    /// <summary>
    /// The program's message boxes for the plug-ins that have no window of their own (the diagnostic tests import it):
    /// Windows Forms message boxes, on top of the main window.
    /// </summary>
    [Export(typeof(IDialogService))]
    public class DialogService : IDialogService
    {
        public void Show(string title, string message, MessageBoxButton buttons, MessageBoxImage image)
        {
            Program.ShowOnUiThread(() => MessageBox.Show(message, title, (MessageBoxButtons)(int)buttons, Icon(image)));
        }

        public void ShowMessage(string message, string caption)
        {
            Program.ShowOnUiThread(() => MessageBox.Show(message, caption));
        }

        public MessageBoxResult ShowOnDesktop(string title, string message, MessageBoxButton buttons, MessageBoxImage image)
        {
            return Result(Program.ShowOnUiThread(() => MessageBox.Show(message, title, (MessageBoxButtons)(int)buttons, Icon(image), MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly)));
        }

        public bool Question(string title, string text, string yesText, string noText)
        {
            return Program.ShowOnUiThread(() => MessageBox.Show(text + "\n\n" + yesText + ": Yes     " + noText + ": No", title, MessageBoxButtons.YesNo, MessageBoxIcon.Question)) == DialogResult.Yes;
        }

        public bool? Question(string title, string text, string yesText, string noText, string cancelText)
        {
            var result = Program.ShowOnUiThread(() => MessageBox.Show(text + "\n\n" + yesText + ": Yes     " + noText + ": No     " + cancelText + ": Cancel", title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question));
            return result == DialogResult.Cancel ? (bool?)null : result == DialogResult.Yes;
        }

        public void Show(string title, string message)
        {
            Program.ShowOnUiThread(() => MessageBox.Show(message, title));
        }

        public MessageBoxResult Show(string title, string message, MessageBoxButton buttons)
        {
            return Result(Program.ShowOnUiThread(() => MessageBox.Show(message, title, (MessageBoxButtons)(int)buttons)));
        }

        public bool WarningQuestion(string title, string text, string yesText, string noText)
        {
            return Program.ShowOnUiThread(() => MessageBox.Show(text + "\n\n" + yesText + ": Yes     " + noText + ": No", title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning)) == DialogResult.Yes;
        }

        public void ShowWarning(string title, string message, string okText)
        {
            Program.ShowOnUiThread(() => MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Warning));
        }

        public void ShowSuccess(string title, string message, string okText)
        {
            Program.ShowOnUiThread(() => MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Information));
        }

        /// <summary>The engineering program saves its result files from its own tabs: it has no file-format dialog.</summary>
        public bool[] GetFileFormat(string title, string message, string okText, string cancelText, bool saveRequired, bool usbAvailable, bool networkAvailable)
        {
            throw new System.NotSupportedException("The engineering program has no file-format dialog.");
        }

        /// <summary>The program opens no dialog windows for the plug-ins besides message boxes.</summary>
        public void CloseDialog<T>(object window)
        {
        }

        private static MessageBoxIcon Icon(MessageBoxImage image)
        {
            // The two enums share their values (None 0, Hand/Error 16, Question 32, Exclamation/Warning 48, Asterisk/Information 64).
            return (MessageBoxIcon)(int)image;
        }

        private static MessageBoxResult Result(DialogResult result)
        {
            // WPF numbers only None, OK, Cancel, Yes and No, with the same values as Windows Forms.
            return (MessageBoxResult)(int)result;
        }
    }
}
