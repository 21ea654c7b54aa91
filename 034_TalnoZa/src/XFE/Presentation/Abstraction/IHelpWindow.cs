namespace XFE.Presentation.Abstraction
{
    /// <summary>A quick-help window, closed through IDialogService.CloseDialog.</summary>
    public interface IHelpWindow
    {
    }
}
