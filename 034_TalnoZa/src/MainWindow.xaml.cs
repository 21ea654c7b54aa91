/*
 * Serves as the main window, exported to MEF under the contract name "TalnoZa", which the
 * bootstrapper uses to resolve it. Its XAML is loaded only after MEF has injected ShellViewModel.
 * The data context is set first, so bindings resolve against the view model as the XAML loads. The
 * three navigation buttons act as a mutually exclusive group.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using XFE.Infrastructure.Diagnostics;
using XFE.Presentation.Shell;
using TalnoZa.ViewModel;

namespace TalnoZa
{
    [Export("TalnoZa")]
    public partial class MainWindow : IPartImportsSatisfiedNotification
    {
        #region IPartImportsSatisfiedNotification Members

        /// <summary>
        /// MEF calls this after all imports are set. The window has no constructor calling
        /// InitializeComponent, so the XAML is loaded here once ViewModel is available.
        /// </summary>
        public void OnImportsSatisfied()
        {
            try
            {
                DataContext = ViewModel;
                InitializeComponent();
            }
            catch (Exception e)
            {
                ExceptionHelper.ShowException(e);
            }
        }
        #endregion

        #region Imports

        [Import]
        TalnoZa.ViewModel.ShellViewModel ViewModel { get; set; }

        #endregion

        
        #region Nav Buttons
        /// <summary>
        /// Each navigation handler clears the other two buttons and sets its own button last. That
        /// keeps exactly the clicked one checked, whatever state the click itself left it in.
        /// </summary>
        private void NavGroupButton_Click(object sender, RoutedEventArgs e)
        {
            NavProtocolButton.IsChecked = false;
            NavReviewRunButton.IsChecked = false;
            NavGroupButton.IsChecked = true;

        }

        private void NavProtocolButton_Click(object sender, RoutedEventArgs e)
        {
            NavGroupButton.IsChecked = false;
            NavReviewRunButton.IsChecked = false;
            NavProtocolButton.IsChecked = true;

        }

        private void NavReviewRunButton_Click(object sender, RoutedEventArgs e)
        {
            NavGroupButton.IsChecked = false;
            NavProtocolButton.IsChecked = false;
            NavReviewRunButton.IsChecked = true;
        }
        #endregion
    }
}
