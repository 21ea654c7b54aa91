namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Asks the user questions on the program's screen.</summary>
    public interface IDialogService
    {
        /// <summary>Asks a yes/no question; true when the user agrees.</summary>
        bool Question(string title, string text, string yesText, string noText);
    }
}
