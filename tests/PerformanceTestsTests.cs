/*
 * Exercises PerformanceTests through its return values and console output. Tests that print run
 * inside CaptureConsole, which buffers Console.Out, and the counting test passes a lambda that
 * tallies its own calls.
 */
using System;
using System.IO;
using Base36Id;
using Xunit;

namespace Base36IdTestConsole.Tests
{
    /// <summary>
    /// Every test that captures Console.Out stays in this class, since xunit runs classes in parallel.
    /// </summary>
    public class PerformanceTestsTests
    {
        private readonly PerformanceTests _perfTests = new PerformanceTests();

        /// <summary>
        /// Swaps Console.Out for a buffer while the action runs. The finally block puts the
        /// original writer back even if the action throws, so later output is not lost.
        /// </summary>
        private static string CaptureConsole(Action action)
        {
            TextWriter original = Console.Out;
            StringWriter writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(original);
            }
            return writer.ToString();
        }

        [Fact]
        public void OneSecondGenerationTestReturnsParsableId()
        {
            string last = null;
            // last is assigned inside the lambda, so it is read only after CaptureConsole returns.
            // Parse skips any dashes, and ToString rebuilds the form without them.
            string output = CaptureConsole(() => last = _perfTests.RunOneSecondGenerationTest());
            Assert.Equal(last.Replace("-", ""), IdGenerator.Parse(last).ToString());
            Assert.Contains(last, output);
            Assert.Contains("Generated ", output);
        }

        [Fact]
        public void RunTestsPrintsFourSortLines()
        {
            string output = CaptureConsole(() => _perfTests.RunTests(1000));
            Assert.Contains(" String compare: Sorted 1,000 in", output);
            Assert.Contains("Ordinal compare: Sorted 1,000 in", output);
            Assert.Contains("  Int64 compare: Sorted 1,000 in", output);
            Assert.Contains("   Guid compare: Sorted 1,000 in", output);
        }

        [Fact]
        public void TimedAndIterationTestsCountRuns()
        {
            long runs = 0;
            // runs counts the lambda's calls, so it shows how often each method invoked it.
            _perfTests.RunTimedTest(() => runs++, 7);
            Assert.Equal(7, runs);
            runs = 0;
            long count = _perfTests.RunIterationTest(() => runs++, TimeSpan.FromMilliseconds(50));
            Assert.Equal(runs, count);
            Assert.True(count > 0);
        }
    }
}
