namespace XFE.Infrastructure.Events
{
    /// <summary>A loop of a protocol step: the current count and the number of iterations.</summary>
    public class CControllerLoopStatus
    {
        public CControllerLoopStatus(int counter, int iterations)
        {
            Counter = counter;
            Iterations = iterations;
        }

        public int Counter { get; private set; }

        public int Iterations { get; set; }

        public void IncrementLoopCount()
        {
            Counter++;
        }
    }
}
