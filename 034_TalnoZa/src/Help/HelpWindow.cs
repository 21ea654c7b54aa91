using System;
using System.Windows;
using XFE.Presentation.Abstraction;

namespace TalnoZa.Help
{
    /// <summary>
    /// The quick-help window of a screen: it shows its DataContext (the screen's view model) through the screen's
    /// template in /AlreTor;component/Help/HelpTemplates.xaml.
    /// </summary>
    public class HelpWindow : Window, IHelpWindow
    {
        public HelpWindow()
        {
            WindowStyle = WindowStyle.None;
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
            Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/AlreTor;component/Help/HelpTemplates.xaml", UriKind.Relative) });
            SetBinding(ContentProperty, new System.Windows.Data.Binding());
        }
    }
}
