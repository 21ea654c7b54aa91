/*
 * Builds one protocol instruction from the type and name chosen in the dialog and puts it into the
 * controller's current assay. The constructor fills the type list, and its item order is what
 * buttonOK_Click's case numbers rely on. OK reads the default loop count and times from the
 * instrument, builds and names the instruction, inserts it at the stored position, renumbers the
 * whole list and closes. Cancel only closes, leaving the assay unchanged.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Client.Domain.Assay.Protocol.Commands;
using XfeInstrumentBase;

namespace TorviNia
{
    /// <summary>
    /// Inserts an instruction into the controller's current assay at the (0-based) position, or at the end for -1:
    /// a calibration, a measurement or an injection with the instrument type's default cycles and times, or a custom cycle
    /// with one measure command. The instructions are numbered again from 1.
    /// </summary>
    public partial class InsertCommand : Form
    {
        /// <summary>
        /// This is an index into the protocol's instruction list. Any value outside 0 through Count
        /// appends at the end instead.
        /// </summary>
        private readonly int _position;

        public InsertCommand(int position)
        {
            InitializeComponent();
            _position = position;
            // The item order must match the switch in buttonOK_Click: 0 is Calibrate, 1
            // Measurement and 2 Injection, and any other index builds a custom cycle.
            comboType.Items.AddRange(new object[] { "Calibrate", "Measurement", "Injection", "Custom Cycle" });
            comboType.SelectedIndex = 1;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            var assay = Program.mf.GetController().CurrentAssay as XfeAssay;
            var instrument = (InstrumentBase)Program.mf.myInstrument;
            // The defaults are read once. Measurement and injection use all four, the custom cycle
            // uses only the measure time, and calibration uses none.
            int loops = instrument.DefaultCycleCount;
            TimeSpan mix = instrument.DefaultMixTime;
            TimeSpan wait = instrument.DefaultWaitTime;
            TimeSpan measure = instrument.DefaultMeasureTime;

            InstructionBase instruction;
            switch (comboType.SelectedIndex)
            {
                case 0:
                    instruction = new CalibrationInstruction();
                    break;
                case 1:
                    instruction = new MeasurementInstruction { LoopCount = loops, MixTime = mix, WaitTime = wait, MeasureTime = measure };
                    break;
                case 2:
                    // Collects every port already claimed by injection instructions anywhere in
                    // the protocol, so each new injection is offered a port not yet in use.
                    var used = assay.Protocol.Instructions.OfType<InjectionInstruction>().SelectMany(i => i.AssociatedPorts).ToList();
                    var injection = new InjectionInstruction { LoopCount = loops, MixTime = mix, WaitTime = wait, MeasureTime = measure, MeasureAfterInjection = true };
                    // Takes the first PortLocations value in the order Enum.GetValues returns them
                    // that no injection uses. When every port is taken, the injection is added
                    // with no port.
                    var free = Enum.GetValues(typeof(PortLocations)).Cast<PortLocations>().Where(p => !used.Contains(p)).ToList();
                    if (free.Count > 0)
                        injection.AssociatedPorts.Add(free[0]);
                    instruction = injection;
                    break;
                default:
                    var custom = new CustomCycleInstruction();
                    // The custom cycle starts with a single measure command at index 0, lasting
                    // the instrument's default measure time.
                    custom.InsertCommand(0, new MeasureCommand { Duration = measure });
                    instruction = custom;
                    break;
            }
            instruction.InstructionName = textName.Text;

            var instructions = assay.Protocol.Instructions;
            // With three instructions, a position of 3 appends just as Add does, 0 puts the new
            // one first, and -1 or 5 append.
            if (_position < 0 || _position > instructions.Count)
                instructions.Add(instruction);
            else
                instructions.Insert(_position, instruction);
            // Positions are rewritten 1-based for the whole list. Inserting at 0 into [A, B] gives
            // [new, A, B] with positions 1, 2 and 3.
            for (int i = 0; i < instructions.Count; i++)
                instructions[i].Position = i + 1;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
