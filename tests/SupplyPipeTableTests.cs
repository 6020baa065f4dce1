/*
 * Tests the supply pipe table's equivalent-length record collection. Its rows are whole records
 * made by Host.Create and not values built with new, so AddRecord makes each one, sets its Type,
 * adds or inserts it into the table, and disposes the wrapper. Rows are compared as "Type:Subtype"
 * text. The error test covers bad indexes and the operations that throw InvalidOperationException.
 */
using System;
using System.Collections;
using System.Linq;
using Autodesk.Aec.Building.Plumbing.DatabaseServices;
using Xunit;
using BuildingType = Autodesk.Aec.Building.DatabaseServices.Type;

namespace PlumbingDatabaseServices.Tests
{
    public class SupplyPipeTableTests
    {
        /// <summary>
        /// A record from the host, of the given type, with its wrapper disposed once the table has
        /// taken it over.
        /// </summary>
        private static void AddRecord(EquivalentPipeLengthRecordCollection records, int type, int insertAt = -1)
        {
            // The collection is read in later steps after this wrapper is disposed, so the table
            // must not depend on it staying open.
            using (EquivalentPipeLengthRecord record = Host.Create<EquivalentPipeLengthRecord>())
            {
                record.Type = (BuildingType)type;
                if (insertAt < 0)
                {
                    int index = records.Add(record);
                    // Add returns the index of the row just appended, which is always Count - 1
                    // after the call.
                    Assert.Equal(records.Count - 1, index);
                }
                else
                {
                    records.Insert(insertAt, record);
                }
            }
        }

        /// <summary>
        /// The expected strings such as "1:1" show that setting Type alone also leaves Subtype at
        /// the same number.
        /// </summary>
        private static string Text(EquivalentPipeLengthRecord r) { return (int)r.Type + ":" + r.Subtype; }

        [Fact]
        public void RecordsAddedAndInsertedReadBackInOrder()
        {
            using (SupplyPipeTableDefinition table = Host.Create<SupplyPipeTableDefinition>())
            {
                EquivalentPipeLengthRecordCollection records = table.EquivalentPipeLengthRecords;
                AddRecord(records, 1);
                AddRecord(records, 2);
                AddRecord(records, 3);
                // Inserting at 1 pushes the rows for 2 and 3 down one place, so the order becomes
                // 1, 9, 2, 3.
                AddRecord(records, 9, insertAt: 1);

                string[] expected = { "1:1", "9:9", "2:2", "3:3" };
                EquivalentPipeLengthRecord[] copy = new EquivalentPipeLengthRecord[4];
                records.CopyTo(copy, 0);
                Assert.Equal(expected, copy.Select(Text));
                Assert.Equal(expected, records.Cast<EquivalentPipeLengthRecord>().Select(Text));
                // The row for type 2 moved from index 1 to index 2 because of the insert.
                Assert.Equal("2:2", Text(records[2]));
            }
        }

        [Fact]
        public void RemoveAtAndClearShrinkTheTable()
        {
            using (SupplyPipeTableDefinition table = Host.Create<SupplyPipeTableDefinition>())
            {
                EquivalentPipeLengthRecordCollection records = table.EquivalentPipeLengthRecords;
                AddRecord(records, 1);
                AddRecord(records, 2);
                AddRecord(records, 3);

                // Removing index 1 drops the type-2 row and keeps the other two in order.
                records.RemoveAt(1);
                Assert.Equal(new[] { "1:1", "3:3" }, records.Cast<EquivalentPipeLengthRecord>().Select(Text));
                records.Clear();
                Assert.Empty(records);
            }
        }

        [Fact]
        public void ErrorPathsThrow()
        {
            using (SupplyPipeTableDefinition table = Host.Create<SupplyPipeTableDefinition>())
            using (EquivalentPipeLengthRecord spare = Host.Create<EquivalentPipeLengthRecord>())
            {
                EquivalentPipeLengthRecordCollection records = table.EquivalentPipeLengthRecords;
                IList list = records;
                AddRecord(records, 1);

                // With one row, Insert at index 1 (equal to Count) is refused, unlike List<T>,
                // which would append there.
                Assert.Throws<ArgumentOutOfRangeException>(() => records.Insert(1, spare));
                Assert.Throws<ArgumentOutOfRangeException>(() => records.Insert(-1, spare));
                Assert.Throws<ArgumentOutOfRangeException>(() => records[1]);
                Assert.Throws<ArgumentOutOfRangeException>(() => records.RemoveAt(1));
                // Contains, IndexOf, Remove and both indexer setters throw
                // InvalidOperationException, so rows can be neither searched for nor replaced.
                Assert.Throws<InvalidOperationException>(() => records.Contains(spare));
                Assert.Throws<InvalidOperationException>(() => records.IndexOf(spare));
                Assert.Throws<InvalidOperationException>(() => list.Remove(spare));
                Assert.Throws<InvalidOperationException>(() => records[0] = spare);
                Assert.Throws<InvalidOperationException>(() => list[0] = spare);
                // One row copied from index 1 of a one-slot array does not fit.
                Assert.Throws<ArgumentException>(() => records.CopyTo(new EquivalentPipeLengthRecord[1], 1));

                // The table still holds only its first row, so no failed call changed it.
                Assert.Equal("1:1", Text(Assert.Single(records.Cast<EquivalentPipeLengthRecord>())));
            }
        }
    }
}
