/*
 * Checks the assay helpers that total a protocol's duration, strip its disabled steps and verify
 * an assay against the installed instruments. EightWellAssay builds one XFe8 assay with a
 * calibration, a measurement, an injection on port A and a disabled 30-minute wait, and each test
 * works on a fresh copy of it. The local locator knows only the XFe8, so any other instrument id
 * is not found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Client.Domain.Assay.Protocol.Commands;
using XFE.Infrastructure;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XfeInstruments;
using Xunit;

namespace ClientServices.Tests
{
    /// <summary>What the touchscreen's protocol and summary screens check before a run: duration, steps left out, the assay's fit.</summary>
    public class AssayCheckTests
    {
        private static XfeAssay EightWellAssay()
        {
            var assay = (XfeAssay)new XFe8().CreateAssay();
            assay.Instrument = AppAndInstrumentLocator.AlretorGuid;
            assay.Protocol.Instructions.Add(new CalibrationInstruction { Position = 1, InstructionName = "Calibrate" });
            // Each measurement loop lasts 3 + 2 + 3 = 8 minutes of mix, wait and measure. The
            // injection sets no wait, so each of its loops lasts 3 + 3 = 6 minutes.
            assay.Protocol.Instructions.Add(new MeasurementInstruction
            {
                Position = 2, InstructionName = "Basal", LoopCount = 3, MixTime = TimeSpan.FromMinutes(3), WaitTime = TimeSpan.FromMinutes(2), MeasureTime = TimeSpan.FromMinutes(3)
            });
            var injection = new InjectionInstruction { Position = 3, InstructionName = "Oligomycin", LoopCount = 2, MixTime = TimeSpan.FromMinutes(3), MeasureTime = TimeSpan.FromMinutes(3) };
            injection.AssociatedPorts.Add(PortLocations.A);
            assay.Protocol.Instructions.Add(injection);
            // Because this step is disabled, its 30 minutes are left out of the assay total and
            // CleanupAssay removes it.
            var custom = new CustomCycleInstruction { Position = 4, InstructionName = "Wait", IsEnabled = false };
            custom.InstrumentCommands.Add(new WaitCommand { Duration = TimeSpan.FromMinutes(30) });
            assay.Protocol.Instructions.Add(custom);
            return assay;
        }

        [Fact]
        public void AnAssayRunsItsEnabledStepsAndIsCleanedOfTheOthersBeforeItStarts()
        {
            XfeAssay assay = EightWellAssay();

            // A single step's own duration counts even when the step is disabled.
            Assert.Equal(TimeSpan.FromMinutes(30), AssayHelper.GetTotalDuration(assay.Protocol.Instructions[3]));
            // 3 loops × 8 + 2 loops × 6 = 36 minutes: the calibration adds nothing and the
            // disabled wait is skipped.
            Assert.Equal(TimeSpan.FromMinutes(3 * 8 + 2 * 6), AssayHelper.GetAssayTotalTimeDuration(assay));
            AssayHelper.CleanupAssay(assay);
            Assert.Equal(new[] { 1, 2, 3 }, assay.Protocol.Instructions.Select(i => i.Position));
            // Removing the disabled step leaves positions 1 to 3 and the same 36 minutes.
            Assert.Equal(TimeSpan.FromMinutes(36), AssayHelper.GetAssayTotalTimeDuration(assay));
        }

        [Fact]
        public void AnAssayIsRefusedForAnotherInstrumentNoMeasurementAPortlessOrARepeatedInjection()
        {
            var locator = new Locator();
            List<string> errors, warnings;
            // The unchanged assay gives no errors; warnings are not checked.
            AssayHelper.VerifyAssay(locator, null, EightWellAssay(), out errors, out warnings);
            Assert.Empty(errors);

            XfeAssay unknown = EightWellAssay();
            unknown.Instrument = Guid.NewGuid();
            AssayHelper.VerifyAssay(locator, null, unknown, out errors, out warnings);
            Assert.Equal(new[] { "The instrument type of the assay is not installed." }, errors);

            XfeAssay broken = EightWellAssay();
            // Each fault adds its own error, in the order asserted: the well count; no measurement
            // once both loop counts are zero; the portless FCCP injection; and port A injected
            // again by Rotenone.
            broken.Plate.Wells.RemoveAt(0);
            ((MeasurementPeriod)broken.Protocol.Instructions[1]).LoopCount = 0;
            ((InjectionInstruction)broken.Protocol.Instructions[2]).LoopCount = 0;
            var portless = new InjectionInstruction { Position = 5, InstructionName = "FCCP" };
            var again = new InjectionInstruction { Position = 6, InstructionName = "Rotenone" };
            again.AssociatedPorts.Add(PortLocations.A);
            broken.Protocol.Instructions.Add(portless);
            broken.Protocol.Instructions.Add(again);
            AssayHelper.VerifyAssay(locator, null, broken, out errors, out warnings);
            Assert.Equal(new[] { "The plate has 7 wells; the XFe8 reads 8.", "The protocol has no measurement.", "Injection FCCP has no port.", "Port A is injected twice." }, errors);
        }

        private class Locator : IAppAndInstrumentLocator
        {
            private readonly IInstrumentType eightWells = new XFe8();
            public IEnumerable<IInstrumentType> Instruments => new[] { eightWells };
            /// <summary>
            /// An unknown id yields null, and VerifyAssay then reports the instrument type as not
            /// installed.
            /// </summary>
            public IInstrumentType GetInstrument(Guid instrumentId) => Instruments.FirstOrDefault(i => i.InstrumentId == instrumentId);
            public IInstrumentController GetController(string controllerName) => null;
            public IEnumerable<IDataQCTestInterface> DataQCTests => Enumerable.Empty<IDataQCTestInterface>();
            public IDataQCTestInterface GetDataQCTest(Guid testId) => null;
            public IEnumerable<ITestInterface> Tests => Enumerable.Empty<ITestInterface>();
            public ITestInterface GetTest(Guid testId) => null;
        }
    }
}
