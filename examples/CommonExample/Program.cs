/*
 * Runs a few of the common library's helpers on fixed input and prints each result, ending with a
 * scheduled action. By the rule the unit tests show, with weekends skipped and the end day
 * excluded, GetBusinessDays from Tuesday 1 to Thursday 24 December 2026 prints 17.
 */
using System;
using System.Threading;
using meldaVan.Common.Extensions;
using meldaVan.Common.Scheduling;

namespace CommonExample
{
    static class Program
    {
        static void Main()
        {
            var bytes = new byte[] { 0x0A, 0xFF, 0x42 };
            Console.WriteLine($"ToHexString: {bytes.ToHexString()}");
            Console.WriteLine($"ToBase36String: {bytes.ToBase36String()}");

            var start = new DateTime(2026, 12, 1);
            var end = new DateTime(2026, 12, 24);
            Console.WriteLine($"GetBusinessDays {start:yyyy-MM-dd} to {end:yyyy-MM-dd}: {start.GetBusinessDays(end)}");

            var names = new[] { "a10", "a9", "b1" };
            Console.WriteLine($"OrderByAlphaNumeric: {string.Join(", ", names.OrderByAlphaNumeric(n => n))}");

            // "apple" and "avocado" share the key 'a', so the keys are a and b, and avocado is
            // listed as a duplicate.
            var result = new[] { "apple", "avocado", "banana" }.ToDictionaryWithKeyCheckResult(f => f[0]);
            Console.WriteLine($"ToDictionaryWithKeyCheckResult: keys {string.Join(", ", result.Dictionary.Keys)}; duplicates {string.Join(", ", result.Dublicates)}");

            var scheduler = new Scheduler();
            var done = new ManualResetEventSlim();
            scheduler.Execute(() =>
            {
                Console.WriteLine("Scheduler: ran after 200 ms");
                done.Set();
            }, 200);
            // Blocks Main until the scheduled action has run, so its line is printed before the
            // program ends.
            done.Wait();
        }
    }
}
