using System.Collections.Generic;

namespace XFE.Client.Domain.Assay.Protocol.Commands
{
    /// <summary>Changes calibration settings of analytes for the calibrations that follow: a list of (analyte, setting, value).</summary>
    public class ChangeCalibrationSettingCommand : InstrumentCommandBase
    {
        public ChangeCalibrationSettingCommand()
        {
            Changes = new List<KeyValuePair<string, KeyValuePair<CalibrationSetting, int>>>();
        }

        public List<KeyValuePair<string, KeyValuePair<CalibrationSetting, int>>> Changes { get; private set; }

        public void AddChangeToList(string AnalyteName, CalibrationSetting Setting, int Value)
        {
            Changes.Add(new KeyValuePair<string, KeyValuePair<CalibrationSetting, int>>(AnalyteName, new KeyValuePair<CalibrationSetting, int>(Setting, Value)));
        }
    }
}
