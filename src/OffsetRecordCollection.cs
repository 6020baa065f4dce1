/*
 * Holds per-size slope rows (a size with minimum, medium and maximum slope) as immutable records
 * and exposes a SanitaryPipeTableDefinition's native offset rows as a non-generic IList. No rows
 * are kept on the managed side. Count, the indexer, Add, RemoveAt and Clear each call native code
 * through m_pTable.GetImpObj(), and the indexer checks bounds against a freshly read Count.
 * Lookup, insertion and removal by value throw InvalidOperationException, so rows are reached by
 * index or by enumeration. GC.KeepAlive after each native call keeps the wrapper reachable while
 * its pointer is in use.
 */
using Autodesk.AutoCAD.Runtime;
using System;
using System.ComponentModel;
using System.Collections;

namespace Autodesk.Aec.Building.Plumbing.DatabaseServices
{
    /// <summary>
    /// The four doubles of one offset row. Its fields are internal so the collection can pass them
    /// to native code without going through the properties.
    /// </summary>
    public sealed class OffsetRecord
    {
        public double Size
        {
            get
            {
                return m_size;
            }
        }

        public double MinSlope
        {
            get
            {
                return m_minSlope;
            }
        }

        public double MediumSlope
        {
            get
            {
                return m_mediumSlope;
            }
        }

        public double MaxSlope
        {
            get
            {
                return m_maxSlope;
            }
        }

        public OffsetRecord(double size, double minSlope, double mediumSlope, double maxSlope)
        {
            m_size = size;
            m_minSlope = minSlope;
            m_mediumSlope = mediumSlope;
            m_maxSlope = maxSlope;
        }

        internal double m_size;
        internal double m_minSlope;
        internal double m_mediumSlope;
        internal double m_maxSlope;
    }

    public sealed class OffsetRecordCollection : System.Collections.IList
    {
        #region Methods

        /// <summary>
        /// The typed entry point forwards to the ICollection.CopyTo below, sharing its checks.
        /// </summary>
        public void CopyTo(OffsetRecord[] array, int start)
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

            // Example: Count 2 and index 3 need an array of length 5 or more. A two-dimensional
            // array, or an index at or past the array length, throws ArgumentException.
            if ((array.Rank == 1) && (index < array.Length)
                && ((Count + index) <= array.Length))
            {
                // Each element is a new OffsetRecord read from native code, and Count is re-read
                // on every iteration.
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
        /// Appends the row (size and its three slopes) to the native table. Rows are appended, so
        /// its index is the count less one.
        /// </summary>
        public unsafe int Add(OffsetRecord item)
        {
            // Fields go in the order size, min, medium, max. A null item throws
            // NullReferenceException when its fields are read, before the native call.
            Interop.Check(Module1.xm(m_pTable.GetImpObj(),
                item.m_size, item.m_minSlope, item.m_mediumSlope, item.m_maxSlope));

            GC.KeepAlive(this);

            // With 6 rows before the call, Count is 7 afterwards and 6 is returned.
            return Count - 1;
        }

        /// <summary>
        /// A non-null object that is not an OffsetRecord throws InvalidCastException at the cast.
        /// </summary>
        int System.Collections.IList.Add(object value)
        {
            return Add((OffsetRecord)value);
        }

        bool System.Collections.IList.Contains(object value)
        {
            return Contains((OffsetRecord)value);
        }

        public bool Contains(OffsetRecord item)
        {
            throw new InvalidOperationException();
        }

        public int IndexOf(OffsetRecord item)
        {
            throw new InvalidOperationException();
        }

        int System.Collections.IList.IndexOf(object value)
        {
            OffsetRecord item = (OffsetRecord)value;
            throw new InvalidOperationException();
        }

        public void Insert(int index, OffsetRecord item)
        {
            throw new InvalidOperationException();
        }

        void System.Collections.IList.Insert(int index, object value)
        {
            OffsetRecord item = (OffsetRecord)value;
            throw new InvalidOperationException();
        }

        public void Remove(OffsetRecord item)
        {
            throw new InvalidOperationException();
        }

        void System.Collections.IList.Remove(object value)
        {
            OffsetRecord item = (OffsetRecord)value;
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
                this[index] = (OffsetRecord)value;
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new OffsetRecordCollectionEnumerator(this);
        }

        #endregion

        #region Properties

        [Category("Miscellaneous")]
        public unsafe int Count
        {
            get
            {
                // Read from native code on each access, so every bounds check and loop test costs
                // one call.
                int ret = Module1.xn(m_pTable.GetImpObj());

                GC.KeepAlive(this);

                return ret;
            }
        }

        /// <summary>
        /// Get reads the row into a new record; set writes the whole row at index.
        /// </summary>
        [Category("Miscellaneous")]
        public unsafe OffsetRecord this[int index]
        {
            get
            {
                // Bounds use the Count just read, so on an empty table every index throws
                // ArgumentOutOfRangeException.
                int count = Count;

                if ((index >= 0) && (index < count))
                {
                    double size, minSlope, mediumSlope, maxSlope;

                    // The four locals receive the row through their addresses. Interop.Check gets
                    // the status before the record is built from them.
                    Interop.Check(Module1.xl(m_pTable.GetImpObj(), index, &size, &minSlope, &mediumSlope, &maxSlope));
                    GC.KeepAlive(this);

                    return new OffsetRecord(size, minSlope, mediumSlope, maxSlope);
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
                    // Replaces all four values of a row that already exists. A null value throws
                    // NullReferenceException when its fields are read.
                    Interop.Check(Module1.wg(m_pTable.GetImpObj(), index,
                        value.m_size, value.m_minSlope, value.m_mediumSlope, value.m_maxSlope));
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
        /// Removal is by index only. Values outside 0 to Count - 1 throw before any native call.
        /// </summary>
        public unsafe void RemoveAt(int index)
        {
            int count = Count;

            if ((index >= 0) && (index < count))
            {
                Interop.Check(Module1.xk(m_pTable.GetImpObj(), index));

                GC.KeepAlive(this);
            }
            else
            {
                throw new ArgumentOutOfRangeException("index");
            }
        }

        public unsafe void Clear()
        {
            Interop.Check(Module1.xj(m_pTable.GetImpObj()));

            GC.KeepAlive(this);
        }

        #endregion

        #region Private and internal members

        /// <summary>
        /// Created once by SanitaryPipeTableDefinition.OffsetRecords and cached there.
        /// </summary>
        internal OffsetRecordCollection(SanitaryPipeTableDefinition pTable)
        {
            m_pTable = pTable;
        }

        /// <summary>
        /// The owning definition. Its native pointer is fetched fresh for each call.
        /// </summary>
        private SanitaryPipeTableDefinition m_pTable;
        #endregion
    }
}
