/*
 * xUnit tests for the common library's extension methods, result types, scheduler and TupleList,
 * with one class per area. Each Fact feeds small fixed inputs and asserts exact outputs, so the
 * expected values record the rules the code must keep. The date tests rely on 7 December 2026
 * being a Monday. The scheduler test waits on real time and can take over half a second.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using meldaVan.Common.Extensions;
using meldaVan.Common.Results;
using meldaVan.Common.Scheduling;
using meldaVan.Common.Statics;
using meldaVan.Common.Types;
using meldaVan.Common.Utilities;
using Xunit;

namespace UnitTests
{
    public class ByteArrayTests
    {
        [Fact]
        public void HexAndNumericStringsAreBuiltPerByte()
        {
            var bytes = new byte[] { 0x0A, 0xFF };
            // Each byte is written as two uppercase hex digits preceded by a space.
            Assert.Equal(" 0A FF", bytes.ToHexString());
            // With the arguments 1 and true, the expected text is only the second byte, with no
            // leading space.
            Assert.Equal("FF", bytes.ToHexString(1, true));
            // Decimal values between " | " separators; an empty array gives a fixed message
            // instead.
            Assert.Equal(" | 10 | 255 |", bytes.ToNumericString());
            Assert.Equal("Empty byte array", new byte[0].ToNumericString());
        }

        [Fact]
        public void Base36ReadsLittleEndianUnlessAskedForBigEndian()
        {
            // Base 36 uses the digits 0-9 and then a-z, so 71 = 1*36 + 35 gives "1z".
            Assert.Equal("1z", new byte[] { 71 }.ToBase36String());
            // Read big-endian, {1, 0} is 256 = 7*36 + 4, which gives "74"; read little-endian it
            // would be 1.
            Assert.Equal("74", new byte[] { 1, 0 }.ToBase36String(true));
            // A value of zero is expected to give an empty text rather than "0".
            Assert.Equal("", new byte[] { 0, 0 }.ToBase36String());
        }

        [Fact]
        public void IntegersLongsAndDatesRoundTripBigEndian()
        {
            var bytes = new byte[8];
            // Written big-endian: 0x01020304 fills bytes 0 to 3 as 1, 2, 3, 4.
            bytes.SetInteger(0x01020304, 0, MemoryByteSize.Four);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 0, 0, 0, 0 }, bytes);
            // Two bytes from index 2 are 3 and 4, so the result is 0x0304.
            Assert.Equal(0x0304, bytes.GetInteger(2, MemoryByteSize.Two));
            // GetLong reads all eight bytes, with the zeros from index 4 as the low half.
            Assert.Equal(0x0102030400000000L, bytes.GetLong(0));
            // Index 8 is past the 8-byte array, so even a one-byte read must throw.
            Assert.Throws<ArgumentOutOfRangeException>(() => bytes.GetInteger(8, MemoryByteSize.One));

            var stamp = new DateTime(2026, 12, 13, 10, 30, 15, DateTimeKind.Utc);
            bytes.SetDateTime(stamp);
            Assert.Equal(stamp, bytes.GetDateTime());
            // The round trip must keep the Utc kind, not only the ticks.
            Assert.Equal(DateTimeKind.Utc, bytes.GetDateTime().Kind);
        }

        [Fact]
        public void SeparateSplitsOnEverySeparatorAndKeepsTheTail()
        {
            var parts = new byte[] { 1, 0, 0, 2, 0, 0 }.Separate(new byte[] { 0, 0 });
            // A separator at the very end leaves an empty last part.
            Assert.Equal(new[] { new byte[] { 1 }, new byte[] { 2 }, new byte[0] }, parts);
            Assert.Single(new byte[] { 1, 2 }.Separate(new byte[] { 0 }));
            // An empty separator is expected to return the whole array as one part.
            Assert.Equal(new[] { new byte[] { 1, 2 } }, new byte[] { 1, 2 }.Separate(new byte[0]));
        }

        [Fact]
        public void CompareMatchesContentsAndNulls()
        {
            Assert.True(new byte[] { 1, 2 }.Compare(new byte[] { 1, 2 }));
            Assert.False(new byte[] { 1, 2 }.Compare(new byte[] { 1, 3 }));
            Assert.False(new byte[] { 1 }.Compare(new byte[] { 1, 2 }));
            Assert.False(new byte[] { 1 }.Compare(null));
            // Two nulls compare as equal, while an array against null does not.
            Assert.True(((byte[])null).Compare(null));
        }
    }

    public class DateTests
    {
        [Fact]
        public void BusinessDaysSkipWeekendsAndHolidays()
        {
            var monday = new DateTime(2026, 12, 7);
            var friday = new DateTime(2026, 12, 11);
            // Monday to Friday gives 4, because the end day is excluded by default.
            Assert.Equal(4, monday.GetBusinessDays(friday));
            Assert.Equal(5, monday.GetBusinessDays(friday, true));
            // With the end day included, Saturday the 12th adds nothing, because weekends are
            // skipped.
            Assert.Equal(5, monday.GetBusinessDays(new DateTime(2026, 12, 12), true));
            var holidays = new List<DateTime> { new DateTime(2026, 12, 9), new DateTime(2026, 12, 9), new DateTime(2026, 12, 12) };
            // Wednesday the 9th is listed twice but removed only once, and the Saturday holiday is
            // not removed a second time, so 5 - 1 = 4.
            Assert.Equal(4, monday.GetBusinessDays(friday, true, holidays));
        }

        [Fact]
        public void WeeksStartOnMonday()
        {
            // 1 January 2026 is a Thursday, so week 1 starts on the Monday before it, 29 December
            // 2025.
            Assert.Equal(new DateTime(2025, 12, 29), 2026.FirstDateOfWeek(1, CultureInfo.InvariantCulture));
            // 49 weeks after 29 December 2025 is 7 December 2026.
            Assert.Equal(new DateTime(2026, 12, 7), 2026.FirstDateOfWeek(50, CultureInfo.InvariantCulture));
            // 1 January 2027 is a Friday, so week 1 starts on the following Monday.
            Assert.Equal(new DateTime(2027, 1, 4), 2027.FirstDateOfWeek(1, CultureInfo.InvariantCulture));
            // A Sunday belongs to the week that started the Monday before, and the time of day is
            // dropped.
            Assert.Equal(new DateTime(2026, 12, 7), new DateTime(2026, 12, 13, 18, 0, 0).FirstDayOfWeek());
            Assert.Equal(new DateTime(2026, 12, 13), new DateTime(2026, 12, 13, 18, 0, 0).FirstDayOfWeek(DayOfWeek.Sunday));
        }

        [Fact]
        public void AddWorkdaysCountsTheStartAndSkipsWeekends()
        {
            var monday = new DateTime(2026, 12, 7);
            // The start day counts as the first workday, so adding 1 returns Monday itself.
            Assert.Equal(monday, monday.AddWorkdays(1));
            Assert.Equal(new DateTime(2026, 12, 11), monday.AddWorkdays(5));
            Assert.Equal(new DateTime(2026, 12, 14), monday.AddWorkdays(6));
            // From Friday the 11th, 3 workdays are Friday, Monday and Tuesday the 15th.
            Assert.Equal(new DateTime(2026, 12, 15), new DateTime(2026, 12, 11).AddWorkdays(3));
            // Starting on Saturday, 2 lands on Monday the 14th: the one step after the start skips
            // Sunday.
            Assert.Equal(new DateTime(2026, 12, 14), new DateTime(2026, 12, 12).AddWorkdays(2));
        }

        [Fact]
        public void UnixTimeCountsFromTheEpoch()
        {
            var date = new DateTime(2026, 1, 1);
            // 20454 days from 1970-01-01 times 86400 seconds gives 1767225600, with the date taken
            // as UTC midnight.
            Assert.Equal(1767225600, date.ToUnixTimeStamp());
            Assert.Equal(1767225600 - 43200, date.ToUnixTimeStamp(false));
            Assert.Equal(1767225600000, date.ToUnixTimeStampMilliseconds());
        }

        [Fact]
        public void DateTime2ReadsThePreciseSystemTime()
        {
            // Duration makes the difference absolute, so DateTime2.Now may be up to a second
            // either side of DateTime.Now.
            Assert.InRange((DateTime2.Now - DateTime.Now).Duration(), TimeSpan.Zero, TimeSpan.FromSeconds(1));
        }
    }

    public class ListTests
    {
        private class Row
        {
            public string Name { get; set; }
            public int? Count { get; set; }
        }

        [Fact]
        public void InsertRangeUniqueInsertsOnlyNewItemsAtTheIndex()
        {
            var list = new List<string> { "a", "b" };
            // Only x and y are new: the repeated x and the existing a are skipped, and the return
            // value counts the 2 inserts.
            Assert.Equal(2, list.InsertRangeUnique(1, new[] { "x", "y", "x", "a" }));
            // Each new item goes in at the same index, so y, inserted after x, ends up before it.
            Assert.Equal(new[] { "a", "y", "x", "b" }, list);
        }

        [Fact]
        public void KeyCheckResultCollectsDuplicates()
        {
            // The empty string yields a null key, and the expected result has it in neither the
            // dictionary nor the duplicates.
            var result = new[] { "apple", "avocado", "banana", "", "blueberry" }
                .ToDictionaryWithKeyCheckResult(s => s.Length == 0 ? null : s.Substring(0, 1));
            Assert.Equal(new[] { "a", "b" }, result.Dictionary.Keys);
            Assert.Equal("apple", result.Dictionary["a"]);
            Assert.Equal(new[] { "avocado", "blueberry" }, result.Dublicates);
        }

        [Fact]
        public void ScrambledEqualsIgnoresOrderButCountsRepeats()
        {
            Assert.True(new[] { "a", "a", "b" }.ScrambledEquals(new[] { "b", "a", "a" }));
            Assert.False(new[] { "a", "a", "b" }.ScrambledEquals(new[] { "a", "b", "b" }));
            // The counts must match as well, so a single "a" differs from two.
            Assert.False(new[] { "a" }.ScrambledEquals(new[] { "a", "a" }));
        }

        [Fact]
        public void OrderByAlphaNumericComparesNumbersByValue()
        {
            // Digit runs compare by number, so a9 sorts before a10.
            Assert.Equal(new[] { "a9", "a10", "b1" }, new[] { "a10", "a9", "b1" }.OrderByAlphaNumeric(s => s));
            Assert.Equal(new[] { "x", "y" }, new[] { "y", "x" }.OrderByAlphaNumeric(s => s));
        }

        [Fact]
        public void ToDataTableMakesColumnsFromProperties()
        {
            var table = new List<Row> { new Row { Name = "a", Count = 2 }, new Row { Name = "b" } }.ToDataTable();
            // The nullable int property gives a column of type int, and a null value becomes
            // DBNull.
            Assert.Equal(typeof(int), table.Columns["Count"].DataType);
            Assert.Equal(2, table.Rows[0]["Count"]);
            Assert.Equal(DBNull.Value, table.Rows[1]["Count"]);
            Assert.Equal("b", table.Rows[1]["Name"]);
        }

        [Fact]
        public void DistinctByKeepsTheFirstOfEachKeyOnEveryEnumeration()
        {
            var distinct = ListExtensions.DistinctBy(new[] { "apple", "avocado", "banana" }, s => s[0]);
            // Count enumerates once and Assert.Equal enumerates again; both passes must give the
            // same two items.
            Assert.Equal(2, distinct.Count());
            Assert.Equal(new[] { "apple", "banana" }, distinct);
        }

        [Fact]
        public void MoveToIndexMovesTheFirstMatch()
        {
            // The "a" at index 0 moves to index 2 and the others shift left; with no match the
            // list stays as it was.
            Assert.Equal(new[] { "b", "c", "a" }, new List<string> { "a", "b", "c" }.MoveToIndex(2, s => s == "a"));
            Assert.Equal(new[] { "a", "b" }, new List<string> { "a", "b" }.MoveToIndex(0, s => s == "z"));
        }
    }

    public class StreamTests
    {
        [Fact]
        public void ReadExactThrowsAtTheEndOfTheStream()
        {
            var stream = new MemoryStream(new byte[] { 1, 2, 3 });
            Assert.Equal(new byte[] { 1, 2 }, stream.ReadExact(2));
            // Only one byte is left, so reading 2 must throw IOException instead of returning a
            // short array.
            Assert.Throws<IOException>(() => stream.ReadExact(2));
            // The test expects this to throw as well, so the failed ReadExact must leave the
            // stream at its end.
            Assert.Throws<IOException>(() => stream.ReadSingleByte());
        }

        [Fact]
        public void ReadToEndAndCopyToTakeTheRestOfTheStream()
        {
            // 10000 bytes, so the copy has to span several reads.
            var data = Enumerable.Range(0, 10000).Select(i => (byte)i).ToArray();
            var stream = new MemoryStream(data) { Position = 100 };
            Assert.Equal(data.Skip(100), stream.ReadToEnd());

            stream.Position = 1000;
            var output = new MemoryStream();
            // Called as a static method, because an instance method named CopyTo on Stream would
            // be chosen over the extension.
            StreamExtensions.CopyTo(stream, output);
            Assert.Equal(data.Skip(1000), output.ToArray());
        }
    }

    public class DataReaderTests
    {
        [Fact]
        public void DbNullGivesNullOrAnEmptyString()
        {
            var table = new DataTable();
            table.Columns.Add("Number", typeof(int));
            table.Columns.Add("Text", typeof(string));
            table.Rows.Add(DBNull.Value, DBNull.Value);
            table.Rows.Add(7, "seven");
            using var reader = table.CreateDataReader();
            IDataRecord record = reader;

            reader.Read();
            Assert.Null(reader.GetInt32Null(0));
            // A DBNull int gives null, but a DBNull string gives "", and the IDataReader and
            // IDataRecord calls must agree on this.
            Assert.Equal("", reader.GetStringNull(1));
            Assert.Null(record.GetInt32Null(0));
            reader.Read();
            Assert.Equal(7, record.GetInt32Null(0));
            Assert.Equal("seven", record.GetStringNull(1));
        }
    }

    public class AssemblyTests
    {
        [Fact]
        public void EmbeddedResourcesAreFoundByPathAndByName()
        {
            var assembly = typeof(AssemblyTests).Assembly;
            // A path with / or \ and the dotted manifest name all find the same resource, whose
            // text is 16 bytes long.
            Assert.Equal("embedded sample\n", assembly.GetEmbeddedResource("Resources/sample.txt"));
            Assert.Equal("embedded sample\n", assembly.GetEmbeddedResource(@"Resources\sample.txt"));
            Assert.Equal(16, assembly.GetEmbeddedResourceArray("Resources.sample.txt").Length);
            // An unknown name gives null rather than an exception.
            Assert.Null(assembly.GetEmbeddedResource("missing.txt"));
        }
    }

    public class BooleanAndQueryTests
    {
        [Fact]
        public void BooleanArraysJoinAsDigits()
        {
            Assert.Equal("1,0,1", new[] { true, false, true }.BooleanArrayToString());
            Assert.Equal("", new bool[0].BooleanArrayToString());
            Assert.True(new[] { false, true }.HasTrue());
            Assert.False(((bool?)null).IsTrue());
        }

        [Fact]
        public void QueryStringEncodesEveryValue()
        {
            var values = new NameValueCollection { { "a", "1" }, { "a", "2" }, { "b c", "x&y" }, { "d", null } };
            // A repeated key gives one pair per value, a space becomes +, & becomes %26, and a
            // null value leaves "d=".
            Assert.Equal("?a=1&a=2&b+c=x%26y&d=", values.ToQueryString());
            // An empty collection still gives the leading "?".
            Assert.Equal("?", new NameValueCollection().ToQueryString());
        }
    }

    public class ResultTests
    {
        [Fact]
        public void ValueOfAFailedResultThrows()
        {
            // Assigning a string makes a failed result, while assigning an int makes a successful
            // one.
            UiResult<int, string> failed = "broken";
            Assert.True(failed.Failed);
            Assert.Equal("broken", failed.Errors);
            // Reading Value of a failed result throws, while Errors can still be read.
            Assert.Throws<UnhandledUiResultException>(() => failed.Value);
            UiResult<int, string> ok = 5;
            Assert.Equal(5, (int)ok);
        }

        [Fact]
        public void UiVoidConvertsToASuccess()
        {
            // A plain UiVoid converts to a success for any error type.
            UiVoid<string> success = new UiVoid();
            UiVoid<string> failure = "broken";
            Assert.True(success.Success);
            Assert.True(failure.Failed);
        }

        [Fact]
        public void ListResultsEnumerateTheirValue()
        {
            UiListResult<List<int>, string> result = new List<int> { 1, 2 };
            var seen = new List<int>();
            foreach (int item in result)
            {
                seen.Add(item);
            }

            Assert.Equal(new[] { 1, 2 }, seen);
            UiListResult<List<int>, string> failed = "broken";
            // Converting a failed list result back to its list throws, just as Value does.
            Assert.Throws<UnhandledUiResultException>(() => (List<int>)failed);
        }
    }

    public class SchedulerTests
    {
        [Fact]
        public void ActionRunsOnceAfterTheDelay()
        {
            var runs = 0;
            var ran = new ManualResetEventSlim();
            var started = DateTime.UtcNow;
            var elapsed = TimeSpan.Zero;
            var scheduler = new Scheduler();
            scheduler.Execute(() =>
            {
                elapsed = DateTime.UtcNow - started;
                Interlocked.Increment(ref runs);
                ran.Set();
            }, 150);

            // The wait is capped at 10 s, so a run that never happens fails the test instead of
            // hanging it.
            Assert.True(ran.Wait(10000));
            // The extra 500 ms gives any second run time to show up in the count.
            Thread.Sleep(500);
            // Keeps the scheduler reachable through the wait and the sleep.
            GC.KeepAlive(scheduler);
            Assert.Equal(1, runs);
            // A 140 ms floor against the 150 ms delay allows 10 ms of timer slack.
            Assert.True(elapsed >= TimeSpan.FromMilliseconds(140));
        }
    }

    public class TupleListTests
    {
        [Fact]
        public void ItemsAreProjectedPerPosition()
        {
            // The collection initializer calls a two-argument Add once for each pair.
            var list = new TupleList<int, string> { { 1, "a" }, { 2, "b" } };
            Assert.Equal(new[] { 1, 2 }, list.Item1s);
            Assert.Equal(new[] { "a", "b" }, list.Item2s);
        }
    }
}
