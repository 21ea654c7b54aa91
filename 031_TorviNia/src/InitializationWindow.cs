using System.Windows.Forms;

namespace TorviNia
{
    /// <summary>Shown while the main window looks for the instrument and connects its controller.</summary>
    public partial class InitializationWindow : Form
    {
        public InitializationWindow()
        {
            InitializeComponent();
        }
    }
}
