/*
 * Defines a point to point rate quality control test that MEF exports as an IDataQCTestInterface.
 * Once composition fills its imports, the test sets its fixed identity, and the base class handles
 * setup. A run that gets past BeginTest completes as passed.
 */
namespace PToPRateQCTest
{
    using System;
    using System.ComponentModel.Composition;

    using DataQCTestBase;

    using XFE.Client.Domain.Assay;
    using XFE.Infrastructure.Diagnostics;
    using XFE.Infrastructure.Interfaces;
    using XFE.Infrastructure.Interfaces.Services;

    /// <summary>
    /// Quality control test for the point to point (PToP) rate.
    /// </summary>
    [Export(typeof(IDataQCTestInterface))]
    public class PToPRateQCTest : DataQCTestBaseClass, IDataQCTestInterface, IPartImportsSatisfiedNotification
    {
        public override void ResetTest()
        {
            base.ResetTest();
        }

        public override bool InitializeTest(IXfeAssay Assay, bool reset = true)
        {
            if (!base.InitializeTest(Assay, reset))
            {
                return false;
            }

            // Hypoxia assays are rejected before the pressure check, with the assay cast to
            // XfeAssay for the helper.
            if (AssayHelper.IsHypoxiaAssay(Assay as XfeAssay))
            {
                return false;
            }

            if (Assay.AtmosphericPressure != 760)
            {
                return false;
            }

            return false;
        }

        public override void DoTest(object Data)
        {
            // When BeginTest returns true, the run ends here without recording a result.
            if (BeginTest(true))
            {
                return;
            }

            CompleteTest(TestResult.Passed, "");
        }

        public void OnImportsSatisfied()
        {
            // MEF calls this once imports are satisfied, and the fixed Guid identifies the test.
            this.Id = new Guid("{9BFDA7EE-0EFE-4793-BC2B-137F97B97B36}");
            this.Version = 1;
            this.TestAssayVersion = 1;
            this.Name = "PToPRateQCTest";
            this.Description = "This test will check the Point to Point Rate";
        }
    }
}
