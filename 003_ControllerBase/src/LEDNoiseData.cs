/*
 * Computes, for each position in the first reading, the sample standard deviation of that position
 * across all readings in Data, storing the results in StdDev.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.Prism.Events;


namespace ControllerBase
{
    public class LEDNoiseData
    {
        /// <summary>
        /// Each inner list is one reading, and index i in every reading is one channel.
        /// </summary>
        public List<List<long>> Data;
        public List<TimeSpan> Time;
        public List<double> StdDev;
        public int RowId;
        public LEDNoiseData(int id)
        {
            Data = new List<List<long>>();
            Time = new List<TimeSpan>();
            StdDev = new List<double>();
            RowId = id;
        }
        public void DoStatistics()
        {
            // Clearing first means an empty Data leaves StdDev empty, not stale.
            StdDev.Clear();
            if (Data.Count == 0)
            {
                return;
            }
            // calculate Std Dev
            int length = Data[0].Count;
            for (int i = 0; i < length; i++)
            {
                double sum = 0.0;
                double ssum = 0.0;
                double n = 0.0;
                double temp = 0.0;
                double stdv = 0.0;
                for (int j = 0; j < Data.Count; j++)
                {
                    sum += Data[j][i];
                    ssum += Data[j][i] * Data[j][i];
                    n++;
                }
                if (n > 1)
                {
                    // Sample variance from running sums. For example, values 2 and 4 give n=2,
                    // sum=6, ssum=20, so temp=(40-36)/2=2 and stdv is about 1.414.
                    temp = ((n * ssum) - (sum * sum)) / (n * (n - 1));
                }
                // With a single reading temp stays zero, and rounding can make it slightly
                // negative, so both cases yield 0.
                if (temp > 0)
                {
                    stdv = Math.Sqrt(temp);
                }
                else
                {
                    stdv = 0;
                }
                StdDev.Add(stdv);
            }
        }
    }
}
