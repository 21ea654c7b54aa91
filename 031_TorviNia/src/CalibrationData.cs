/*
 * Plain data record for one well, holding two parallel groups of properties, O2 and Ph, each a
 * status string plus three integer values, with no validation or behavior.
 */
namespace TorviNia
{
    public class CalibrationData
    {
		#region Properties		

        public string Well { get; set; }

        public string O2Status { get; set; }
        public int O2LedValue { get; set; }
        public int O2CalibrationEmissionValue { get; set; }

        public int O2InitialReferenceDeltaValue { get; set; }

        public string PhStatus { get; set; }
        public int PhLedValue { get; set; }
        public int PhCalibrationEmissionValue { get; set; }

        public int PhInitialReferenceDeltaValue { get; set; }

        #endregion Properties
    }
}
