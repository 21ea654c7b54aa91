/*
 * A user control that, after Init has given it a descriptor, builds a multi-line summary of the
 * instrument from the main form's controller and its version info when Fill is called. Fill pauses
 * monitoring while it queries the controller and resumes it at the end. Fill also sets _FillDone
 * once the text has been written. Init clears that flag, so a new descriptor needs a new Fill.
 * EnableTab only enables or disables the text box.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using XFE.Infrastructure.Interfaces.Services;

namespace TorviNia
{
    /// <summary>
    /// "General Info": the instrument (descriptor, controller, port, wells, serial number) and the versions of its boards'
    /// firmware and of the software, read once from the controller.
    /// </summary>
    public partial class GeneralInfoTabCtrl : UserControl
    {
        /// <summary>
        /// Set by Init and printed through string concatenation in Fill's first line, so Init has
        /// to run before Fill.
        /// </summary>
        private InstrumentDescriptor _descriptor;

        /// <summary>
        /// False after Init and true once Fill has written the text.
        /// </summary>
        public bool _FillDone;

        public GeneralInfoTabCtrl()
        {
            InitializeComponent();
        }

        public void Init(InstrumentDescriptor descriptor)
        {
            _descriptor = descriptor;
            _FillDone = false;
        }

        public void Fill()
        {
            var controller = Program.mf.GetController();
            Program.mf.PauseMonitoring(true);
            var versions = new XFeVersionInfo();
            controller.FillVersionInfo(versions);
            var lines = new List<string>
            {
                "Instrument: " + _descriptor + " (" + Program.mf.myInstrument.Name + ")",
                "Controller: " + controller.Name + (controller.SimulationMode ? " (simulation)" : ""),
                "Port: " + controller.ControllerCommunication.PortName,
                "Wells: " + controller.ControllerCommunication.NumberOfWells,
                "Serial number: " + controller.InstrumentSerialNumber,
                "Main board firmware: " + versions.MainBoard
            };
            // Adds one line per EO board, numbered from 1. Two boards give "EO board 1 firmware"
            // and "EO board 2 firmware". An empty list adds no lines.
            for (int i = 0; i < versions.EOBoards.Count; i++)
                lines.Add("EO board " + (i + 1) + " firmware: " + versions.EOBoards[i]);
            lines.Add("Software: " + versions.SoftwareVersion);
            // The lines are joined with "\r\n", the line break that a multiline TextBox displays.
            Program.SetText(textInfo, string.Join("\r\n", lines));
            // The flag is set before monitoring resumes.
            _FillDone = true;
            Program.mf.PauseMonitoring(false);
        }

        public void EnableTab(bool Enable)
        {
            Program.SetEnabled(textInfo, Enable);
        }
    }
}
