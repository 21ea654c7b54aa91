using System.Linq;
using System.Windows;

namespace TalnoZa.View
{
    /// <summary>
    /// A modal child window of the main window that shows a view model (its view comes from the data templates of
    /// the application's resources); Show returns when the window is closed.
    /// </summary>
    public class MiniChildWindow : Window
    {
        public static void Show(object viewModel)
        {
            var window = new MiniChildWindow
            {
                Content = viewModel,
                DataContext = viewModel,
                WindowStyle = WindowStyle.None,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ShowInTaskbar = false
            };
            Window owner = Application.Current == null ? null : Application.Current.MainWindow;
            if (owner != null && owner.IsLoaded && !ReferenceEquals(owner, window))
                window.Owner = owner;
            else
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            window.ShowDialog();
        }
    }
}
