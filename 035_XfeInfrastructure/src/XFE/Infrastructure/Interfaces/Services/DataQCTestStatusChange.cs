using System;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>A new status of a data-QC test on an assay; a Completed status carries the test's results.</summary>
    public class DataQCTestStatusChange
    {
        public DataQCTestStatusChange(Guid testId, string assayName, DataQCTestStatusChangeEventType status, IDataQCTestResult results, string description)
        {
            TestId = testId;
            AssayName = assayName;
            Status = status;
            Results = results;
            Description = description;
        }

        public Guid TestId { get; private set; }
        public string AssayName { get; private set; }
        public DataQCTestStatusChangeEventType Status { get; private set; }
        public IDataQCTestResult Results { get; private set; }
        public string Description { get; private set; }
    }
}
