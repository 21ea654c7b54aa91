/*
 * Shows an assay's data in a grid with one layout per tab: calibration values per well, analyte
 * levels, OCR/ECAR/PER/CDER rates, and raw per-tick readings. The constructor loads the assay into
 * a calculation service taken from the service locator. FillLevel and FillRate then start
 * calculations whose callbacks store results in the shared ICalculatedData fields. FillGrid
 * rebuilds the columns for the selected tab and hands row filling to a tab-specific method. It
 * runs once at startup and again on every tab change. The calculation service is disposed either
 * by the Close button or by the finalizer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Exceptions;
using XFE.Infrastructure.Interfaces.Services;
using Microsoft.Practices.ServiceLocation;

namespace TorviNia
{
    public partial class ViewData : Form
    {
        /// <summary>
        /// Calculation service used by FillLevel and FillRate to create calculators; it is disposed
        /// and set to null when the form is closed or finalized.
        /// </summary>
        private IAssayCalculationService _calculationService; 

        public ViewData(XfeAssay MeasureAssay)
        {
            // startup
            _calculationService = ServiceLocator.Current.GetInstance<IAssayCalculationService>();
            // The designer controls must exist before FillGrid runs, because FillGrid reads
            // tabControl1.SelectedIndex and writes to dataGridView.
            InitializeComponent();
            myMeasureAssay = MeasureAssay;
            // The assay must be loaded into the service before FillLevel and FillRate ask it for
            // calculators.
            _calculationService.LoadAssay(myMeasureAssay);
            FillLevel();
            FillRate();
            // At startup SelectedIndex is 0, so the first grid shown is the Calibration layout.
            FillGrid();
        }

        /// <summary>
        /// Backup cleanup for when the form is never closed through buttonClose; the
        /// null-conditional call does nothing after buttonClose_Click has already disposed the
        /// service and set it to null.
        /// </summary>
        ~ViewData()
        {
            (_calculationService as IDisposable)?.Dispose();
            _calculationService = null;
        }

        /// <summary>
        /// Rebuilds the grid for the selected tab. It builds the column set from the assay's
        /// analyte names, in key order, and then calls the matching fill method. Column count and
        /// column order must match the order in which that fill method adds cells.
        /// </summary>
        private void FillGrid()
        {
            int tab = this.tabControl1.SelectedIndex;
            // Clearing the columns before a new layout also drops the previous tab's rows, because
            // a DataGridView cannot keep rows without columns.
            dataGridView.Columns.Clear();
            Int32 colNum = myMeasureAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName.Count;
            switch (tab)
            {
                case 0: // Calibration
                    // One Well column plus four columns per analyte; for example, 2 analytes give
                    // 2 × 4 + 1 = 9 columns.
                    dataGridView.ColumnCount = colNum * 4 + 1;
                    dataGridView.Columns[0].Name = "Well";
                    Int32 index = 1;
                    foreach (String analyteName in myMeasureAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName.Keys)
                    {
                        dataGridView.Columns[index].Name = analyteName + " Status";
                        index++;
                        dataGridView.Columns[index].Name = analyteName + " LED Value";
                        index++;
                        dataGridView.Columns[index].Name = analyteName + " Emission";
                        index++;
                        dataGridView.Columns[index].Name = analyteName + " Ref. Delta";
                        index++;

                    }
                    
                    FillCalibration();
                    break;
                case 1: // Level
                    // Measurement, Well and Time, plus one level column per analyte; for example,
                    // 2 analytes give 5 columns.
                    dataGridView.ColumnCount = colNum + 3;
                    dataGridView.Columns[0].Name = "Measurement";
                    dataGridView.Columns[1].Name = "Well";
                    dataGridView.Columns[2].Name = "Time";
                    index = 3;
                    foreach (String analyteName in myMeasureAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName.Keys)
                    {
                        dataGridView.Columns[index].Name = analyteName ;
                        index++;

                    }
                    
                    FillGridWithLevelData();
                    break;
                case 2: // Rate
                    // The rate layout starts with the three fixed columns and grows only for
                    // analytes it recognises. pH adds ECAR and PER, O2 adds OCR and CDER is added
                    // for CO2. Any other analyte adds no column. For example, O2 and pH give 3 + 1
                    // + 2 = 6 columns.
                    dataGridView.ColumnCount = 3;
                    dataGridView.Columns[0].Name = "Measurement";
                    dataGridView.Columns[1].Name = "Well";
                    dataGridView.Columns[2].Name = "Time";
                    index = 3;
                    foreach (String analyteName in myMeasureAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName.Keys)
                    {
                        if (String.Equals(analyteName, "pH"))
                        {
                            // ColumnCount must be raised before the new columns are named, or
                            // Columns[index] would be out of range.
                            dataGridView.ColumnCount += 2;
                            dataGridView.Columns[index].Name = "ECAR";
                            index++;
                            dataGridView.Columns[index].Name = "PER";
                            index++;
                        }
                        else if (String.Equals(analyteName, "O2"))
                        {
                            dataGridView.ColumnCount += 1;
                            dataGridView.Columns[index].Name = "OCR";
                            index++;
                        }
                        else if (String.Equals(analyteName, "CO2"))
                        {
                            dataGridView.ColumnCount += 1;
                            dataGridView.Columns[index].Name = "CDER";
                            index++;
                        }
                    }

                    FillGridWithRateData();
                    break;
                case 3: // Raw
                    // Five fixed columns (tick, well, time and two temperatures) plus five per
                    // analyte; for example, 2 analytes give 2 × 5 + 5 = 15 columns.
                    dataGridView.ColumnCount = colNum * 5 + 5;
                    dataGridView.Columns[0].Name = "Tick";
                    dataGridView.Columns[1].Name = "Well";
                    dataGridView.Columns[2].Name = "Time";
                    dataGridView.Columns[3].Name = "Well Temp.";
                    dataGridView.Columns[4].Name = "Env. Temp.";
                    index = 5;
                    foreach (String analyteName in myMeasureAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName.Keys)
                    {
                        dataGridView.Columns[index].Name = analyteName + " Light Em.";
                        index++;
                        dataGridView.Columns[index].Name = analyteName + " Dark Em.";
                        index++;
                        dataGridView.Columns[index].Name = analyteName + " Ref. Light";
                        index++;
                        dataGridView.Columns[index].Name = analyteName + " Ref. Dark";
                        index++;
                        dataGridView.Columns[index].Name = analyteName + " Cor. Em.";
                        index++;
                    }
                    FillRaw();
                    break;

            } 
        }

        /// <summary>
        /// Adds one row per plate well in row-major order. Each row has the well name and, for each
        /// analyte, its LED status, LED value, calibration emission and initial reference delta.
        /// The calibration arrays are jagged and indexed [row][column].
        /// </summary>
        private void FillCalibration()
        {
            int rn = myMeasureAssay.Plate.RowCount;
            int cn = myMeasureAssay.Plate.ColumnCount;
            for (int i = 0; i < rn; i++)
                for (int j = 0; j < cn; j++)
                {
                    List<String> rowList = new List<string>();
                    // Builds the well name from the row letter (65 is 'A') and a two-digit column
                    // number. For example, i = 1, j = 8 gives "B09", and j = 11 gives "12" with no
                    // padding.
                    String wellName = String.Format("{0}{1}{2}", Convert.ToChar(65 + i),j+1<10 ?"0":string.Empty,j+1);
                    rowList.Add(wellName);
                    foreach (String analyteName in myMeasureAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName.Keys)
                    {
                        rowList.Add(myMeasureAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName[analyteName].LedStatusValues[i][j].ToString() );
                        rowList.Add(myMeasureAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName[analyteName].LedValues[i][j].ToString());
                        rowList.Add(myMeasureAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName[analyteName].CalibrationEmissionValues[i][j].ToString());
                        rowList.Add(myMeasureAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName[analyteName].IntialReferenceDeltaValues[i][j].ToString());  
                    }

                    dataGridView.Rows.Add(rowList.ToArray());
                }
        }

        /// <summary>
        /// Adds one row for every tick and well pair, so a 3-tick, 96-well assay gives 288 rows,
        /// ordered by tick and then by well.
        /// </summary>
        private void FillRaw()
        {
            int rn = myMeasureAssay.Plate.RowCount;
            int cn = myMeasureAssay.Plate.ColumnCount;
            int tickn = myMeasureAssay.AssayDataSet.PlateTickDataSets.Count;
            for (int k = 0; k < tickn; k++)
                for (int i = 0; i < rn; i++)
                    for (int j = 0; j < cn; j++)
                    {
                        List<String> rowList = new List<string>();
                        // Ticks are shown numbered from 1, while k counts from 0.
                        rowList.Add((k + 1).ToString());
                        String wellName = String.Format("{0}{1}{2}", Convert.ToChar(65 + i), j + 1 < 10 ? "0" : string.Empty, j + 1);
                        rowList.Add(wellName);

                        // Casting to int drops the fractional seconds before formatting; for
                        // example, 75.8 s is shown as 00:01:15.
                        TimeSpan ts = TimeSpan.FromSeconds((int)myMeasureAssay.AssayDataSet.PlateTickDataSets[k].TimeStamp.TotalSeconds);
                        rowList.Add(ts.ToString());
                        rowList.Add(myMeasureAssay.AssayDataSet.PlateTickDataSets[k].TrayTemperature.ToString("F2"));
                        rowList.Add(myMeasureAssay.AssayDataSet.PlateTickDataSets[k].EnvironmentalTemperature.ToString("F2"));

                        foreach (String analyteName in myMeasureAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName.Keys)
                        {
                            // Per-tick analyte values are flat arrays indexed row-major as i * cn
                            // + j; on a 12-column plate, well B03 (i = 1, j = 2) reads index 14.
                            rowList.Add(myMeasureAssay.AssayDataSet.PlateTickDataSets[k].AnalyteDataSetsByAnalyteName[analyteName].EmissionOnValues[((i * cn) + j)].ToString());
                            rowList.Add(myMeasureAssay.AssayDataSet.PlateTickDataSets[k].AnalyteDataSetsByAnalyteName[analyteName].EmissionOffValues[((i * cn) + j)].ToString());
                            rowList.Add(myMeasureAssay.AssayDataSet.PlateTickDataSets[k].AnalyteDataSetsByAnalyteName[analyteName].ReferenceOnValues[((i * cn) + j)].ToString());
                            rowList.Add(myMeasureAssay.AssayDataSet.PlateTickDataSets[k].AnalyteDataSetsByAnalyteName[analyteName].ReferenceOffValues[((i * cn) + j)].ToString());
                            rowList.Add(myMeasureAssay.AssayDataSet.PlateTickDataSets[k].AnalyteDataSetsByAnalyteName[analyteName].CorrectedEmissionValues[((i * cn) + j)].ToString());
                        }

                        dataGridView.Rows.Add(rowList.ToArray());
                    }
        }

        /// <summary>
        /// Sets up two calculators, one for O2 level and one for pH level, with identical settings
        /// apart from DataType. It then requests their data, and the results arrive in OnO2Data and
        /// OnpHData.
        /// </summary>
        private void FillLevel()
        {
            _calculationService.LoadAssay(myMeasureAssay);
            var o2calc = _calculationService.GetCalculator();
            o2calc.Source = SourceType.OriginalCalibrationValue;
            o2calc.DataType = CalculationType.O2Level;
            o2calc.ErrorType = ErrorType.displaySignalData;
            var phcalc = _calculationService.GetCalculator();
            phcalc.Source = SourceType.OriginalCalibrationValue;
            phcalc.DataType = CalculationType.pHLevel;
            phcalc.ErrorType = ErrorType.displaySignalData;
            // calculating the level of each analyte
            var bkgArray = new List<int>();
            // Background wells are gathered only when the main form's doBackgroundCorrection flag
            // is set; otherwise an empty list is passed along with the false flag.
            if (Program.mf.doBackgroundCorrection)
            {
                foreach (var well in myMeasureAssay.Plate.Wells)
                {
                    // Flattens the well position with the same row-major formula as FillRaw, so
                    // these indices point at the same wells as the per-tick arrays.
                    var wellIndex = well.ColumnIndex + (well.RowIndex * myMeasureAssay.Plate.ColumnCount);
                    if (well.ParentGroup != null && well.ParentGroup.IsBackground)
                        bkgArray.Add(wellIndex);
                }
            }

            o2calc.SetBackgroundWells(Program.mf.doBackgroundCorrection, bkgArray);
            phcalc.SetBackgroundWells(Program.mf.doBackgroundCorrection, bkgArray);

            // Every calculator here gets an empty baseline list, a measurement period of 0 and
            // normalization settings of 1 and null.
            o2calc.SetBaseLineRates(new List<int>());
            phcalc.SetBaseLineRates(new List<int>());
            o2calc.MeasurementPeriod = 0;
            phcalc.MeasurementPeriod = 0;
            o2calc.SetNormalizationRates(1,  null);
            phcalc.SetNormalizationRates(1,  null);

            // The callbacks store the calculated data in the o2data and pHdata fields.
            o2calc.GetData(OnO2Data);
            phcalc.GetData(OnpHData);

        }

        /// <summary>
        /// Shared pattern for every data callback below: on any exception the method returns before
        /// storing. A CalculationWarningException is read but not shown, while any other exception
        /// is passed to ExceptionHelper.ShowException. The field keeps its previous value in both
        /// cases, which is null if no earlier call succeeded.
        /// </summary>
        protected virtual void OnO2Data(ICalculatedData data, Exception exception)
        {
            if (exception != null)
            {
                if (exception is CalculationWarningException) { var e = exception.Message; }
                else ExceptionHelper.ShowException(exception); return;
            }
            // Keeps the O2 level result for later display in the grid.
            o2data = data;
        }

        protected virtual void OnpHData(ICalculatedData data, Exception exception)
        {
            if (exception != null)
            {
                if (exception is CalculationWarningException) { var e = exception.Message; }
                else ExceptionHelper.ShowException(exception); return;
            }
            // Keeps the pH level result for later display in the grid.
            pHdata = data;
        }

        protected virtual void OnOcrData(ICalculatedData data, Exception exception)
        {
            if (exception != null)
            {
                if (exception is CalculationWarningException) { var e = exception.Message; }
                else ExceptionHelper.ShowException(exception); return;
            }
            // Keeps the OCR result for later display in the grid.
            ocrdata = data;
        }

        protected virtual void OnEcarData(ICalculatedData data, Exception exception)
        {
            if (exception != null)
            {
                if (exception is CalculationWarningException) { var e = exception.Message; }
                else ExceptionHelper.ShowException(exception); return;
            }
            // Keeps the ECAR result for later display in the grid.
            ecardata = data;
        }

        protected virtual void OnPerData(ICalculatedData data, Exception exception)
        {
            if (exception != null)
            {
                if (exception is CalculationWarningException) { var e = exception.Message; }
                else ExceptionHelper.ShowException(exception); return;
            }
            // The Proton calculation's result is stored here and shown under the PER column
            // heading.
            perdata = data;
        }

        /// <summary>
        /// Follows the same setup pattern as FillLevel, with three calculators for OCR, ECAR and
        /// Proton. The background wells are built the same way and shared by all three calculators.
        /// </summary>
        private void FillRate()
        {
            // do calculation first
            var ocalc = _calculationService.GetCalculator();
            ocalc.Source = SourceType.OriginalCalibrationValue;
            ocalc.DataType = CalculationType.OCR;
            ocalc.ErrorType = ErrorType.displaySignalData;
            var ecalc = _calculationService.GetCalculator();
            ecalc.Source = SourceType.OriginalCalibrationValue;
            ecalc.DataType = CalculationType.ECAR;
            ecalc.ErrorType = ErrorType.displaySignalData;
            var pcalc = _calculationService.GetCalculator();
            pcalc.Source = SourceType.OriginalCalibrationValue;
            pcalc.DataType = CalculationType.Proton;
            pcalc.ErrorType = ErrorType.displaySignalData;
            // calculating the Ocr, Ecar and Per
            var bkgArray = new List<int>();
            if (Program.mf.doBackgroundCorrection)
            {
                foreach (var well in myMeasureAssay.Plate.Wells)
                {
                    var wellIndex = well.ColumnIndex + (well.RowIndex * myMeasureAssay.Plate.ColumnCount);
                    if (well.ParentGroup != null && well.ParentGroup.IsBackground)
                        bkgArray.Add(wellIndex);
                }
            }
            ocalc.SetBackgroundWells(Program.mf.doBackgroundCorrection, bkgArray);
            ecalc.SetBackgroundWells(Program.mf.doBackgroundCorrection, bkgArray);
            pcalc.SetBackgroundWells(Program.mf.doBackgroundCorrection, bkgArray);
            ocalc.SetBaseLineRates(new List<int>());
            ecalc.SetBaseLineRates(new List<int>());
            pcalc.SetBaseLineRates(new List<int>());
            ocalc.MeasurementPeriod = 0;
            ecalc.MeasurementPeriod = 0;
            pcalc.MeasurementPeriod = 0;
            ocalc.SetNormalizationRates(1,  null);
            ecalc.SetNormalizationRates(1,  null);
            pcalc.SetNormalizationRates(1,  null);

            // Each calculator reports through its own callback, which fills ocrdata, ecardata or
            // perdata.
            ocalc.GetData(OnOcrData);
            ecalc.GetData(OnEcarData);
            pcalc.GetData(OnPerData);
        }

        /// <summary>
        /// Disposes the service before closing, so the finalizer will later find it null.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            (_calculationService as IDisposable)?.Dispose();
            _calculationService = null;
            Close();
        }

        /// <summary>
        /// Any tab switch rebuilds both the columns and the rows from scratch for the newly
        /// selected layout.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillGrid();
            
        }
    }
}
