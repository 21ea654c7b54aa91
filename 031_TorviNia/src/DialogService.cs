using System.ComponentModel.Composition;
using System.Windows.Forms;
using XFE.Infrastructure.Interfaces.Services;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;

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
            MessageBox.Show(message, title, (MessageBoxButtons)(int)buttons, Icon(image));
        }

        public void ShowMessage(string message, string caption)
        {
            MessageBox.Show(message, caption);
        }

        public void ShowOnDesktop(string title, string message, MessageBoxButton buttons, MessageBoxImage image)
        {
            MessageBox.Show(message, title, (MessageBoxButtons)(int)buttons, Icon(image), MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
        }

        public bool Question(string title, string text, string yesText, string noText)
        {
            return MessageBox.Show(text + "\n\n" + yesText + ": Yes     " + noText + ": No", title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        private static MessageBoxIcon Icon(MessageBoxImage image)
        {
            // The two enums share their values (None 0, Hand/Error 16, Question 32, Exclamation/Warning 48, Asterisk/Information 64).
            return (MessageBoxIcon)(int)image;
        }
    }
}
