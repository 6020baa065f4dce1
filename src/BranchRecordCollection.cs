/*
 * Holds size/value rows as immutable records and exposes the native branch rows of a
 * SanitaryPipeTableDefinition as a non-generic IList. The collection keeps no rows of its own.
 * Every member reaches the table through m_pTable.GetImpObj(), and Count is re-read from native
 * code, so each answer reflects the table at the moment of the call. Each read builds a fresh
 * BranchRecord, and the index is checked against the live Count before any read, write or removal.
 * Lookup, insertion and removal by value throw InvalidOperationException. Each native call is
 * followed by GC.KeepAlive so the wrapper stays reachable while the raw pointer is in use.
 */
using Autodesk.AutoCAD.Runtime;
using System;
using System.ComponentModel;
using System.Collections;
using Autodesk.Aec.Building.DatabaseServices;

namespace Autodesk.Aec.Building.Plumbing.DatabaseServices
{
    /// <summary>
    /// Immutable pair for one branch row. Its fields are internal so the collection can pass them
    /// straight to native calls.
    /// </summary>
    public sealed class BranchRecord
    {
        public double Size
        {
            get
            {
                return m_size;
            }
        }

        public double Value
        {
            get
            {
                return m_value;
            }
        }

        public BranchRecord(double size, double value)
        {
            m_size = size;
            m_value = value;
        }

        internal double m_size;
        internal double m_value;
    }

    public sealed class BranchRecordCollection : System.Collections.IList
    {
        #region Methods

        /// <summary>
        /// The typed entry point forwards to the ICollection.CopyTo below, so both share the same
        /// bounds checks.
        /// </summary>
        public void CopyTo(BranchRecord[] array, int start)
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

            // Only one-dimensional arrays are accepted. Example: with Count 3, index 2 fits an
            // array of length 5 (3 + 2 <= 5) but not one of length 4.
            if ((array.Rank == 1) && (index < array.Length)
                && ((Count + index) <= array.Length))
            {
                // Count is re-read from native code on every pass, and each this[i] builds a new
                // BranchRecord, so the array receives new objects rather than references to stored
                // rows.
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
        /// Appends the row (size and value) to the native table. Rows are appended, so its
        /// index is the count less one.
        /// </summary>
        public unsafe int Add(BranchRecord item)
        {
            // A null item throws NullReferenceException when its fields are read, before the
            // native call is made.
            Interop.Check(Module1.xh(m_pTable.GetImpObj(), item.m_size, item.m_value));

            GC.KeepAlive(this);

            // Count is read after the append. With 4 rows beforehand the table holds 5, and 4 is
            // returned.
            return Count - 1;
        }

        /// <summary>
        /// The IList entry points cast the object argument, so a non-null value of another type
        /// throws InvalidCastException.
        /// </summary>
        int System.Collections.IList.Add(object value)
        {
            return Add((BranchRecord)value);
        }

        bool System.Collections.IList.Contains(object value)
        {
            return Contains((BranchRecord)value);
        }

        public bool Contains(BranchRecord item)
        {
            throw new InvalidOperationException();
        }

        public int IndexOf(BranchRecord item)
        {
            throw new InvalidOperationException();
        }

        int System.Collections.IList.IndexOf(object value)
        {
            BranchRecord item = (BranchRecord)value;
            throw new InvalidOperationException();
        }

        public void Insert(int index, BranchRecord item)
        {
            throw new InvalidOperationException();
        }

        void System.Collections.IList.Insert(int index, object value)
        {
            BranchRecord item = (BranchRecord)value;
            throw new InvalidOperationException();
        }

        public void Remove(BranchRecord item)
        {
            throw new InvalidOperationException();
        }

        void System.Collections.IList.Remove(object value)
        {
            BranchRecord item = (BranchRecord)value;
            throw new InvalidOperationException();
        }

        object System.Collections.IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                this[index] = (BranchRecord)value;
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new BranchRecordCollectionEnumerator(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Queried from native code on each access rather than cached, so loops that test Count pay
        /// one native call per step.
        /// </summary>
        [Category("Miscellaneous")]
        public unsafe int Count
        {
            get
            {
                int ret = Module1.xi(m_pTable.GetImpObj());

                GC.KeepAlive(this);

                return ret;
            }
        }

        /// <summary>
        /// Get reads the row into a new record; set writes the whole row at index.
        /// </summary>
        [Category("Miscellaneous")]
        public unsafe BranchRecord this[int index]
        {
            get
            {
                // Valid indices run from 0 to Count - 1. With 3 rows, index 3 or -1 throws
                // ArgumentOutOfRangeException.
                int count = Count;

                if ((index >= 0) && (index < count))
                {
                    double size, value;

                    // size and value are stack locals whose addresses serve as out-parameters for
                    // the native read. The status is handed to Interop.Check before the record is
                    // built.
                    Interop.Check(Module1.xg(m_pTable.GetImpObj(), index, &size, &value));
                    GC.KeepAlive(this);

                    return new BranchRecord(size, value);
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
                    // The setter never appends, so the index must already exist. A null value
                    // throws NullReferenceException when its fields are read.
                    Interop.Check(Module1.wh(m_pTable.GetImpObj(), index, value.m_size, value.m_value));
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
        /// Removal is by index only, under the same 0 to Count - 1 bound as the indexer.
        /// </summary>
        public unsafe void RemoveAt(int index)
        {
            int count = Count;

            if ((index >= 0) && (index < count))
            {
                Interop.Check(Module1.xf(m_pTable.GetImpObj(), index));

                GC.KeepAlive(this);
            }
            else
            {
                throw new ArgumentOutOfRangeException("index");
            }
        }

        public unsafe void Clear()
        {
            Interop.Check(Module1.xe(m_pTable.GetImpObj()));

            GC.KeepAlive(this);
        }

        #endregion
        #region Private and internal members

        /// <summary>
        /// Only this assembly can construct it. SanitaryPipeTableDefinition.BranchRecords builds
        /// one on first use and caches it.
        /// </summary>
        internal BranchRecordCollection(SanitaryPipeTableDefinition pTable)
        {
            m_pTable = pTable;
        }

        /// <summary>
        /// The owning definition. Its native pointer is fetched again on every call rather than
        /// stored.
        /// </summary>
        private SanitaryPipeTableDefinition m_pTable;
        #endregion
    }
}
