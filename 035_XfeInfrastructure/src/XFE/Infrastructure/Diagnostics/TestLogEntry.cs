using System;

namespace XFE.Infrastructure.Diagnostics
{
    /// <summary>One line of the test log: a test run, its result and when it started and ended.</summary>
    public class TestLogEntry
    {
        public DateTime TimeStamp { get; set; }

        public string TestName { get; set; }

        public TestResult Result { get; set; }

        public string ResultDescription { get; set; }

        public DateTime EndTime { get; set; }
    }
}
