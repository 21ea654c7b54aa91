using System;
using System.Collections.Generic;
using XFE.Infrastructure.Interfaces;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>
    /// Runs the data-QC tests on an assay one after another (their status comes as DataQCTestStatusChanged events)
    /// and exports their results as the QC report (.xlsx).
    /// </summary>
    public interface IDataQCTestServiceProviderInterface
    {
        bool RunningTests { get; }
        string CurrentAssayName { get; set; }

        List<IDataQCTestInterface> GetAvailableTests(IXfeAssay Assay);
        void RunAllTest(IXfeAssay Assay, IDataQCCalculator Calculator, IDataQCCalculator CalculatorNormalized, IDataQCCalculator CalculatorNOBckgrndCorr, bool UseNormalization);
        bool StartMultipleTest(IXfeAssay Assay, IDataQCCalculator Calculator, IDataQCCalculator CalculatorNormalized, IDataQCCalculator CalculatorNOBckgrndCorr, List<Guid> TestGuids, bool UseNormalization);
        void AbortMultipleTest(bool AllTests = true);
        void SaveTestsConfiguration();
        void LoadTestsConfiguration();
        void ExportDataQC(string outfile, IXfeAssay Assay, Dictionary<string, IDataQCTestResult> TestResults, bool UseNormalization);
    }
}
