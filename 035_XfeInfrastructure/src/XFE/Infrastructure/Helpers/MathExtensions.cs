using System;
using System.Collections.Generic;
using System.Linq;

namespace XFE.Infrastructure.Helpers
{
    /// <summary>Statistics over lists of values.</summary>
    public static class MathExtensions
    {
        /// <summary>The sample standard deviation (n - 1); 0 for fewer than two values.</summary>
        public static double StandardDeviation(this IList<double> values)
        {
            if (values.Count < 2)
                return 0;
            double mean = values.Average();
            return Math.Sqrt(values.Sum(v => (v - mean) * (v - mean)) / (values.Count - 1));
        }

        /// <summary>
        /// The value rounded down to a step that suits the range it spans with other: a tenth of the range's order of
        /// magnitude (range 37.2: step 1; range 0.5: step 0.01).
        /// </summary>
        public static double RoundFloor(this double value, double other)
        {
            double step = RoundingStep(value, other);
            return Math.Floor(value / step) * step;
        }

        /// <summary>The value rounded up to the step RoundFloor uses (37.2 with 0: 38).</summary>
        public static double RoundCeiling(this double value, double other)
        {
            double step = RoundingStep(value, other);
            return Math.Ceiling(value / step) * step;
        }

        private static double RoundingStep(double value, double other)
        {
            double range = Math.Abs(value - other);
            return range > 0 ? Math.Pow(10, Math.Floor(Math.Log10(range)) - 1) : 1;
        }
    }
}
