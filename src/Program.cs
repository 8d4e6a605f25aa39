/*
 * Console entry point that prints the generator's InServiceDate and runs the one-second generation
 * test. It then parses the last id that test returned and prints its fields. Finally it times the
 * million-item sorting comparison and waits for a key before exiting.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Base36Id;

namespace Base36IdTestConsole
{
    class Program
    {
        private static string _lastId = string.Empty;

        static void Main(string[] args)
        {
            PerformanceTests perfTests = new PerformanceTests();
            Console.WriteLine("BASE36 ID SAMPLE APPLICATION; GENERATES 16-CHAR SEQUENTIAL UNIQUE IDS");
            Console.WriteLine("WRITES FIRST AND LAST ID, PRINTS # OF IDS GENERATED IN ONE SECOND");
            Console.WriteLine();
            Console.WriteLine("InService Date: {0}",IdGenerator.InServiceDate);
            Stopwatch sw = Stopwatch.StartNew();
            string last = perfTests.RunOneSecondGenerationTest();
            sw.Stop();
            Console.WriteLine();
            // The id returned by RunOneSecondGenerationTest carries "-" separators; it is
            // lowercased and passed to IdGenerator.Parse whole.
            IdFields fields = IdGenerator.Parse(last.ToLower());
            Console.WriteLine("Parsed last id = {0}", fields);

            Console.WriteLine(fields.ShowFields());
            Console.WriteLine();
            Console.WriteLine("TESTING GENERIC LIST SORTING SPEED WITH STRING VS LONG VS GUID IDS;");
            Console.WriteLine("1 MILLION INSTANCES EACH. THIS SHOULD TAKE AROUND 1 MINUTE...\r\n");
            // Measures the whole of RunTests, including creating three million items and all
            // shuffling sorts, not just the timed sorts it prints.
            sw.Restart();
            perfTests.RunTests(1000000);
            sw.Stop();
            Console.WriteLine("\r\nTotal time {0}\r\n",sw.Elapsed);
            Console.WriteLine("WHEN SORTING AND COMPARING IDS, IF SPEED IS IMPORTANT, USE AN ORDINAL");
            Console.WriteLine("COMPARISON INSTEAD OF THE DEFAULT STRING COMPARISON. NOTE THE SORTING");
            Console.WriteLine("TIME DIFFERENCE ABOVE\r\n");
            Console.WriteLine("Hit any key to exit...");
            Console.ReadKey();
        }

        private static string NewId(bool printToConsole)
        {
            _lastId = printToConsole ? IdGenerator.NewBase36("-") : IdGenerator.NewBase36();
            if (printToConsole)
                Console.WriteLine(_lastId);
            return _lastId;
        }
    }
}
