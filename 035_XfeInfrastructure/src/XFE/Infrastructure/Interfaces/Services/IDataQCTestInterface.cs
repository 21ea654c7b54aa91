using System;
using System.Xml;
using XFE.Infrastructure.Diagnostics;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>
    /// A data-QC test: it checks the data of a finished assay and reports per-well results. The plug-ins in the
    /// DataQCTests folder export it; DataQCTestServiceProvider runs them one after another.
    /// </summary>
    public interface IDataQCTestInterface
    {
        Guid Id { get; }
        string TestName { get; }
        IDataQCCalculator Calculator { set; }
        IDataQCCalculator CalculatorNorm { set; }
        IDataQCCalculator CalculatorNoCorr { set; }
        bool UseNormalization { get; set; }

        /// <summary>True when the test applies to the assay; reset clears the results of an earlier run.</summary>
        bool InitializeTest(IXfeAssay assay, bool reset = true);
        bool StartTest();
        void AbortTest();
        void CompleteTest(TestResult TResult = TestResult.Passed, string RDescription = "");

        void SaveConfiguration(XmlDocument xmlDoc, XmlNode rootNode);
        void LoadConfiguration(XmlNodeList testNodes);
    }
}
