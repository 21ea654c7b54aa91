namespace Test.TestBase
{
    /// <summary>What a test's run thread is started with: the loop it runs and the number of loops.</summary>
    public class DoTestInfo
    {
        public DoTestInfo(int loop, int numLoops)
        {
            Loop = loop;
            NumLoops = numLoops;
        }

        public int Loop { get; private set; }

        public int NumLoops { get; private set; }
    }
}
