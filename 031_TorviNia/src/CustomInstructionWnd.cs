/*
 * Edits a caller's command list in place: the constructor keeps the list, the Add and Remove
 * handlers change it and keep positions numbered, and FillList redraws the rows after each change,
 * so Close has nothing to save or undo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using XFE.Client.Domain.Assay.Protocol.Commands;

namespace TorviNia
{
    /// <summary>
    /// A custom cycle's commands, edited in place: mix, wait and measure commands of a duration are added at the end or
    /// removed; the others are listed as they are.
    /// </summary>
    public partial class CustomInstructionWnd : Form
    {
        private readonly List<InstrumentCommandBase> _commands;

        public CustomInstructionWnd(string name, List<InstrumentCommandBase> commands)
        {
            InitializeComponent();
            Text = "Custom Cycle " + name;
            // Only the reference is stored, so every edit below changes the caller's list
            // directly.
            _commands = commands;
            comboCommand.Items.AddRange(new object[] { "Mix", "Wait", "Measure" });
            comboCommand.SelectedIndex = 0;
            textDuration.Text = "1";
            FillList();
        }

        private void FillList()
        {
            // Rebuilt from scratch so row i always shows _commands[i], which buttonRemove_Click
            // relies on; a MixCommand of 1.5 minutes shows as "Mix 1.5 min".
            listCommands.Items.Clear();
            foreach (InstrumentCommandBase command in _commands)
                listCommands.Items.Add(command.GetType().Name.Replace("Command", "") + " " + command.Duration.TotalMinutes + " min");
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            InstrumentCommandBase command;
            if (comboCommand.SelectedIndex == 0)
                command = new MixCommand();
            else if (comboCommand.SelectedIndex == 1)
                command = new WaitCommand();
            else
                command = new MeasureCommand();
            command.Duration = TimeSpan.FromMinutes(Program.GetDoubleFromTextBox(textDuration));
            // New commands go last, so the count before adding is the new position: three existing
            // commands give IndexPosition 3.
            command.IndexPosition = _commands.Count;
            _commands.Add(command);
            FillList();
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (listCommands.SelectedIndex < 0)
                return;
            _commands.RemoveAt(listCommands.SelectedIndex);
            // Renumbers after removal so positions run 0 to Count-1 with no gap; removing row 1 of
            // four leaves 0, 1, 2.
            for (int i = 0; i < _commands.Count; i++)
                _commands[i].IndexPosition = i;
            FillList();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void textDuration_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateDouble(textDuration, false);
        }
    }
}
