using System;

namespace XFE.Infrastructure.Events
{
    /// <summary>
    /// A test's (or, with an empty Id, the test list's) status: a value (the number of tests of a list, or of
    /// failures at its end), or for a wait the time remaining as H:M:S, the time waited and the whole wait.
    /// </summary>
    public class TestStatusChange
    {
        public TestStatusChange(Guid id, TestStatusChangeEventType status, int value)
        {
            Id = id;
            Status = status;
            Value = value;
        }

        public TestStatusChange(Guid id, TestStatusChangeEventType status, string remainingTime, TimeSpan waitTimeDone, TimeSpan totalWaitTime)
        {
            Id = id;
            Status = status;
            RemainingTime = remainingTime;
            WaitTimeDone = waitTimeDone;
            TotalWaitTime = totalWaitTime;
        }

        public Guid Id { get; private set; }

        public TestStatusChangeEventType Status { get; private set; }

        public int Value { get; private set; }

        public string RemainingTime { get; private set; }

        public TimeSpan WaitTimeDone { get; private set; }

        public TimeSpan TotalWaitTime { get; private set; }
    }
}
