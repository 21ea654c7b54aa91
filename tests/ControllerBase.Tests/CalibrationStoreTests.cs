/*
 * Tests the calibration store, which holds one record per analyte. It is created for O2 and pH,
 * with 24 as both size arguments. A new test instance means a new store, so no flags carry over
 * between tests. An analyte counts as calibrated only when its record has both the LED and the
 * dark flag set. Reset clears the data but keeps the records.
 */
using System.Collections.Generic;
using XFE.Client.Domain;
using XFECore;
using Xunit;

namespace ControllerBase.Tests
{
    /// <summary>The per-analyte calibration store the controller fills while calibrating and reads while measuring.</summary>
    public class CalibrationStoreTests
    {
        private readonly CXFECalibration store = new CXFECalibration(new List<string> { "O2", "pH" }, 24, 24);

        private CXFECalibrationData Calibrated(string analyte)
        {
            // 30000 is the emission target the tests read back. Both flags are set so the record
            // counts as fully calibrated.
            return new CXFECalibrationData(analyte, 24, 24, 30000, 500) { LEDCalibrationDone = true, DarkCalibrationDone = true };
        }

        [Fact]
        public void AnalyteIsCalibratedOnceBothLedAndDarkCalibrationsAreDone()
        {
            Assert.False(store.GetCalibrationDone("O2"));
            store.SetCalibrationData(Calibrated("O2"));

            Assert.True(store.GetCalibrationDone("O2"));
            Assert.Equal(30000, store.GetCalibrationData("O2").EmissionTarget);
            Assert.False(store.GetCalibrationDone("pH"));
        }

        [Fact]
        public void ResetFlagsClearsOnlyTheNamedAnalytesAndResetDropsAllData()
        {
            store.SetCalibrationData(Calibrated("O2"));
            store.SetCalibrationData(Calibrated("pH"));

            // Per these checks, the flags true, false clear only the dark calibration of the named
            // analytes. O2 is left as it was.
            store.ResetFlags(new List<string> { "pH" }, true, false);
            Assert.True(store.GetCalibrationDone("O2"));
            Assert.False(store.GetCalibrationData("pH").DarkCalibrationDone);
            Assert.True(store.GetCalibrationData("pH").LEDCalibrationDone);

            store.Reset();
            Assert.False(store.GetCalibrationDone("O2"));
            // After Reset the O2 record can still be read, but its target is 0 and its flags are
            // cleared.
            Assert.Equal(0, store.GetCalibrationData("O2").EmissionTarget);
        }

        [Fact]
        public void UnknownAnalyteHasNoData()
        {
            Assert.False(store.DataExist("CO2"));
            // An analyte the store was not created with reports no data, and reading it throws
            // DataDoesNotExistException.
            Assert.Throws<DataDoesNotExistException>(() => store.GetCalibrationData("CO2"));
        }
    }
}
