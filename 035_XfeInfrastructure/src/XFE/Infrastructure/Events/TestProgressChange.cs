/*
 * A progress report from a test: the name of the current step, Position out of Range (for example
 * 3 of 10), and a status flag. The values are fixed at construction, so each report is a new
 * object.
 */
using System;

namespace XFE.Infrastructure.Events
{
    /// <summary>A test's progress: the step it is doing, at Position of Range.</summary>
    public class TestProgressChange
    {
        public TestProgressChange(Guid testId, string actionName, int position, int range, bool status)
        {
            TestId = testId;
            ActionName = actionName;
            Position = position;
            Range = range;
            Status = status;
        }

        public Guid TestId { get; private set; }

        public string ActionName { get; private set; }

        public int Position { get; private set; }

        public int Range { get; private set; }

        public bool Status { get; private set; }
    }
}
