namespace XFE.Infrastructure
{
    /// <summary>One sensor group of a cartridge barcode: its type letter, four values and the LED target.</summary>
    public class BarcodeSensorInfo
    {
        public string SensorType { get; set; }

        public double SensorVariable0 { get; set; }

        public double SensorVariable1 { get; set; }

        public double SensorVariable2 { get; set; }

        public double SensorVariable3 { get; set; }

        /// <summary>The first value of the O2 group (its KSV), which the other groups keep in SensorVariable0.</summary>
        public double SensorOther { get; set; }

        public double SensorTarget { get; set; }
    }
}
