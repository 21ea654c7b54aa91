using System.Collections.Generic;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Client.Domain.Assay.Protocol.Commands;
using XFE.Infrastructure.Diagnostics;

namespace ControllerBase
{
    public abstract partial class XFeControllerBase
    {
        /// <summary>
        /// Runs a custom cycle: its commands in list order, each for its duration in whole seconds (mix, wait,
        /// measure), calculations through RunDeviceCommand, an interrupt (the plate swapped for a hydration plate and
        /// returned) through RunInterrupt. As in RunMeasure, the assay header goes out and the barcode usage is counted
        /// before the run's first measurement.
        /// </summary>
        public virtual void RunCustom(int CommandIndex, CustomCycleInstruction instruction, ref bool IncreaseUsage, ref bool FirstMeasure, IList<string> AnalytesSet = null)
        {
            TraceHelper.WriteInfo("ControllerBase.RunCustom; RunCustom was called {0} {1}", CommandIndex, instruction.InstrumentCommands.Count);
            foreach (InstrumentCommandBase command in instruction.InstrumentCommands)
            {
                long seconds = (long)command.Duration.TotalSeconds;
                if (command is MixCommand)
                    Mix(seconds);
                else if (command is WaitCommand)
                    Wait(seconds);
                else if (command is MeasureCommand)
                {
                    if (FirstMeasure)
                    {
                        SendBasicInfoToAssay(_Calibration.CalibrationDate, _controllerBarcode.CurrentCartridgeBarcode, _controllerBarcode.CurrentPlateBarcode);
                        FirstMeasure = false;
                    }
                    if (IncreaseUsage)
                    {
                        IncreaseBarcodeUsage();
                        IncreaseUsage = false;
                    }
                    RunMeasure(seconds);
                }
                else if (command is CalculationCommand)
                    RunDeviceCommand((CalculationCommand)command);
                else if (command is InterruptCommand)
                    RunInterrupt(CommandIndex, ((InterruptCommand)command).DisableAutomaticDoorClosing);
            }
        }
    }
}
