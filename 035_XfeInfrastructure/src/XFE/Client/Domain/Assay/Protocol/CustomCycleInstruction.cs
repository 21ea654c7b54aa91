using System.Collections.Generic;
using XFE.Client.Domain.Assay.Protocol.Commands;

namespace XFE.Client.Domain.Assay.Protocol
{
    /// <summary>
    /// An instruction made of instrument commands run in list order. A command's IndexPosition is
    /// its place in the list.
    /// </summary>
    public class CustomCycleInstruction : InstructionBase
    {
        public CustomCycleInstruction()
        {
            InstrumentCommands = new List<InstrumentCommandBase>();
        }

        /// <summary>
        /// The copy gets copies of the commands, so editing one list leaves the other alone.
        /// </summary>
        public CustomCycleInstruction(CustomCycleInstruction source) : base(source)
        {
            InstrumentCommands = new List<InstrumentCommandBase>();
            foreach (InstrumentCommandBase command in source.InstrumentCommands)
            {
                InstrumentCommands.Add(command.Clone());
            }
        }

        public List<InstrumentCommandBase> InstrumentCommands { get; set; }

        /// <summary>
        /// Puts the command at Position; commands at or after it move up by one. A position past
        /// the end appends.
        /// </summary>
        public void InsertCommand(int Position, InstrumentCommandBase NewCommand)
        {
            if (Position > InstrumentCommands.Count)
                Position = InstrumentCommands.Count;
            foreach (InstrumentCommandBase command in InstrumentCommands)
            {
                if (command.IndexPosition >= Position)
                    command.IndexPosition++;
            }
            NewCommand.IndexPosition = Position;
            InstrumentCommands.Insert(Position, NewCommand);
        }
    }
}
