/*
 * Maps a calculation type to a short name and to an axis label with its units. The two methods
 * list the same cases. Any other value falls to PER in both.
 */
namespace XFE.Client.Domain
{
    /// <summary>The short name (a chart series' key) and the axis description of each calculation.</summary>
    public static class CalculationDataType
    {
        public static string ReturnName(CalculationType type)
        {
            switch (type)
            {
                case CalculationType.O2Level: return "O2";
                case CalculationType.pHLevel: return "pH";
                case CalculationType.OCR: return "OCR";
                case CalculationType.ECAR: return "ECAR";
                // For example, a value cast from an undefined number still gets "PER" rather than
                // an exception.
                default: return "PER";
            }
        }

        public static string ReturnDescription(CalculationType type)
        {
            switch (type)
            {
                case CalculationType.O2Level: return "O2 (mmHg)";
                case CalculationType.pHLevel: return "pH";
                case CalculationType.OCR: return "OCR (pmol/min)";
                case CalculationType.ECAR: return "ECAR (mpH/min)";
                default: return "PER (pmol H+/min)";
            }
        }
    }
}
