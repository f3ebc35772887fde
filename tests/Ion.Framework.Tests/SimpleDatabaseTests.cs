/*
 * Checks that SimpleDatabase's time-range find and delete include records at the start time and
 * leave out those at the end time, using a throwaway LiteDB file.
 */
using System;
using System.IO;
using System.Linq;
using Ion.Framework.Database;
using LiteDB;
using Xunit;

namespace Ion.Framework.Tests
{
    public class SimpleDatabaseTests
    {
        public class TickRecord
        {
            /// <summary>
            /// The id is the DateTime tick count, which the test compares against the range bounds.
            /// </summary>
            [BsonId]
            public long Ticks { get; set; }
        }

        [Fact]
        public void TimeRangesIncludeTheStartAndExcludeTheEnd()
        {
            var path = Path.Combine(Path.GetTempPath(), "simpledb-" + Guid.NewGuid().ToString("N") + ".db");
            var database = new SimpleDatabase();
            try
            {
                database.Connect(path);
                database.CreateCollection<TickRecord>();
                var ten = new DateTime(2026, 1, 1, 10, 0, 0, DateTimeKind.Utc);
                var eleven = ten.AddHours(1);
                database.InsertAsync(new TickRecord { Ticks = ten.Ticks }).Wait();
                database.InsertAsync(new TickRecord { Ticks = eleven.Ticks }).Wait();
                // Committed before querying; the delete below is also committed before FindAll
                // checks what remains.
                database.CommitAsync().Wait();

                Assert.Equal(new[] { ten.Ticks }, database.FindAsync<TickRecord>(ten, eleven).Result.Select(r => r.Ticks));
                Assert.Equal(1, database.DeleteManyAsync<TickRecord>(ten, eleven).Result);
                database.CommitAsync().Wait();
                Assert.Equal(new[] { eleven.Ticks }, database.FindAllAsync<TickRecord>().Result.Select(r => r.Ticks));
            }
            finally
            {
                // Disconnect first so the file is no longer held open when it is deleted.
                database.Disconnect();
                File.Delete(path);
            }
        }
    }
}
