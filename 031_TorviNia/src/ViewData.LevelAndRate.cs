using System;
using System.Collections.Generic;
using XFE.Client.Domain.Assay.Data;

namespace TorviNia
{
    /// <summary>
    /// The Level and Rate pages: one row per well and tick (levels) or per well and measurement (rates), with the
    /// calculated values of each analyte in the columns FillGrid named, in the same analyte order.
    /// </summary>
    public partial class ViewData
    {
        private void FillGridWithLevelData()
        {
            FillGridWithData(analyteName =>
                String.Equals(analyteName, "O2") ? new[] { o2data } :
                String.Equals(analyteName, "pH") ? new[] { pHdata } : new ICalculatedData[] { null });
        }

        private void FillGridWithRateData()
        {
            FillGridWithData(analyteName =>
                String.Equals(analyteName, "pH") ? new[] { ecardata, perdata } :
                String.Equals(analyteName, "O2") ? new[] { ocrdata } :
                String.Equals(analyteName, "CO2") ? new ICalculatedData[] { null } : new ICalculatedData[0]);
        }

        /// <summary>
        /// The rows follow the first result that has data; a column whose result is missing (not calculated, or
        /// failed) stays empty.
        /// </summary>
        private void FillGridWithData(Func<string, ICalculatedData[]> columnsOf)
        {
            var columns = new List<ICalculatedData>();
            foreach (String analyteName in myMeasureAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName.Keys)
                columns.AddRange(columnsOf(analyteName));
            ICalculatedData rows = columns.Find(c => c != null && c.DataMatrix != null);
            if (rows == null)
                return;

            int cn = myMeasureAssay.Plate.ColumnCount;
            for (int well = 0; well < rows.DataMatrix.Count; well++)
            {
                String wellName = String.Format("{0}{1:00}", Convert.ToChar(65 + well / cn), well % cn + 1);
                for (int p = 0; p < rows.DataMatrix[well].Count; p++)
                {
                    DataPoint point = rows.DataMatrix[well][p];
                    var rowList = new List<string> { point.MeasurementPeriod.ToString(), wellName, point.Data1.ToString("F2") };
                    foreach (ICalculatedData column in columns)
                    {
                        bool has = column != null && column.DataMatrix != null && well < column.DataMatrix.Count && p < column.DataMatrix[well].Count;
                        rowList.Add(has ? column.DataMatrix[well][p].Data2.ToString("F3") : "");
                    }
                    dataGridView.Rows.Add(rowList.ToArray());
                }
            }
        }
    }
}
