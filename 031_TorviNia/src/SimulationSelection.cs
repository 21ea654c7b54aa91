/*
 * Offers a chosen set of simulated controllers and hands the picked one back to the caller. The
 * constructor asks the locator for each fixed name and keeps only those it returns. Each kept
 * controller goes into _controllers and the list box at the same step, so a list index always
 * picks the matching controller. OK, or a double-click, sets SelectedController and _Continue to
 * true before closing. Cancel sets _Continue to false, and the caller reads both values after the
 * form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces.Services;

namespace TorviNia
{
    /// <summary>
    /// Offers the simulated controllers the locator has (the host's controller names with "Sim"); OK continues with the
    /// one chosen, Cancel ends the start.
    /// </summary>
    public partial class SimulationSelection : Form
    {
        /// <summary>
        /// These names are asked of the locator in this order, which is also the order shown; a
        /// name the locator returns null for is skipped.
        /// </summary>
        private static readonly string[] SimulatedControllers =
            { "ControllerXFe_96Sim", "ControllerXFe_96PSim", "ControllerXFe_24Sim", "ControllerXFe_8Sim", "ControllerXFe_8ESim" };

        private readonly List<IInstrumentController> _controllers = new List<IInstrumentController>();

        public bool _Continue;

        public IInstrumentController SelectedController { get; private set; }

        public SimulationSelection(IAppAndInstrumentLocator locator)
        {
            InitializeComponent();
            foreach (string name in SimulatedControllers)
            {
                IInstrumentController controller = locator.GetController(name);
                if (controller != null)
                {
                    _controllers.Add(controller);
                    listControllers.Items.Add(name);
                }
            }
            if (listControllers.Items.Count > 0)
                listControllers.SelectedIndex = 0;
            else
                labelMessage.Text = "No instrument was found and no simulated instrument is installed.";
            // With nothing found, OK stays disabled, so closing the form leaves _Continue false
            // and SelectedController null.
            buttonOK.Enabled = listControllers.Items.Count > 0;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // A double-click with nothing selected gives -1; returning early keeps the form open
            // and _Continue unchanged.
            if (listControllers.SelectedIndex < 0)
                return;
            SelectedController = _controllers[listControllers.SelectedIndex];
            _Continue = true;
            Close();
        }

        private void listControllers_DoubleClick(object sender, EventArgs e)
        {
            buttonOK_Click(sender, e);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            _Continue = false;
            Close();
        }
    }
}
