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
    }
}
