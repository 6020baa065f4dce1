/*
 * Models one fixture-unit row (fixture name, occupancy, and cold, hot and waste unit values) and
 * exposes the rows of a FixtureUnitTableDefinition's native table as a non-generic IList with an
 * enumerator. The collection holds only its owning definition. Count, the indexer and each
 * mutation call native code every time, and reads build new FixtureUnitRecord objects. Unlike the
 * branch and offset collections, lookup and removal by value work: IndexOf scans rows with the
 * tolerant == operator, and Contains and Remove build on it. Insertion throws
 * InvalidOperationException, and iteration re-reads Count and the current row at each step.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using System.ComponentModel;
using System.Collections;
using Autodesk.Aec.Building.DatabaseServices;

namespace Autodesk.Aec.Building.Plumbing.DatabaseServices
{
    /// <summary>
    /// An immutable row value. The == and != operators compare it by field values with a tolerance
    /// rather than by reference.
    /// </summary>
    public sealed class FixtureUnitRecord
    {
        public string Fixture
        {
            get
            {
                return m_fixture;
            }
        }

        public Occupancy Occupancy
        {
            get
            {
                return m_occupancy;
            }
        }

        public double Cold
        {
            get
            {
                return m_cold;
            }
        }

        public double Hot
        {
            get
            {
                return m_hot;
            }
        }
        
        public double Waste
        {
            get 
            {
                return m_waste;
            }
        }
        
        #region Constructors
        
        /// <summary>
        /// Leaves the fixture name null and sets Occupancy.Private. Under ==, such a record can
        /// only equal another record whose name is also null.
        /// </summary>
        public FixtureUnitRecord(double cold, double hot, double waste)
        {
            m_fixture = null;
            m_occupancy = Occupancy.Private;
            m_cold = cold;
            m_hot = hot;
            m_waste = waste;
        }

        public FixtureUnitRecord(
            string fixture,
            Occupancy occupancy,
            double cold,
            double hot,
            double waste)
        {
            m_fixture = fixture;
            m_occupancy = occupancy;
            m_cold = cold;
            m_hot = hot;
            m_waste = waste;
        }

        #endregion

        #region Operators
        
        /// <summary>
        /// Two null references are equal, and null never equals a non-null record. Names compare by
        /// exact, case-sensitive string equality, and a null name matches only a null name. The
        /// three doubles may each differ by up to 1E-08. Example: hot 2.0 versus 2.000000005 is
        /// equal (difference 5E-09), while 2.0 versus 2.0001 is not.
        /// </summary>
        public static bool operator==(FixtureUnitRecord lhs, FixtureUnitRecord rhs)
        {
            if (object.ReferenceEquals(lhs, rhs))
            {
                return true;
            }
            else if (!object.ReferenceEquals(lhs, null) && !object.ReferenceEquals(rhs, null))
            {
                if (null != lhs.m_fixture && null != rhs.m_fixture)
                {
                    return lhs.m_fixture.Equals(rhs.m_fixture)
                        && (lhs.m_occupancy == rhs.m_occupancy)
                        && (Math.Abs(lhs.m_hot - rhs.m_hot) <= 1E-08)
                        && (Math.Abs(lhs.m_cold - rhs.m_cold) <= 1E-08)
                        && (Math.Abs(lhs.m_waste - rhs.m_waste) <= 1E-08);
                }
                else if ((null == lhs.m_fixture) && (null == rhs.m_fixture))
                {
                    // Both names are null, so occupancy and the three unit values alone decide the
                    // result.
                    return (lhs.m_occupancy == rhs.m_occupancy)
                        && (Math.Abs(lhs.m_hot - rhs.m_hot) <= 1E-08)
                        && (Math.Abs(lhs.m_cold - rhs.m_cold) <= 1E-08)
                        && (Math.Abs(lhs.m_waste - rhs.m_waste) <= 1E-08);
                }              
                else
                {
                    // Exactly one name is null, so the records differ whatever their values.
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Defined as the negation of ==, so the null and tolerance rules carry over unchanged.
        /// </summary>
        public static bool operator!=(FixtureUnitRecord lhs, FixtureUnitRecord rhs)
        {
            return !(lhs == rhs);
        }
        
        #endregion

        #region Private and internal members

        internal string m_fixture;
        internal Occupancy m_occupancy;
        internal double m_cold;
        internal double m_hot;
        internal double m_waste;

        #endregion
    }

    public sealed class FixtureUnitRecordCollection : System.Collections.IList
    {
        #region Methods

        public void CopyTo(FixtureUnitRecord[] array, int start)
        {
            ((System.Collections.ICollection)this).CopyTo(array, start);
        }

        void System.Collections.ICollection.CopyTo(Array array, int index)
        {
            if (null == array)
            {
                throw new ArgumentNullException("array");
            }

            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("start");
            }

            // The copy needs index below the array length and Count + index within it. Example:
            // Count 2 and index 1 need a length of at least 3.
            if ((array.Rank == 1) && (index < array.Length)
                && ((Count + index) <= array.Length))
            {
                for (int i = 0; i < Count; i++)
                {
                    ((IList)array)[i + index] = this[i];
                }
                GC.KeepAlive(this);
            }
            else
            {
                throw new ArgumentException("Error in array bounds");
            }
        }

        object System.Collections.ICollection.SyncRoot
        {
            get
            {
                return null;
            }
        }

        bool System.Collections.ICollection.IsSynchronized
        {
            get
            {
                return false;
            }
        }

        bool System.Collections.IList.IsFixedSize
        {
            get
            {
                return false;
            }
        }

        bool System.Collections.IList.IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the whole row, fixture name and occupancy included, at the end of the native
        /// table and returns its index.
        /// </summary>
        public unsafe int Add(FixtureUnitRecord item)
        {
            // fixed pins the name string for the duration of the native call. A null name yields a
            // null pointer rather than an exception. Occupancy is passed as its int value.
            fixed (char* fixture = item.m_fixture)
            {
                Interop.Check(Module1.wj(m_pTable.GetImpObj(), fixture, (int)item.m_occupancy,
                    item.m_cold, item.m_hot, item.m_waste));
            }

            GC.KeepAlive(this);

            // Count is read after the append, so a table that held 2 rows returns index 2.
            return Count - 1;
        }

        int System.Collections.IList.Add(object value)
        {
            return Add((FixtureUnitRecord)value);
        }

        bool System.Collections.IList.Contains(object value)
        {
            return Contains((FixtureUnitRecord)value);
        }

        public bool Contains(FixtureUnitRecord item)
        {
            // True when IndexOf finds a match under ==, so a record within 1E-08 on each unit
            // value counts as contained.
            return IndexOf(item) >= 0;
        }

        /// <summary>
        /// Linear scan from row 0 that reads each row from native code and stops at the first
        /// match. Returns -1 when nothing matches, including on an empty table. A null item matches
        /// nothing, because == never equates null with a record.
        /// </summary>
        public int IndexOf(FixtureUnitRecord item)
        {
            int ret = -1;

            int count = Count;

            for (int i = 0; i < count; i++)
            {
                if (item == this[i])
                {
                    ret = i;
                    break;
                }
            }

            GC.KeepAlive(this);

            return ret;
        }

        int System.Collections.IList.IndexOf(object value)
        {
            return IndexOf((FixtureUnitRecord)value);
        }

        public void Insert(int index, FixtureUnitRecord item)
        {
            throw new InvalidOperationException();
        }

        void System.Collections.IList.Insert(int index, object value)
        {
            FixtureUnitRecord item = (FixtureUnitRecord)value;

            throw new InvalidOperationException();
        }

        public void Remove(FixtureUnitRecord item)
        {
            // A record that is not found gives -1 from IndexOf, which RemoveAt rejects with
            // ArgumentOutOfRangeException. Only the first matching row is removed.
            RemoveAt(IndexOf(item));
        }

        void System.Collections.IList.Remove(object value)
        {
            FixtureUnitRecord item = (FixtureUnitRecord)value;
            RemoveAt(IndexOf(item));
        }

        object System.Collections.IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                this[index] = (FixtureUnitRecord)value;
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new FixtureUnitRecordCollectionEnumerator(this);
        }

        #endregion
        #region Properties

        [Category("Miscellaneous")]
        public unsafe int Count
        {
            get
            {
                // The row count comes from the native table on each access and is never cached.
                int ret = Module1.wk(m_pTable.GetImpObj());

                GC.KeepAlive(this);

                return ret;
            }
        }

        [Category("Miscellaneous")]
        public unsafe FixtureUnitRecord this[int index]
        {
            // Reads the whole row back into a new record.
            get
            {
                int count = Count;

                if ((index >= 0) && (index < count))
                {
                    // fixture, occupancy and the three doubles are filled through their addresses
                    // by the native read.
                    char* fixture;
                    int occupancy;
                    double cold, hot, waste;

                    Interop.Check(Module1.wi(m_pTable.GetImpObj(), index, &fixture, &occupancy, &cold, &hot, &waste));
                    GC.KeepAlive(this);

                    // A null name pointer becomes a null Fixture. Otherwise, the characters up to
                    // the first null terminator are copied into a new string.
                    return new FixtureUnitRecord((null == fixture) ? null : new string(fixture),
                        (Occupancy)occupancy, cold, hot, waste);
                }
                else
                {
                    throw new ArgumentOutOfRangeException("index");
                }
            }

            set
            {
                int count = Count;

                if ((index >= 0) && (index < count))
                {
                    // Only cold, hot and waste are passed. The fixture name and occupancy of value
                    // are not handed to the native call.
                    Module1.wf(m_pTable.GetImpObj(), index, value.m_cold, value.m_hot, value.m_waste);
                    GC.KeepAlive(this);
                }
                else
                {
                    throw new ArgumentOutOfRangeException("index");
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Removes by index within 0 to Count - 1. Remove funnels through here after IndexOf.
        /// </summary>
        public unsafe void RemoveAt(int index)
        {
            int count = Count;

            if ((index >= 0) && (index < count))
            {
                Interop.Check(Module1.we(m_pTable.GetImpObj(), index));

                GC.KeepAlive(this);
            }
            else
            {
                throw new ArgumentOutOfRangeException("index");
            }
        }

        public unsafe void Clear()
        {
            Interop.Check(Module1.wd(m_pTable.GetImpObj()));

            GC.KeepAlive(this);
        }
        #endregion

        #region Private and internal members

        /// <summary>
        /// FixtureUnitTableDefinition.FixtureUnitRecords creates this once and caches it.
        /// </summary>
        internal FixtureUnitRecordCollection(FixtureUnitTableDefinition pTable)
        {
            m_pTable = pTable;
        }

        private FixtureUnitTableDefinition m_pTable;

        #endregion
    }

    /// <summary>
    /// Walks the collection by position. m_i starts at -1, so Current is invalid until the first
    /// MoveNext.
    /// </summary>
    class FixtureUnitRecordCollectionEnumerator : System.Collections.IEnumerator
    {
        object System.Collections.IEnumerator.Current
        {
            get
            {
                return this.Current;
            }
        }

        #region Private and internal members

        public FixtureUnitRecordCollectionEnumerator(FixtureUnitRecordCollection col)
        {
            m_col = col;
            m_i = -1;
        }

        private FixtureUnitRecordCollection m_col;
        private int m_i;
        #endregion
        #region Properties

        [Category("Miscellaneous")]
        public FixtureUnitRecord Current
        {
            get
            {
                // Checks m_i against the live Count, so if rows are removed and m_i falls off the
                // end, Current throws InvalidOperationException. Each access re-reads the row into
                // a new record.
                if (m_i >= 0 && m_i < m_col.Count)
                {
                    FixtureUnitRecord ret = m_col[m_i];
                    GC.KeepAlive(this);
                    return ret;
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }
        }

        #endregion

        #region Methods

        public virtual bool MoveNext()
        {
            // Increments before comparing. On a 2-row table, successive calls return true, true,
            // false, leaving m_i at 2.
            ++m_i;
            bool ret = m_i < m_col.Count;
            GC.KeepAlive(this);
            return ret;
        }

        public virtual void Reset()
        {
            // Restores the before-first position, so the next MoveNext lands on row 0.
            m_i = -1;
        }
        #endregion
    }
}
