/*
 * Groups repeated measurement bursts for one row. Each burst averages its cycles value by value,
 * then the row fits a least-squares line through each value's burst averages against burst time in
 * seconds and stores the negated slope. RowData.DoStatistics refreshes every burst first, so
 * averages and times are current before the fit reads them.
 */
using System;
using System.Collections.Generic;



namespace LEDDriftTest  {
    public class RowDataBurst  {
        //cycles X
        public List<List<long>> Data;
        //cycles
        public List<TimeSpan> Time;
        //X
        public List<long> Average;
        public TimeSpan AverageTime;

        public RowDataBurst()  {
            Data = new List<List<long>>();
            Time = new List<TimeSpan>();
            Average = new List<long>();
        }

        public void DoStatistics()  {
            Average.Clear();
            if (Data.Count == 0) return;

            // Every cycle must hold at least as many values as the first. Integer division
            // truncates, so 3 and 4 average to 3.
            int num = Data[0].Count;
            for (int i = 0; i < num; i++)  {
                long length = 0;
                for (int j = 0; j < Data.Count; j++)  {
                    length += Data[j][i];
                }
                length /= Data.Count;
                Average.Add(length);
            }
            // AverageTime is the first cycle's time, not a mean, so Time must be non-empty
            // whenever Data is.
            AverageTime = Time[0];
        }
    }
    public class RowData  {
        public int ID;
        public List<RowDataBurst> Data;
        public List<double> Slope;

        public RowData(int iD)  {
            ID = iD;
            Data = new List<RowDataBurst>();
            Slope = new List<double>();
        }
        public void DoStatistics()  {
           XFE.Infrastructure.Diagnostics.TraceHelper.WriteInfo("DoStatistics");
            foreach (RowDataBurst rdb in Data)  {
                rdb.DoStatistics();
            }
            Slope.Clear();
           XFE.Infrastructure.Diagnostics.TraceHelper.WriteInfo("Data Count " + Data.Count.ToString());
            if (Data.Count == 0) return;
            // The fit uses the first burst's width, so every burst needs at least that many
            // averages.
            int NumData = Data[0].Average.Count;
           XFE.Infrastructure.Diagnostics.TraceHelper.WriteInfo("NumData " + NumData.ToString());
            for (int i = 0; i < NumData; i++)  {
                double sxy = 0;
                double sx = 0;
                double sy = 0;
                double sx2 = 0;
                double n = 0;
                foreach (RowDataBurst bData in Data)  {
                        sy += bData.Average[i];
                        double x = bData.AverageTime.TotalSeconds;
                        sxy += x * bData.Average[i];
                        sx += x;
                        sx2 += x * x;
                        n += 1;

                }

                double slope = 0;

                // The denominator is zero when all burst times are equal, as with a single burst,
                // which leaves the slope at 0.
                if ((n != 0) && ((n * sx2 - sx * sx) != 0))  {
                    // Negated so a falling reading gives a positive slope: averages 100 and 90 at
                    // 0 and 10 s give (1800-1900)/(200-100) = -1, stored as 1.
                    slope = -1 * ((n * sxy - sx * sy) / (n * sx2 - sx * sx));
                }
                Slope.Add(slope);
            }
        }
    }


}
