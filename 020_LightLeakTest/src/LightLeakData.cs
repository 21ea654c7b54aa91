/*
 * Computes light-leak statistics for one named set of well readings stored row by row in Data.
 * CalculateStatistics groups the wells into channels (by column, or by row when the controller
 * reports 24 wells) and derives each channel's mean, standard deviation, coefficient of variation
 * and relative difference from the overall average. It then sets the pass limits as multiples of
 * that average and marks out-of-range wells in DataPass.
 */
using System;
using System.Collections.Generic;
using XFE.Infrastructure.Instrument.Controller;

namespace LightLeakTest
{
    class LightLeakData
    {
        public string Name;
        public double Average;
        public double LowLimit;
        public double HighLimit;
        public List<double> Data;
        public List<bool> DataPass;
        public List<double> ChAverage;
        public List<double> ChSD;
        public List<double> ChDiff;
        public List<double> ChCV;
        
        public bool VerticalChannel;

        public LightLeakData(string name)
        {
            this.Name = name;

            this.ChAverage = new List<double>();
            this.ChSD = new List<double>();
            this.ChDiff = new List<double>();
            this.ChCV = new List<double>();
            this.Data = new List<double>();
            this.DataPass = new List<bool>();

            this.VerticalChannel = true;
        }

        /// <summary>
        /// Data must hold rows × columns readings, and DataPass must already hold an entry for each
        /// of them.
        /// </summary>
        public void CalculateStatistics(IInstrumentController Controller, double LowThreshold, double HighThreshold)
        {
            ChAverage.Clear();
            ChSD.Clear();
            ChDiff.Clear();
            ChCV.Clear();
            Average = 0.0;

            // Only the constructor sets this back to true, so after one 24-well call the instance
            // keeps grouping by row.
            if (Controller.ControllerCommunication.NumberOfWells == 24)
            {
                VerticalChannel = false;
            }
            for (int i = 0; i < Controller.ControllerEO.NumChannelsPerAnalyte; i++)
            {
                ChAverage.Add(0.0);
                ChSD.Add(0.0);
                ChDiff.Add(0.0);
                ChCV.Add(0.0);
            }
            for (int i = 0; i < Controller.ControllerEO.NumRowsPerAnalyte; i++)
            {
                for (int j = 0; j < Controller.ControllerEO.NumColumnsPerAnalyte; j++)
                { 
                    // Row-major index, e.g. row 1, column 2 of a 4-column grid gives 1*4+2 = 6.
                    int Idx = i * Controller.ControllerEO.NumColumnsPerAnalyte + j;
                    if (VerticalChannel)
                    {
                        ChAverage[j] += Data[Idx];
                        // ChCV holds the running sum of squares until the second loop turns it
                        // into the coefficient of variation.
                        ChCV[j] += Data[Idx] * Data[Idx];
                    }
                    else
                    {
                        ChAverage[i] += Data[Idx];
                        ChCV[i] += Data[Idx] * Data[Idx];
                    }
                    Average += Data[Idx];
                }
            }
            // The total is divided by the well count reported by the controller, not by rows ×
            // columns.
            Average /= Controller.ControllerCommunication.NumberOfWells;
            for (int i = 0; i < Controller.ControllerEO.NumChannelsPerAnalyte; i++)
            {
                int n;
                if (VerticalChannel)
                {
                    n = Controller.ControllerEO.NumRowsPerAnalyte;
                }
                else
                {
                    n = Controller.ControllerEO.NumColumnsPerAnalyte;
                }
                // Sample variance from sums: for readings 1, 2, 3, n=3, sum 6, squares 14, gives
                // (42-36)/6 = 1, so SD is 1, mean 2 and CV 0.5.
                ChSD[i] = (n * ChCV[i] - ChAverage[i] * ChAverage[i]) / (n * (n - 1));
                // Rounding can make the variance slightly negative, so anything not above zero is
                // clamped to zero before the square root.
                if (ChSD[i] > 0.0)
                {
                    ChSD[i] = Math.Sqrt(ChSD[i]);
                }
                else
                {
                    ChSD[i] = 0.0;
                }
                ChAverage[i] /= n;
                ChCV[i] = ChSD[i] / ChAverage[i];
                // A channel reading higher than the overall average gives a positive value.
                ChDiff[i] = 1 - Average / ChAverage[i];
            }
            LowLimit = Average * LowThreshold;
            HighLimit = Average * HighThreshold;
            for (int i = 0; i < Controller.ControllerEO.NumRowsPerAnalyte; i++)
            {
                for (int j = 0; j < Controller.ControllerEO.NumColumnsPerAnalyte; j++)
                {
                    int Idx = i * Controller.ControllerEO.NumColumnsPerAnalyte + j;
                    // This only clears entries; wells within the limits keep whatever DataPass
                    // already held.
                    if (Data[Idx] < LowLimit || Data[Idx] > HighLimit)
                    {
                        DataPass[Idx] = false;
                    }
                }
            }
        }
    }
}
