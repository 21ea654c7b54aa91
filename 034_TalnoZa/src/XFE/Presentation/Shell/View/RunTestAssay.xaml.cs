using System.Windows;
using System.Windows.Controls;


namespace XFE.Presentation.Shell.View
{
    /// <summary>
    /// Interaction logic for RunTestAssay.xaml
    /// </summary>
    public partial class RunTestAssay : Window
    {
        /// <summary>
        /// Plain window with no code behind beyond the generated initialisation.
        /// </summary>
        public RunTestAssay()
        {
            InitializeComponent();
        }
    }
}
