/*
 * Benchmarks identifier generation and sorting. RunOneSecondGenerationTest fills a list of Entity
 * records with Base36 ids for one second and returns the last id, using NewId to print the first
 * and last ids in separated form. RunTests builds three parallel lists whose items differ only in
 * the Id type (Base36 string, stopwatch tick count or Guid), each item with a random SortGuid. It
 * then times List.Sort on each Id kind, shuffling by SortGuid before each measured sort so every
 * sort starts from a random order. RunTimedTest and RunIterationTest are general timers for any
 * action.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Base36Id;

namespace Base36IdTestConsole
{
    public class PerformanceTests
    {
        #region Test comparers
        /// <summary>
        /// Comparers on SortGuid put a list back into a random order, and the comparers on Id are
        /// the ones being timed. Each SortGuid comes from Guid.NewGuid, so sorting a given list by
        /// it yields the same arrangement every time.
        /// </summary>
        private static Comparison<StringIdItem> stringSortGuidCompare = (x,y) => x.SortGuid.CompareTo(y.SortGuid);
        private static Comparison<LongIdItem> longSortGuidCompare = (x, y) => x.SortGuid.CompareTo(y.SortGuid);
        private static Comparison<GuidIdItem> guidSortGuidCompare = (x, y) => x.SortGuid.CompareTo(y.SortGuid);
        /// <summary>
        /// String.CompareTo compares using current culture rules, while CompareOrdinal on the next
        /// line compares character codes; the printed timings contrast these two.
        /// </summary>
        private static Comparison<StringIdItem> stringIdCompare = (x, y) => x.Id.CompareTo(y.Id);
        private static Comparison<StringIdItem> stringOrdinalIdCompare = (x, y) => string.CompareOrdinal(x.Id, y.Id);
        private static Comparison<LongIdItem> longIdCompare = (x, y) => x.Id.CompareTo(y.Id);
        private static Comparison<GuidIdItem> guidIdCompare = (x, y) => x.Id.CompareTo(y.Id);
        #endregion

        /// <summary>
        /// Holds the most recent id produced by NewId and is overwritten on each call.
        /// </summary>
        protected string _lastId;

        /// <summary>
        /// Test to determine total time to instantiate a certain number of objects
        /// </summary>
        /// <param name="action"></param>
        /// <param name="iterations"></param>
        public TimeSpan RunTimedTest(Action action, long iterations)
        {
            // Timing covers the loop and every call to action; for iterations of zero or less the
            // action never runs and the result is close to zero.
            Stopwatch sw = Stopwatch.StartNew();
            for (long i = 0; i < iterations; i++)
            {
                action();
            }
            sw.Stop();
            return sw.Elapsed;
        }


        /// <summary>
        /// Test to see how many iterations, of an action, are performed in a certain time period
        /// </summary>
        /// <param name="action"></param>
        /// <param name="duration"></param>
        /// <returns></returns>
        public long RunIterationTest(Action action, TimeSpan duration)
        {
            Stopwatch sw = Stopwatch.StartNew();
            long i = 0;
            // The elapsed check happens before each call, so the last call may run past duration,
            // and a zero duration returns 0 without calling action.
            while (sw.Elapsed < duration)
            {
                action();
                i++;
            }
            return i;
        }


        /// <summary>
        /// Test to determine if bad things happen (performance issues) with a list of 1 million
        /// items
        /// </summary>
        public void RunTests(long iterations = 100000)
        {
            List<StringIdItem> stringIdItems = new List<StringIdItem>();
            List<LongIdItem> longIdItems = new List<LongIdItem>();
            List<GuidIdItem> guidIdItems = new List<GuidIdItem>();
            string sortId = "";
            long longSortId = 0;
            Guid guidSortId = Guid.Empty;
            bool stop = false;
            Stopwatch sw = Stopwatch.StartNew();
            for (long i = 0; i < iterations; i++)
            {
                StringIdItem item1 = GetStringIdItem();
                // Uses the ticks elapsed since the stopwatch started as the long id, so ids follow
                // creation order and repeat when two passes fall in the same tick.
                LongIdItem item2 = GetLongIdItem(sw.ElapsedTicks);
                GuidIdItem item3 = GetGuidIdItem();
                stringIdItems.Add(item1);
                longIdItems.Add(item2);
                guidIdItems.Add(item3);
                if (!stop && i >= iterations / 2)
                {
                    sortId = item1.Id;
                    longSortId = item2.Id;
                    guidSortId = item3.Id;
                    stop = true;
                }
            }
            // The reported time includes creating and adding the items for all three lists.
            Console.WriteLine("Instantiated {0:N0} each of 3 entity types in {1}", iterations, sw.Elapsed);
            sw.Restart();
            // "presort" to allow for faster results later
            stringIdItems.Sort(stringSortGuidCompare);
            longIdItems.Sort(longSortGuidCompare);
            guidIdItems.Sort(guidSortGuidCompare);
            // Restarting here leaves the shuffling sorts out of the measured time.
            sw.Restart();
            // sort on string id
            stringIdItems.Sort(stringIdCompare);
            sw.Stop();
            Console.WriteLine("\r\n String compare: Sorted {0:N0} in\t{1}", iterations, sw.Elapsed);
            // restore
            stringIdItems.Sort(stringSortGuidCompare);
            sw.Restart();
            // sort on string id using ordinal
            stringIdItems.Sort(stringOrdinalIdCompare);
            sw.Stop();
            Console.WriteLine("Ordinal compare: Sorted {0:N0} in\t{1}", iterations, sw.Elapsed);
            sw.Restart();
            // The long and Guid lists were shuffled once above and are sorted only once each, so
            // they need no restore.
            longIdItems.Sort(longIdCompare);
            sw.Stop();
            Console.WriteLine("  Int64 compare: Sorted {0:N0} in\t{1}", iterations, sw.Elapsed);
            sw.Restart();
            guidIdItems.Sort(guidIdCompare);
            sw.Stop();
            Console.WriteLine("   Guid compare: Sorted {0:N0} in\t{1}", iterations, sw.Elapsed);
        }

        /// <summary>
        /// Generate IDs for a one-second interval, storing them in a list and printing
        /// the first and last ID on the Console.
        /// </summary>
        /// <returns></returns>
        public string RunOneSecondGenerationTest()
        {
            // Prints one id in separated form before the timed loop to mark where the run starts;
            // this id is not stored in the list.
            NewId(true);
            int ctr = 0;
            List<Entity> entities = new List<Entity>();
            Entity item;
            Stopwatch sw = Stopwatch.StartNew();
            // Each pass adds one Entity holding an unseparated id, and the loop stops once the
            // stopwatch passes 1000 milliseconds, so the count depends on machine speed.
            while (sw.Elapsed.TotalMilliseconds < 1000)
            {
                item = new Entity();
                item.Id = NewId(false);
                entities.Add(item);
                ctr++;
            }
            sw.Stop();
            // The returned id is generated after the stopwatch stops and is printed with "-"
            // separators, the form that Main then parses.
            string last = NewId(true);
            Console.WriteLine("\r\nGenerated {0:N0} ids in {1}.", ctr.ToString("N0"), sw.Elapsed);
            return last;
        }


        #region Helper functions
        protected string NewId(bool printToConsole)
        {
            // The "-" argument is passed only when printing, so console output is separated while
            // ids kept in lists are not.
            _lastId = printToConsole ? IdGenerator.NewBase36("-") : IdGenerator.NewBase36();
            if (printToConsole)
                Console.WriteLine(_lastId);
            return _lastId;
        }

        public StringIdItem GetStringIdItem()
        {
            // SortGuid is random and independent of Id, and RunTests uses it only to shuffle the
            // list.
            StringIdItem item = new StringIdItem()
                             {
                                 Id = IdGenerator.NewBase36(),
                                 Instantiated = DateTime.Now,
                                 SortGuid = Guid.NewGuid()
                             };
            return item;
        }

        public LongIdItem GetLongIdItem(long id)
        {
            // The id is supplied by the caller; RunTests passes elapsed stopwatch ticks.
            LongIdItem item = new LongIdItem()
                              {
                                  Id = id,
                                  Instantiated = DateTime.Now,
                                  SortGuid = Guid.NewGuid()
                              };
            return item;
        }

        public GuidIdItem GetGuidIdItem()
        {
            // Id and SortGuid are two separate Guid.NewGuid values, so order by one says nothing
            // about order by the other.
            GuidIdItem item = new GuidIdItem()
                              {
                                  Id = Guid.NewGuid(),
                                  Instantiated = DateTime.Now,
                                  SortGuid = Guid.NewGuid()
                              };
            return item;
        }
        #endregion
    }

    /// <summary>
    /// The three item types differ only in the type of Id, so the sort timings compare Id
    /// comparison cost on otherwise equal objects.
    /// </summary>
    public class StringIdItem
    {
        public string Id { get; set; }
        public Guid SortGuid { get; set; }
        public DateTime Instantiated { get; set; }
    }

    public class LongIdItem
    {
        public long Id { get; set; }
        public Guid SortGuid { get; set; }
        public DateTime Instantiated { get; set; }
    }

    public class GuidIdItem
    {
        public Guid Id { get; set; }
        public Guid SortGuid { get; set; }
        public DateTime Instantiated { get; set; }
    }
}
