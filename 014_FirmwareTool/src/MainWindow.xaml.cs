using System.ComponentModel.Composition;
using System.Windows;
using Microsoft.Win32;

namespace FirmwareTool
{
    /// <summary>
    /// The shell (ApplicationBootstrapper.CreateShell takes it from the container): connection state, serial number,
    /// firmware version, the firmware file with browse, the upload's progress, Update and Exit, bound to the
    /// ShellViewModel that the window sets as its data context.
    /// </summary>
    [Export]
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private ShellViewModel ViewModel
        {
            get { return (ShellViewModel)DataContext; }
        }

        private void OnBrowse(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog { Filter = "Firmware files (*.s19;*.hex)|*.s19;*.hex|All files (*.*)|*.*" };
            if (dialog.ShowDialog(this) == true)
                ViewModel.FirmwareFile = dialog.FileName;
        }

        private void OnUpdate(object sender, RoutedEventArgs e)
        {
            ViewModel.UpdateFirmware();
        }

        private void OnExit(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
