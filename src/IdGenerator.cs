using System;

namespace Base36Id
{
    /// <summary>
    /// Makes 16-character, sequential, unique base-36 ids: 11 digits of the 100-ns ticks elapsed
    /// since InServiceDate, then 5 random digits, and reads them back.
    /// </summary>
    public static class IdGenerator
    {
        /// <summary>
        /// The fixed date that an id's time part counts from.
        /// </summary>
        public static readonly DateTime InServiceDate = new DateTime(2012, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private const string Digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private const int TimeDigits = 11;
        private const int RandomDigits = 5;
        private const int RandomLimit = 36 * 36 * 36 * 36 * 36;

        private static readonly object _lock = new object();
        private static readonly Random _random = new Random();
        private static long _lastTicks;

        /// <summary>
        /// A new id with no separator.
        /// </summary>
        public static string NewBase36()
        {
            return NewBase36(string.Empty);
        }

        /// <summary>
        /// A new id with the separator between the time part and the random part. The time part
        /// always rises, even within one tick of the clock, so ids sort in the order they were made.
        /// </summary>
        /// <param name="separator"></param>
        public static string NewBase36(string separator)
        {
            long ticks;
            int randomPart;
            lock (_lock)
            {
                ticks = DateTime.UtcNow.Ticks - InServiceDate.Ticks;
                if (ticks <= _lastTicks)
                {
                    ticks = _lastTicks + 1;
                }
                _lastTicks = ticks;
                randomPart = _random.Next(RandomLimit);
            }
            return Format(ticks, randomPart, separator);
        }

        /// <summary>
        /// Reads an id back, in upper or lower case; characters other than 0-9, a-z and A-Z are
        /// taken as separators and passed over.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static IdFields Parse(string id)
        {
            long ticks = 0;
            int randomPart = 0;
            int count = 0;
            foreach (char c in id)
            {
                int digit = c < 128 ? Digits.IndexOf(char.ToUpperInvariant(c)) : -1;
                if (digit < 0)
                    continue;
                if (count < TimeDigits)
                    ticks = ticks * 36 + digit;
                else if (count < TimeDigits + RandomDigits)
                    randomPart = randomPart * 36 + digit;
                count++;
            }
            if (count != TimeDigits + RandomDigits)
                throw new FormatException(string.Format("An id holds {0} base-36 digits, not {1}.", TimeDigits + RandomDigits, count));
            return new IdFields()
                   {
                       Created = InServiceDate.AddTicks(ticks),
                       RandomPart = randomPart
                   };
        }

        /// <summary>
        /// The id text of a time part and a random part.
        /// </summary>
        internal static string Format(long ticks, int randomPart, string separator)
        {
            return ToBase36(ticks, TimeDigits) + separator + ToBase36(randomPart, RandomDigits);
        }

        private static string ToBase36(long value, int length)
        {
            char[] chars = new char[length];
            for (int i = length - 1; i >= 0; i--)
            {
                chars[i] = Digits[(int)(value % 36)];
                value /= 36;
            }
            return new string(chars);
        }
    }
}
