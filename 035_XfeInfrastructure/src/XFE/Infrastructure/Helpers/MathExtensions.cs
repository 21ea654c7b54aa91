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
    }
}
