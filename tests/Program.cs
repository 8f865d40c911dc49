using System.Threading;

namespace nwpProfiler.Tests
{
    /// <summary>
    /// The tests' entry point, in place of the one xunit generates. After the run xunit queues a
    /// one-second watch for foreground threads on the thread pool; when Mono shuts down while
    /// that thread is still creating its timer, the runtime aborts. A short wait lets it start.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            int result = Xunit.Runner.InProc.SystemConsole.ConsoleRunner.Run(args).GetAwaiter().GetResult();
            Thread.Sleep(300);
            return result;
        }
    }
}
