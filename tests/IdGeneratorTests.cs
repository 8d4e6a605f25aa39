/*
 * Checks IdGenerator from outside: a run of new ids is well formed and strictly rising, and a
 * separator falls after the eleven time digits. Parse takes lower case and separators and rebuilds
 * the same id, and a wrong digit count throws.
 */
using System;
using Base36Id;
using Xunit;

namespace Base36IdTestConsole.Tests
{
    public class IdGeneratorTests
    {
        [Fact]
        public void NewBase36MakesRisingSixteenCharacterIds()
        {
            string previous = string.Empty;
            for (int i = 0; i < 5000; i++)
            {
                string id = IdGenerator.NewBase36();
                Assert.Matches("^[0-9A-Z]{16}$", id);
                // Ordinal order works because both parts are fixed width, and the empty start
                // value sorts before any id.
                Assert.True(string.CompareOrdinal(id, previous) > 0, id + " after " + previous);
                previous = id;
            }
            Assert.Equal(11, IdGenerator.NewBase36("-").IndexOf('-'));
        }

        [Fact]
        public void ParseReadsLowerCaseIdWithSeparator()
        {
            DateTime before = DateTime.UtcNow;
            string id = IdGenerator.NewBase36("-");
            IdFields fields = IdGenerator.Parse(id.ToLower());
            Assert.Equal(id.Replace("-", ""), fields.ToString());
            Assert.InRange(fields.Created, before.AddSeconds(-1), before.AddSeconds(1));
        }

        [Fact]
        public void ParseRefusesWrongDigitCount()
        {
            // This string has fifteen digits and the next has seventeen, because the dash is
            // skipped, not counted.
            Assert.Throws<FormatException>(() => IdGenerator.Parse("1AGJD6USQ0D-PR3D"));
            Assert.Throws<FormatException>(() => IdGenerator.Parse("1AGJD6USQ0D-PR3D0A"));
        }
    }
}
