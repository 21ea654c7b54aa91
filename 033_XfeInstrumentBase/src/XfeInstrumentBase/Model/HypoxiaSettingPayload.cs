/*
 * Exposes a hypoxia group index and an O2 percentage that are stored inside an assay's protocol as
 * the Data text of a CalculationCommand. The constructor loads both values from that text. Each
 * setter, when its value actually changes, writes both values back at once as "index;percent", so
 * the protocol stays in step with this object.
 */
using System;
using System.Linq;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Client.Domain.Assay.Protocol.Commands;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces;

namespace XfeInstrumentBase.Model
{
    public class HypoxiaSettingPayload
    {
        private readonly XfeAssay _assay;
        private int _hypoxiaGroupIndex;
        private double _o2Percent;

        public HypoxiaSettingPayload(IXfeAssay assay)
        {
            _assay = assay as XfeAssay;
            Load();
        }

        public int HypoxiaGroupIndex {
            get { return _hypoxiaGroupIndex; }
            set
            {
                if (_hypoxiaGroupIndex != value)
                {
                    _hypoxiaGroupIndex = value;
                    Save();
                }
            }
        }

        public double O2Percent {
            get { return _o2Percent; }
            set
            {
                if (_o2Percent != value)
                {
                    _o2Percent = value;
                    Save();
                }
            }
        }

        private void Load()
        {
            _hypoxiaGroupIndex = 1;
            _o2Percent = 0.0;

            try
            {
                // Empty or whitespace Data, or text without exactly one ';', keeps the defaults of
                // group 1 and 0 percent. TryParse sets its output to 0 on failure, so "x;5" gives
                // group 0 and 5 percent, not group 1.
                string data = CalculationCommand.Data;
                if (!string.IsNullOrWhiteSpace(data))
                {
                    string[] split = data.Split(';');
                    if (split.Length == 2)
                    {
                        int.TryParse(split[0], out _hypoxiaGroupIndex);
                        double.TryParse(split[1], out _o2Percent);
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHelper.HandleException(e);
            }
        }

        private void Save()
        {
            string data = string.Format("{0};{1}", HypoxiaGroupIndex, O2Percent);
            CalculationCommand.Data = data;
        }

        /// <summary>
        /// Looked up again on every access: the first CustomCycleInstruction in the protocol and,
        /// within it, the first CalculationCommand.
        /// </summary>
        private CalculationCommand CalculationCommand {
            get {
                return (_assay.Protocol.Instructions
                    .First(i => i is CustomCycleInstruction) as CustomCycleInstruction)
                    .InstrumentCommands
                    .First(c => c is CalculationCommand)
                    as CalculationCommand;
            }
        }
    }
}
