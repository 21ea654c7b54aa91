using System.Windows;
using XFE.Presentation.Abstraction;

namespace TalnoZa.Help
{
    /// <summary>The quick-help window of a screen; its DataContext is the help template found for the screen.</summary>
    public class HelpWindow : Window, IHelpWindow
    {
        public HelpWindow()
        {
            WindowStyle = WindowStyle.None;
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
            SetBinding(ContentProperty, new System.Windows.Data.Binding());
        }
    }
}
