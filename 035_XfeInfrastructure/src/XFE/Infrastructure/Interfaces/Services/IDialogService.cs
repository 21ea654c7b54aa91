using System.Windows;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>
    /// The host program's message boxes, shown to the user by services that have no window of their own.
    /// </summary>
    public interface IDialogService
    {
        void Show(string title, string message, MessageBoxButton buttons, MessageBoxImage image);

        void ShowMessage(string message, string caption);

        /// <summary>Shows the message on the desktop, in front of every window; returns the button the user chose.</summary>
        MessageBoxResult ShowOnDesktop(string title, string message, MessageBoxButton buttons, MessageBoxImage image);

        /// <summary>Asks a yes/no question; true when the user agrees.</summary>
        bool Question(string title, string text, string yesText, string noText);

        /// <summary>A question with three answers: true, false, or null for the third (cancel).</summary>
        bool? Question(string title, string text, string yesText, string noText, string cancelText);

        void Show(string title, string message);

        /// <summary>A message box with the buttons; the button pressed.</summary>
        MessageBoxResult Show(string title, string message, MessageBoxButton buttons);

        /// <summary>A question shown as a warning; true when the user agrees.</summary>
        bool WarningQuestion(string title, string text, string yesText, string noText);

        void ShowWarning(string title, string message, string okText);

        void ShowSuccess(string title, string message, string okText);

        /// <summary>
        /// Asks which files to write and where: [0] confirmed, [1] .xlsx, [2] GraphPad Prism, [3] USB drive, [4] network
        /// drive; the flags say whether a save is required and whether the USB and network drives can be chosen.
        /// </summary>
        bool[] GetFileFormat(string title, string message, string okText, string cancelText, bool saveRequired, bool usbAvailable, bool networkAvailable);

        /// <summary>Closes the open dialog of type T: the given window, or each such window when null.</summary>
        void CloseDialog<T>(object window);
    }
}
