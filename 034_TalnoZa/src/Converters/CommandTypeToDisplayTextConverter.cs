/*
 * Multi-binding converter that builds status text from the current operation of a
 * ProtocolViewItem. Only the first bound value is read, and if it is not a ProtocolViewItem the
 * result is an empty string. Wash, Condition and Neutralize share one template filled with
 * operation, current cycle and cycle count. Equilibrate fills its own template with the step
 * count. Each calibration operation maps to one localized label. Any exception goes to
 * ExceptionHelper, and the text built so far is returned, which is usually empty.
 */
using System;
using System.Windows.Data;
using System.Xaml;
using XFE.Infrastructure.Events;
using TalnoZa.ViewModel;
using System.Globalization;

namespace TalnoZa.Converters
{
    public class CommandTypeToDisplayTextConverter : IMultiValueConverter
    {
        public object Convert(object[] value,
               Type targetType,
               object parameter,
               CultureInfo cultureInfo)
        {
            string retVal = string.Empty;
            try
            {
                {
                    // An empty value array throws here. The catch handles it and the initial empty
                    // string is returned.
                    var item = value[0] as TalnoZa.ViewModel.Runtime.ProtocolViewItem;
                    if (item == null)
                    {
                        return "";
                    }

                    switch (item.CurrentOperation)
                    {
                        case ProtocolSubInstruction.Wash:
                        case ProtocolSubInstruction.Condition:
                        case ProtocolSubInstruction.Neutralize:

                            // Placeholders {0}, {1} and {2} receive the operation name, the
                            // current cycle and the cycle count. For example, a template "{0}
                            // {1}/{2}" with Wash, 2 and 5 would give "Wash 2/5".
                            retVal = string.Format(TalnoZaViewModelBase.GetUIString("runview_commandtemplate"),
                                item.CurrentOperation, item.CurrentCycle, item.CycleCount);
                            break;
                        case ProtocolSubInstruction.Equilibrate:
                            retVal = string.Format(TalnoZaViewModelBase.GetUIString("runview_equilibrate_command"),
                                item.NumberOfProtocolSteps);
                            break;
                        case ProtocolSubInstruction.Calibrate:
                            // string.Format with no arguments still parses the looked-up text, so
                            // a brace in it would throw and land in the catch.
                            retVal = string.Format(TalnoZaViewModelBase.GetUIString("runview_calibrate_command"));
                            break;
                        case ProtocolSubInstruction.PreCalibrate:
                            retVal = string.Format(TalnoZaViewModelBase.GetUIString("Pre_Calibration"));
                            break;
                        case ProtocolSubInstruction.CalibrateFieldControl:
                            retVal = string.Format(TalnoZaViewModelBase.GetUIString("Coarse_Calibration"));
                            break;
                        case ProtocolSubInstruction.AdjustFieldControl:
                            retVal = string.Format(TalnoZaViewModelBase.GetUIString("Fine_Calibration"));
                            break;
                        case ProtocolSubInstruction.CalibrateGain:
                            retVal = string.Format(TalnoZaViewModelBase.GetUIString("Gain_Calibration"));
                            break;
                        case ProtocolSubInstruction.CalibrateOffset:
                            retVal = string.Format(TalnoZaViewModelBase.GetUIString("Offset_Calibration"));
                            break;
                        // Initialize, PreInitialize and any operation not listed leave the text
                        // empty.
                        case ProtocolSubInstruction.Initialize:
                        case ProtocolSubInstruction.PreInitialize:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// One-way only: binding back throws NotSupportedException.
        /// </summary>
        public object[] ConvertBack(object value,
                  Type[] targetType,
                  object parameter,
                  CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
