/*
 * Runs a user-guided probe-cleaning routine with a cleaning plate. OnImportsSatisfied sets the
 * catalog metadata, InitializeTest builds three minute-valued parameters, and ResetTest recomputes
 * Duration from them. DoTest clears any cartridge, loads the plate, and accepts it only if its
 * barcode type matches the instrument's wells per analyte. It then soaks, mixes and soaks on the Z
 * axis and ejects the plate. _position is a step counter passed with _range to every motion call,
 * and only ResetTest sets it back to 1. _plateLoaded tells TestAbortTask whether a plate may still
 * be on the tray.
 */
using System;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Instrument;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Helpers;

using System.ComponentModel.Composition;
using XFE.Infrastructure.Events;
using Test.TestBase;
using XFE.Client.Domain;


namespace ProbesCleaner
{
    [Export(typeof(ITestInterface))]
    [ExportOrderMap("MaintainanceTest0")]
    public class ProbesCleaner : XFETestBase, ITestInterface, IPartImportsSatisfiedNotification
    {
        /// <summary>
        /// Only used to seed the parameter values; DoTest reads the times from TestParameters
        /// instead.
        /// </summary>
        private int _initialWaitTime;
        private int _mixTime;
        private int _finalWaitTime;
        /// <summary>
        /// Set before LoadPlate is called, so an abort during loading still prompts for plate
        /// removal.
        /// </summary>
        private bool _plateLoaded = false;
        private int _position;
        private int _range;

        public void OnImportsSatisfied()
        {
            Id = new Guid("{8C8F792F-6D1D-4DB6-9F06-208637A05C19}");
            Version = 1.5;
            Name = "Probe Cleaner";
            Description = "This will run the cleaning protocol.";
            MandatorySuccess = false;
            Priority = 25.0;
            Type = "MAINTENANCE";
            NeedUser = true;
            InstrumentList.Add(InstrumentDescriptor.xfe24c);
            InstrumentList.Add(InstrumentDescriptor.xfe8);
            InstrumentList.Add(InstrumentDescriptor.xfe8Back);
            InstrumentList.Add(InstrumentDescriptor.xfe8E);
            InstrumentList.Add(InstrumentDescriptor.xfe96);
            InstrumentList.Add(InstrumentDescriptor.xfe24);
            InstrumentList.Add(InstrumentDescriptor.xfe96p);
            Released = false;
            // Default of 12 minutes equals the default parameter times of 5 + 5 + 2.
            Duration = TimeSpan.FromMinutes(12.0);
        }

        public override void ResetTest()
        {
            _position = 1;
            _range = 6;
            base.ResetTest();
            // Before InitializeTest has filled the list it is empty, so the current Duration is
            // kept.
            if (TestParameters.Count <= 0)
                return;
            // Sums the three parameters, e.g. 5 + 5 + 2 = 12 minutes; each Value must unbox as an
            // int.
            Duration = TimeSpan.FromMinutes((int)this.TestParameters[0].Value) + TimeSpan.FromMinutes((int)this.TestParameters[1].Value) + TimeSpan.FromMinutes((int)this.TestParameters[2].Value);
        }

        public override void InitializeTest(XFE.Infrastructure.Instrument.Controller.IInstrumentController Controller, bool FromUtility)
        {
            // Guard keeps a second call from clearing parameters the user may have edited.
            if (Initialized)
                return;
            base.InitializeTest(Controller, FromUtility);
            _initialWaitTime = 5;
            _mixTime = 5;
            _finalWaitTime = 2;
            TestParameters.Clear();
            TestParameter testParameter1 = new TestParameter("InitialWaitTime", _initialWaitTime, 5, 1, 20, "min", false);
            TestParameter testParameter2 = new TestParameter("MixTime", _mixTime, 5, 1, 20, "min", false);
            TestParameter testParameter3 = new TestParameter("FinalWaitTime", _finalWaitTime, 2, 1, 20, "min", false);
            // Add order fixes the indices 0, 1 and 2 that ResetTest and DoTest read for initial
            // wait, mix and final wait.
            TestParameters.Add(testParameter1);
            TestParameters.Add(testParameter2);
            TestParameters.Add(testParameter3);
            Duration = TimeSpan.FromMinutes(12.0);
        }

        public override void DoTest(object Data)
        {
            // Each helper here follows one pattern: a true return ends DoTest at once, without
            // calling CompleteTest.
            if (this.BeginTest(true))
                return;
            this._plateLoaded = false;
            try
            {
                // The cartridge prompt appears only when the controller reports a cartridge.
                if (this.Controller.CartridgeDetected && this.UnloadCartridge(0, 1, "Please remove the plate and cartridge from the thermal tray. Press OK when it is done.", true, true, ClientAttentionRequest.RemoveCartridge, false, true))
                    return;
                if (this.GoTo(MotorAxis.X, MotorPosition.Load, this._position, this._range, true))
                    return;
                // Repeats load and barcode check until an accepted plate is read; each pass
                // advances _position again.
                while (true)
                {
                    this._plateLoaded = true;
                    if (this.LoadPlate(this._position, this._range, "Please put the cleaning plate on the tray. Press OK to Continue.", ClientAttentionRequest.LoadPlate))
                        return;
                    ++this._position;
                    if (this.GoTo(MotorAxis.X, MotorPosition.Barcode, this._position, this._range, true))
                        return;
                    // An empty plate type is treated as a failed barcode read.
                    string plateType = this.Controller.ControllerBarcode.GetPlateType((string)null);
                    if (plateType.Length == 0)
                    {
                        this.Controller.WaitForUserAction("No plate barcode decoded.", false, ClientAttentionRequest.ErrorReadingPlateBarcode, "", true);
                        // A false return (move succeeded) retries the load, while a true return
                        // ends the test.
                        if (!this.GoTo(MotorAxis.X, MotorPosition.Load, this._position, this._range, true))
                            continue;
                        return;
                    }
                    // flag marks a wrong plate: 8 wells needs type D, 96 needs E, 24 needs G, and
                    // any other well count accepts every type.
                    bool flag = false;
                    if (this.Controller.ControllerEO.NumWellsPerAnalyte == 8)
                    {
                        if (plateType != "D")
                            flag = true;
                    }
                    else if (this.Controller.ControllerEO.NumWellsPerAnalyte == 96)
                    {
                        if (plateType != "E")
                            flag = true;
                    }
                    else if (this.Controller.ControllerEO.NumWellsPerAnalyte == 24 && plateType != "G")
                        flag = true;
                    if (!flag)
                        break;
                    this.Controller.WaitForUserAction("This is not a cleaning plate.", false, ClientAttentionRequest.PlateNotSupported, "", true);
                    if (this.GoTo(MotorAxis.X, MotorPosition.Load, this._position, this._range, true))
                        return;
                }
                // Reached only through the break for an accepted plate.
                if (this.GoTo(MotorAxis.X, MotorPosition.Measure, this._position, this._range, true))
                    return;
                ++this._position;
                if (this.GoTo(MotorAxis.Z, MotorPosition.Measure, this._position, this._range, true))
                    return;
                // Soaks for InitialWaitTime (parameter 0) at the Z Measure position.
                if (this.WaitFor(TimeSpan.FromMinutes((int)this.TestParameters[0].Value), 1000, 1000))
                    return;
                ++this._position;
                // Mixes at BottomMix for MixTime (parameter 1), then returns to Measure to wait
                // for FinalWaitTime (parameter 2).
                if (this.GoTo(MotorAxis.Z, MotorPosition.BottomMix, this._position, this._range, true))
                    return;
                if (this.MixFor(TimeSpan.FromMinutes((int)this.TestParameters[1].Value), 1000, 1000))
                    return;
                ++this._position;
                if (this.GoTo(MotorAxis.Z, MotorPosition.Measure, this._position, this._range, true))
                    return;
                if (this.WaitFor(TimeSpan.FromMinutes((int)this.TestParameters[2].Value), 1000, 1000))
                    return;
                ++this._position;
                // Homes Z before the eject, so the plate is taken out with the probes up.
                if (this.GoTo(MotorAxis.Z, MotorPosition.Home, this._position, this._range, true))
                    return;
                ++this._position;
                if (this.EjectPlate(this._position, this._range, "Please remove the cleaning plate from the tray.", ClientAttentionRequest.RemovePlate))
                    return;
            }
            catch (System.Exception)
            {
                // Any exception is reported as Failed, and the return skips the plain CompleteTest
                // below.
                CompleteTest(TestResult.Failed, "Exception during Test preparation");
                return;
            }
            this.CompleteTest();
        }

        public override void TestAbortTask()
        {
            // Agitation is turned off before the base abort runs, in case the abort came during
            // MixFor.
            if (this.Controller.ControllerMotor.AgitateStatus)
                this.Controller.ControllerMotor.AgitateStatus = false;
            base.TestAbortTask();
            // Outside the utility, the X axis moves to Load for manual removal and back Home after
            // the user confirms. From the utility, only a message is shown.
            if (!this.RunningFromUtility)
            {
                // No plate was ever loaded, so there is nothing to remove.
                if (!this._plateLoaded)
                    return;
                this.Controller.ControllerMotor.XMotorPosition = MotorPosition.Load;
                this.Controller.WaitForUserAction("Please remove the cleaning plate from the tray.", false, ClientAttentionRequest.RemovePlate, "", true);
                this.Controller.ControllerMotor.XMotorPosition = MotorPosition.Home;
            }
            else
                this.DialogService.ShowMessage("It is possible that a cleaning plate was left in the instrument. Please go to the Motor Tab and do the necessary actions to remove it.", "OK");
        }

        public override TestResult AnalyzeTestResults()
        {
            // No measurement is taken, so a finished run always counts as Passed.
            return TestResult.Passed;
        }

        public override string GetResultDescription()
        {
            // Any started state, including failed or aborted runs, is reported as "Cleaning
            // completed".
            if (Result == TestResult.NotStarted)
                return "Test Not Started.";
            return "Cleaning completed";
        }
    }
}
