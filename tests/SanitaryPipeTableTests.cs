/*
 * Tests the sanitary pipe table's three row collections (stack, branch and offset) through
 * Host.Create. Rows are compared as text, built by the Text helpers from each record's fields, so
 * that whole sequences can be checked in one assertion. One test checks that changing one
 * collection leaves the other two alone. A shared helper runs the same error checks on each
 * collection through its untyped IList view.
 */
using System;
using System.Collections;
using System.Linq;
using Autodesk.Aec.Building.Plumbing.DatabaseServices;
using Xunit;

namespace PlumbingDatabaseServices.Tests
{
    public class SanitaryPipeTableTests
    {
        /// <summary>
        /// These helpers join the fields with spaces, so a stack row of 2, 10 and 20 becomes "2 10
        /// 20".
        /// </summary>
        private static string Text(StackRecord r) { return r.Size + " " + r.MinValue + " " + r.MaxValue; }
        private static string Text(BranchRecord r) { return r.Size + " " + r.Value; }
        private static string Text(OffsetRecord r) { return r.Size + " " + r.MinSlope + " " + r.MediumSlope + " " + r.MaxSlope; }

        [Fact]
        public void StackRowsAreAddedReadBackAndOverwritten()
        {
            using (SanitaryPipeTableDefinition table = Host.Create<SanitaryPipeTableDefinition>())
            {
                StackRecordCollection stacks = table.StackRecords;
                Assert.Equal(0, stacks.Add(new StackRecord(2, 10, 20)));
                Assert.Equal(1, stacks.Add(new StackRecord(3, 30, 40)));
                Assert.Equal(2, stacks.Add(new StackRecord(4, 50, 60)));
                // The middle row is overwritten, so the expected order is the first row, the new
                // row, then the third row.
                stacks[1] = new StackRecord(5, 70, 80);

                StackRecord[] copy = new StackRecord[4];
                stacks.CopyTo(copy, 1);
                string[] expected = { "2 10 20", "5 70 80", "4 50 60" };
                // The copy started at index 1, so slot 0 is null and is skipped before the rows
                // are compared.
                Assert.Equal(expected, copy.Skip(1).Select(Text));
                // Cast gives the rows as StackRecord, so the same Text helper checks that
                // enumeration order matches the copy.
                Assert.Equal(expected, stacks.Cast<StackRecord>().Select(Text));
            }
        }

        [Fact]
        public void BranchRowsAreAddedReadBackAndOverwritten()
        {
            using (SanitaryPipeTableDefinition table = Host.Create<SanitaryPipeTableDefinition>())
            {
                BranchRecordCollection branches = table.BranchRecords;
                Assert.Equal(0, branches.Add(new BranchRecord(2, 10)));
                Assert.Equal(1, branches.Add(new BranchRecord(3, 30)));
                Assert.Equal(2, branches.Add(new BranchRecord(4, 50)));
                // Overwriting index 2, the last row, checks that the indexer setter reaches the
                // end of the collection.
                branches[2] = new BranchRecord(6, 90);

                BranchRecord[] copy = new BranchRecord[3];
                branches.CopyTo(copy, 0);
                string[] expected = { "2 10", "3 30", "6 90" };
                Assert.Equal(expected, copy.Select(Text));
                Assert.Equal(expected, branches.Cast<BranchRecord>().Select(Text));
            }
        }

        [Fact]
        public void OffsetRowsAreAddedReadBackAndOverwritten()
        {
            using (SanitaryPipeTableDefinition table = Host.Create<SanitaryPipeTableDefinition>())
            {
                OffsetRecordCollection offsets = table.OffsetRecords;
                Assert.Equal(0, offsets.Add(new OffsetRecord(2, 1, 2, 3)));
                Assert.Equal(1, offsets.Add(new OffsetRecord(3, 4, 5, 6)));
                // Here index 0 is overwritten, so together the three tests cover a first, a middle
                // and a last slot.
                offsets[0] = new OffsetRecord(7, 8, 9, 10);

                OffsetRecord[] copy = new OffsetRecord[2];
                offsets.CopyTo(copy, 0);
                string[] expected = { "7 8 9 10", "3 4 5 6" };
                Assert.Equal(expected, copy.Select(Text));
                Assert.Equal(expected, offsets.Cast<OffsetRecord>().Select(Text));
            }
        }

        [Fact]
        public void RemoveAtAndClearOnOneCollectionLeaveTheOtherTwo()
        {
            using (SanitaryPipeTableDefinition table = Host.Create<SanitaryPipeTableDefinition>())
            {
                table.StackRecords.Add(new StackRecord(2, 10, 20));
                table.BranchRecords.Add(new BranchRecord(2, 10));
                table.BranchRecords.Add(new BranchRecord(3, 30));
                table.OffsetRecords.Add(new OffsetRecord(2, 1, 2, 3));

                // Only the branch collection loses a row, and "3 30" is left as its one remaining
                // row.
                table.BranchRecords.RemoveAt(0);
                Assert.Equal("3 30", Text(Assert.Single(table.BranchRecords.Cast<BranchRecord>())));
                table.StackRecords.Clear();
                Assert.Empty(table.StackRecords);
                table.OffsetRecords.RemoveAt(0);
                Assert.Empty(table.OffsetRecords);

                // The branch row is still there after the stack and offset collections were
                // emptied, so the three collections keep separate rows.
                Assert.Single(table.BranchRecords);
            }
        }

        [Fact]
        public void ErrorPathsThrowInEachCollection()
        {
            using (SanitaryPipeTableDefinition table = Host.Create<SanitaryPipeTableDefinition>())
            {
                AssertErrorPaths(table.StackRecords, new StackRecord(2, 10, 20));
                AssertErrorPaths(table.BranchRecords, new BranchRecord(2, 10));
                AssertErrorPaths(table.OffsetRecords, new OffsetRecord(2, 1, 2, 3));
            }
        }

        /// <summary>
        /// The check works through the untyped IList, so one helper covers all three record types.
        /// It expects the collection to be empty when called, since it adds one row and then treats
        /// index 1 as out of range.
        /// </summary>
        private static void AssertErrorPaths(IList rows, object row)
        {
            rows.Add(row);

            Assert.Throws<ArgumentOutOfRangeException>(() => rows[1]);
            Assert.Throws<ArgumentOutOfRangeException>(() => rows[-1] = row);
            Assert.Throws<ArgumentOutOfRangeException>(() => rows.RemoveAt(1));
            // Contains, IndexOf and Insert throw InvalidOperationException, so these collections
            // support neither search nor insert.
            Assert.Throws<InvalidOperationException>(() => rows.Contains(row));
            Assert.Throws<InvalidOperationException>(() => rows.IndexOf(row));
            Assert.Throws<InvalidOperationException>(() => rows.Insert(0, row));
            // An array of length 1 with copying starting at index 1 leaves no room even for one
            // row.
            Assert.Throws<ArgumentException>(() => rows.CopyTo(new object[1], 1));
            // After every failing call, exactly the one row added at the start is still there.
            Assert.Single(rows);
        }
    }
}
