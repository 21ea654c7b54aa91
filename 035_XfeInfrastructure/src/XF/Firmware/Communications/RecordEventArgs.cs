using System;

namespace XF.Firmware.Communications
{
    /// <summary>A cell record the firmware reports.</summary>
    public class RecordEventArgs : EventArgs
    {
        public RecordInformation _RecordInformation;
    }
}
