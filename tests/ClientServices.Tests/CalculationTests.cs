/*
 * Tests the assay calculation service against the synthetic assay that TestAssays.Make builds,
 * whose O2 and pH levels fall linearly so every expected level and rate can be worked out by hand.
 * Calculate loads an assay, applies a neutral setup, lets a test change one setting, then runs
 * GetData and rethrows any error it reports. The neutral setup uses original calibration values,
 * no background wells, no baseline and a normalization of 1. Each test builds a fresh assay, so a
 * change made to one assay never reaches another test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using XFE.Client.Services;
using XFE.Infrastructure.Exceptions;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace ClientServices.Tests
{
    public class CalculationTests
    {
        /// <summary>
        /// A well whose pO2 falls by s mmHg per minute should give an OCR of s times this product,
        /// with KVolume 2 from the test assay.
        /// </summary>
        private const double OcrPerMmHgPerMinute = AssayCalculations.O2Solubility * TestAssays.KVolume;

        private static ICalculatedData Calculate(XfeAssay assay, CalculationType type, Action<IAssayCalculator> options = null)
        {
            var service = Services.Get<IAssayCalculationService>();
            service.LoadAssay(assay);
            IAssayCalculator calculator = service.GetCalculator();
            calculator.Source = SourceType.OriginalCalibrationValue;
            calculator.DataType = type;
            calculator.ErrorType = ErrorType.displaySignalData;
            calculator.SetBackgroundWells(false, new List<int>());
            calculator.SetBaseLineRates(new List<int>());
            calculator.SetNormalizationRates(1, null);
            // The options run after the neutral settings, so whatever a test sets here replaces
            // the matching default.
            options?.Invoke(calculator);
            ICalculatedData result = null;
            Exception error = null;
            // The test reads result and error right after GetData returns, so the callback must
            // have run by then.
            calculator.GetData((data, exception) => { result = data; error = exception; });
            // Rethrowing turns a reported warning into an exception, which is what lets a test
            // check it with Assert.Throws.
            if (error != null)
                throw error;
            return result;
        }

        [Fact]
        public void RatesAreComputedFromTheLevels()
        {
            XfeAssay assay = TestAssays.Make();
            ICalculatedData o2 = Calculate(assay, CalculationType.O2Level);
            Assert.Equal(AssayCalculations.CalibrantpO2(assay), o2.DataMatrix[0][0].Data2, 6);
            // Well 1 falls 4 mmHg per minute, and tick 5 is 5 minutes in, so its level is the
            // calibrant pO2 minus 20.
            Assert.Equal(AssayCalculations.CalibrantpO2(assay) - 4 * 5, o2.DataMatrix[1][5].Data2, 6);
            // At tick 5 the pH has fallen 0.01 per minute for 5 minutes: 7.4 - 0.05 = 7.35.
            Assert.Equal(7.4 - 0.05, Calculate(assay, CalculationType.pHLevel).DataMatrix[2][5].Data2, 6);

            ICalculatedData ocr = Calculate(assay, CalculationType.OCR);
            // Each well's second rate is rounded to 6 places before the sequences are compared,
            // because sequence equality takes no precision.
            Assert.Equal(new[] { 2, 4, 1, 0 }.Select(slope => slope * OcrPerMmHgPerMinute), ocr.DataMatrix.Select(well => Math.Round(well[1].Data2, 6)));
            Assert.Equal(new[] { 1, 2 }, ocr.DataMatrix[0].Select(p => p.MeasurementPeriod));
            // The rate spans cover ticks 0 to 2 and 3 to 5, whose midpoints are 1.0 and 4.0
            // minutes.
            Assert.Equal(new[] { 1.0, 4.0 }, ocr.DataMatrix[0].Select(p => p.Data1));
            // A pH fall of 0.01 per minute is 10 mpH per minute.
            Assert.Equal(10, Calculate(assay, CalculationType.ECAR).DataMatrix[3][0].Data2, 6);
            // PER: ECAR 10 mpH/min x buffer factor 2.5 mM/pH (the registered TabMultiplierComputation) x 2 uL.
            Assert.Equal(50, Calculate(assay, CalculationType.Proton).DataMatrix[3][0].Data2, 6);
        }

        [Fact]
        public void BackgroundBaselineNormalizationAndPeriodShapeTheRates()
        {
            XfeAssay assay = TestAssays.Make();
            // Well 2 (slope 1) becomes the background, so well 0 gives 2 - 1 = 1 and well 3 gives
            // 0 - 1 = -1, in units of the OCR constant.
            ICalculatedData corrected = Calculate(assay, CalculationType.OCR, c => c.SetBackgroundWells(true, new List<int> { 2 }));
            Assert.Equal(1 * OcrPerMmHgPerMinute, corrected.DataMatrix[0][0].Data2, 6);
            Assert.Equal(-1 * OcrPerMmHgPerMinute, corrected.DataMatrix[3][0].Data2, 6);

            ICalculatedData levels = Calculate(assay, CalculationType.O2Level, c => c.SetBackgroundWells(true, new List<int> { 2 }));
            Assert.Equal(AssayCalculations.CalibrantpO2(assay) - 1 * 5, levels.DataMatrix[0][5].Data2, 6);

            ICalculatedData baseline = Calculate(assay, CalculationType.OCR, c => c.SetBaseLineRates(new List<int> { 1 }));
            // Well 1's slope is the same in both periods, so its period-2 rate is 100 percent of
            // its period-1 baseline.
            Assert.Equal(100, baseline.DataMatrix[1][1].Data2, 6);

            ICalculatedData normalized = Calculate(assay, CalculationType.OCR, c => c.SetNormalizationRates(1000, new List<double> { 4, 4, 4, 0 }));
            // Each rate is multiplied by 1000 and divided by its well's value: 2 x constant x 1000
            // / 4 for well 0. Well 3 has a value of 0, which gives NaN.
            Assert.Equal(2 * OcrPerMmHgPerMinute * 1000 / 4, normalized.DataMatrix[0][0].Data2, 6);
            Assert.True(double.IsNaN(normalized.DataMatrix[3][0].Data2));

            // Asking for period 2 leaves one rate point per well.
            ICalculatedData second = Calculate(assay, CalculationType.OCR, c => c.MeasurementPeriod = 2);
            Assert.Equal(2, second.DataMatrix[0].Single().MeasurementPeriod);
        }

        [Fact]
        public void AnAnalyteWithoutCalibrationGivesAWarningAndUnusableReadingsNoLevel()
        {
            XfeAssay assay = TestAssays.Make();
            // Zeroing well 0's corrected O2 emission at tick 1 leaves no level at that point. The
            // rate over ticks 0 to 2 still comes out at the full slope of 2.
            assay.AssayDataSet.PlateTickDataSets[1].AnalyteDataSetsByAnalyteName["O2"].CorrectedEmissionValues[0] = 0;
            ICalculatedData o2 = Calculate(assay, CalculationType.O2Level);
            Assert.True(double.IsNaN(o2.DataMatrix[0][1].Data2));
            Assert.Equal(2 * OcrPerMmHgPerMinute, Calculate(assay, CalculationType.OCR).DataMatrix[0][0].Data2, 6);

            assay.AssayDataSet.AnalyteCalibrationsByAnalyteName.Remove("pH");
            // With no pH calibration, ECAR reports a CalculationWarningException and produces no
            // rates.
            Assert.Throws<CalculationWarningException>(() => Calculate(assay, CalculationType.ECAR));
        }

        [Fact]
        public void TheRunViewGetsTheRatesOfTheChannelsAskedFor()
        {
            ICalculatedResult wells = new CalculatedResult(), groups = new CalculatedResult();
            // The list { 1 } selects well index 1, whose slope of 4 shows up in the second rate
            // point. The group result stays empty.
            Services.Get<IRunTimeCalculator>().Calculate(TestAssays.Make(), CalculationType.OCR, ref wells, ref groups, true, new List<int> { 1 });

            Assert.Equal(1, wells.DataMatrix.Single()[0].SeriesID);
            Assert.Equal(4 * OcrPerMmHgPerMinute, wells.DataMatrix.Single()[1].Data2, 6);
            Assert.Empty(groups.DataMatrix);
        }
    }
}
