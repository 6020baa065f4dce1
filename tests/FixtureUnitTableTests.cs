/*
 * Tests the fixture-unit table and its record collection through Host.Create: rows are added, read
 * back, found by value, overwritten, removed and copied out, and bad indexes and bad types must
 * throw. Each table lives in a using block, so its wrapper is disposed when the test ends. Two
 * tests build records alone, with no table, to check how == compares fixture names, occupancy and
 * the three loads. The last test only checks that each of the four typed dictionaries gets a
 * non-zero native pointer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.Aec.Building.Plumbing.DatabaseServices;
using Xunit;

namespace PlumbingDatabaseServices.Tests
{
    public class FixtureUnitTableTests
    {
        /// <summary>
        /// These three rows share values with the records built inline below, so an inline record
        /// equals one of these only through the value-based ==.
        /// </summary>
        private static readonly FixtureUnitRecord s_privateLavatory = new FixtureUnitRecord("Lavatory", Occupancy.Private, 0.5, 0.5, 1.0);
        private static readonly FixtureUnitRecord s_publicLavatory = new FixtureUnitRecord("Lavatory", Occupancy.Public, 1.5, 1.5, 2.0);
        private static readonly FixtureUnitRecord s_kitchenSink = new FixtureUnitRecord("Kitchen sink", Occupancy.Private, 1.0, 1.0, 2.0);

        /// <summary>
        /// The table is returned undisposed, so each caller must open it in a using block.
        /// </summary>
        private static FixtureUnitTableDefinition TableWithThreeRows()
        {
            FixtureUnitTableDefinition table = Host.Create<FixtureUnitTableDefinition>();
            table.FixtureUnitRecords.Add(s_privateLavatory);
            table.FixtureUnitRecords.Add(s_publicLavatory);
            table.FixtureUnitRecords.Add(s_kitchenSink);
            return table;
        }

        [Fact]
        public void RowsAddedReadBackInOrderAndAreFoundByValue()
        {
            using (FixtureUnitTableDefinition table = Host.Create<FixtureUnitTableDefinition>())
            {
                FixtureUnitRecordCollection rows = table.FixtureUnitRecords;
                // Add returns the index the new row lands at, so three adds on an empty table give
                // 0, 1 and 2.
                Assert.Equal(0, rows.Add(s_privateLavatory));
                Assert.Equal(1, rows.Add(s_publicLavatory));
                Assert.Equal(2, rows.Add(s_kitchenSink));

                Assert.Equal(3, rows.Count);
                Assert.Equal("Lavatory", rows[1].Fixture);
                Assert.Equal(Occupancy.Public, rows[1].Occupancy);
                // Waste is the third load passed to the constructor, which is 2.0 for the public
                // lavatory row.
                Assert.Equal(2.0, rows[1].Waste);

                // The array has one slot more than the table, and the copy starts at index 1, so
                // the rows fill slots 1 to 3 and slot 0 stays null.
                FixtureUnitRecord[] copy = new FixtureUnitRecord[4];
                rows.CopyTo(copy, 1);
                List<FixtureUnitRecord> walked = new List<FixtureUnitRecord>();
                foreach (FixtureUnitRecord row in rows)
                {
                    walked.Add(row);
                }
                FixtureUnitRecord[] expected = { s_privateLavatory, s_publicLavatory, s_kitchenSink };
                for (int i = 0; i < 3; i++)
                {
                    // The comparison uses == and not Assert.Equal, so it exercises the record's
                    // own equality operator.
                    Assert.True(expected[i] == copy[i + 1]);
                    Assert.True(expected[i] == walked[i]);
                }

                // A new record with the same values is found at index 1, which shows that IndexOf
                // matches rows by value and not by reference.
                Assert.Equal(1, rows.IndexOf(new FixtureUnitRecord("Lavatory", Occupancy.Public, 1.5, 1.5, 2.0)));
                Assert.True(rows.Contains(s_kitchenSink));
                // Same fixture and loads as the kitchen sink row but a different occupancy, so
                // Contains must report false.
                Assert.False(rows.Contains(new FixtureUnitRecord("Kitchen sink", Occupancy.Public, 1.0, 1.0, 2.0)));
            }
        }

        [Fact]
        public void IndexerChangesTheLoadsAndKeepsFixtureAndOccupancy()
        {
            using (FixtureUnitTableDefinition table = TableWithThreeRows())
            {
                // The new row's fixture and occupancy differ from the row it replaces, so the test
                // can tell which fields the indexer writes.
                table.FixtureUnitRecords[1] = new FixtureUnitRecord("Shower", Occupancy.Private, 4.0, 5.0, 6.0);

                FixtureUnitRecord row = table.FixtureUnitRecords[1];
                // The read-back keeps "Lavatory" and Public from the old row but has the new loads
                // 4, 5 and 6, so the setter writes only the loads.
                Assert.True(row == new FixtureUnitRecord("Lavatory", Occupancy.Public, 4.0, 5.0, 6.0));
            }
        }

        [Fact]
        public void RemoveRemoveAtAndClearShrinkTheTable()
        {
            using (FixtureUnitTableDefinition table = TableWithThreeRows())
            {
                FixtureUnitRecordCollection rows = table.FixtureUnitRecords;

                // Remove is given a value-equal copy and not the stored instance, and the kitchen
                // sink then shifts from index 2 to index 1.
                rows.Remove(new FixtureUnitRecord("Lavatory", Occupancy.Public, 1.5, 1.5, 2.0));
                Assert.Equal(2, rows.Count);
                Assert.True(rows[1] == s_kitchenSink);

                rows.RemoveAt(0);
                // Assert.Single hands the row back as object, because the collection is enumerated
                // without a type, so it is cast before the == check.
                Assert.True(s_kitchenSink == (FixtureUnitRecord)Assert.Single(rows));

                rows.Clear();
                Assert.Empty(rows);
            }
        }

        [Fact]
        public void ErrorPathsThrow()
        {
            using (FixtureUnitTableDefinition table = TableWithThreeRows())
            {
                FixtureUnitRecordCollection rows = table.FixtureUnitRecords;
                IList list = rows;

                Assert.Throws<ArgumentOutOfRangeException>(() => rows[3]);
                Assert.Throws<ArgumentOutOfRangeException>(() => rows[-1] = s_kitchenSink);
                Assert.Throws<ArgumentOutOfRangeException>(() => rows.RemoveAt(3));
                // Removing a row that is not in the table throws instead of returning quietly.
                Assert.Throws<ArgumentOutOfRangeException>(() => rows.Remove(new FixtureUnitRecord("Bathtub", Occupancy.Private, 1, 1, 2)));

                // Three rows copied from index 2 need slots 2 to 4, but the array has only 4 slots
                // (0 to 3), so the copy must fail.
                Assert.Throws<ArgumentException>(() => rows.CopyTo(new FixtureUnitRecord[4], 2));
                Assert.Throws<ArgumentOutOfRangeException>(() => rows.CopyTo(new FixtureUnitRecord[4], -1));
                Assert.Throws<ArgumentNullException>(() => rows.CopyTo(null, 0));

                // Through the untyped IList view, a string or a double in place of a record throws
                // InvalidCastException.
                Assert.Throws<InvalidCastException>(() => list.Add("Lavatory"));
                Assert.Throws<InvalidCastException>(() => list[0] = 1.0);
                // The count is still 3, so none of the failing calls above added or removed a row.
                Assert.Equal(3, rows.Count);
            }
        }

        [Fact]
        public void EqualityHasATolerancePerLoadAndComparesNamesByCase()
        {
            FixtureUnitRecord row = new FixtureUnitRecord("Lavatory", Occupancy.Private, 2.0, 1.0, 3.0);

            // A load that differs by 5e-9 still counts as equal, while the 2e-8 difference in the
            // next line does not.
            Assert.True(row == new FixtureUnitRecord("Lavatory", Occupancy.Private, 2.000000005, 1.0, 3.0));
            Assert.False(row == new FixtureUnitRecord("Lavatory", Occupancy.Private, 2.0, 1.0, 3.00000002));
            // Fixture names are compared by case, so "lavatory" does not match "Lavatory".
            Assert.False(row == new FixtureUnitRecord("lavatory", Occupancy.Private, 2.0, 1.0, 3.0));
            Assert.False(row == new FixtureUnitRecord("Lavatory", Occupancy.Public, 2.0, 1.0, 3.0));
            // == and != accept null on one side, and a record never equals null.
            Assert.True(row != null);
        }

        [Fact]
        public void NamedRowsNeverEqualUnnamedOnes()
        {
            // The three-argument constructor gives a record with loads only and no fixture name.
            FixtureUnitRecord unnamed = new FixtureUnitRecord(2.0, 1.0, 3.0);

            Assert.False(new FixtureUnitRecord("Lavatory", Occupancy.Private, 2.0, 1.0, 3.0) == unnamed);
            // A null fixture name with Private occupancy equals the unnamed record, while the same
            // with Public does not, as the next line shows.
            Assert.True(new FixtureUnitRecord(null, Occupancy.Private, 2.0, 1.0, 3.0) == unnamed);
            Assert.False(new FixtureUnitRecord(null, Occupancy.Public, 2.0, 1.0, 3.0) == unnamed);
        }

        [Fact]
        public void EachTypedDictionaryComesOutOfTheHost()
        {
            using (DictionaryFixtureUnitTableDefinition fixtureUnitTables = Host.Create<DictionaryFixtureUnitTableDefinition>())
            using (DictionaryPlumbingSystemDefinition systems = Host.Create<DictionaryPlumbingSystemDefinition>())
            using (DictionarySanitaryPipeTableDefinition sanitaryTables = Host.Create<DictionarySanitaryPipeTableDefinition>())
            using (DictionarySupplyPipeTableDefinition supplyTables = Host.Create<DictionarySupplyPipeTableDefinition>())
            {
                // A non-zero UnmanagedObject shows that Host.Create bound each wrapper to a native
                // object.
                Assert.NotEqual(IntPtr.Zero, fixtureUnitTables.UnmanagedObject);
                Assert.NotEqual(IntPtr.Zero, systems.UnmanagedObject);
                Assert.NotEqual(IntPtr.Zero, sanitaryTables.UnmanagedObject);
                Assert.NotEqual(IntPtr.Zero, supplyTables.UnmanagedObject);
            }
        }
    }
}
