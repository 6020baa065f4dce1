using System;
using System.Collections;
using System.ComponentModel;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Aec.DatabaseServices;
using Autodesk.Aec.Building.DatabaseServices;

namespace Autodesk.Aec.Building.Plumbing.DatabaseServices
{
	/// <summary>
	/// Wraps the rows of a SanitaryPipeTableDefinition as a non-generic IList; nothing is cached on
	/// the managed side, so every count, read, write and removal goes straight to the native table
	/// reached through m_pTable.
	/// </summary>
	public sealed class StackRecordCollection : System.Collections.IList
	{
		/// <summary>
		/// Typed entry point that forwards to the ICollection.CopyTo below, so both share one set
		/// of bounds checks.
		/// </summary>
		public void CopyTo(StackRecord[] array, int start)
		{
			((System.Collections.ICollection)this).CopyTo(array, start);		
		}

		void System.Collections.ICollection.CopyTo(Array array, int index)
		{
			if (null == array)
				throw new ArgumentNullException("array");
			if (index < 0)
				throw new ArgumentOutOfRangeException("start");
			// Example: with Count 3, index 2 and an array of length 5, rows land in slots 2, 3 and
			// 4 (3 + 2 = 5 fits); the same call on an array of length 4 throws here before
			// anything is written.
			if (array.Rank != 1 || index >= array.Length || Count + index > array.Length)
				throw new ArgumentException("Error in array bounds");
			unsafe
			{
				// Count is re-read from the native table on each pass, and each element is fetched
				// through this[i], which rebuilds the record from native values.
				for (int i = 0; i < Count; i++)
				{
					((IList)array)[i + index] = this[i];
				}
				// Keeps this wrapper reachable until the native work is done, so it can't be
				// collected while a raw pointer obtained from it is still in use; the same call
				// follows every native call in this file.
				GC.KeepAlive(this);
			}
		}

		object System.Collections.ICollection.SyncRoot { get { return null; } }
		bool System.Collections.ICollection.IsSynchronized { get { return false; } }
		bool IList.IsFixedSize { get { return false; } }
		bool IList.IsReadOnly { get { return false; } }
		/// <summary>
		/// Only the three numeric fields of item reach the native table, so changing item
		/// afterwards has no effect on the stored row.
		/// </summary>
		unsafe public int Add(StackRecord item)
		{
			Interop.Check(AecbRuntime.xr(m_pTable.GetImpObj(), item.m_size, item.m_minValue, item.m_maxValue));
			GC.KeepAlive(this);
			// The native add appends, so the new row's index is the count less one.
			return Count-1;
		}
		/// <summary>
		/// A value of any other type fails the cast with InvalidCastException; the same holds for
		/// the other object-typed members below.
		/// </summary>
		int IList.Add(object value) { return Add((StackRecord)value); }
		bool IList.Contains(object value) { return Contains((StackRecord)value); }

		public bool Contains(StackRecord item)
		{
			throw new InvalidOperationException();
		}

		public int IndexOf(StackRecord item)
		{
			throw new InvalidOperationException();
		}

		int IList.IndexOf(object value)
		{
			StackRecord item = (StackRecord)value;
			throw new InvalidOperationException();
		}

		public void Insert(int index, StackRecord item)
		{
			throw new InvalidOperationException();
		}

		void IList.Insert(int index, object value)
		{
			StackRecord item = (StackRecord)value;
			throw new InvalidOperationException();
		}

		public void Remove(StackRecord item)
		{
			throw new InvalidOperationException();
		}

		void IList.Remove(object value)
		{
			StackRecord item = (StackRecord)value;
			throw new InvalidOperationException();
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = (StackRecord)value; }
		}

		/// <summary>
		/// The enumerator reads the collection live through Count and the indexer, so rows added or
		/// removed during a loop change what it yields.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator() { return new StackRecordCollectionEnumerator(this); }

		[Category("Miscellaneous")]
		public int Count
		{
			get { 
				unsafe {
					// Asked of the native table on every access; callers that loop should hold the
					// value in a local when the table won't change meanwhile.
					int n= AecbRuntime.xs(m_pTable.GetImpObj());
					GC.KeepAlive(this);
					return n;
				}
			}
		}

		[Category("Miscellaneous")]
		unsafe public StackRecord this[int index]
		{
			get
			{
				// Count is read once so the range check and the native read agree on one size;
				// valid indexes are 0 to Count-1.
				int count = Count;
				if (index < 0 || index >= count)
					throw new ArgumentOutOfRangeException("index");
				double size, minValue, maxValue;
				// The native call fills the three locals through their addresses, which is why the
				// accessor is marked unsafe.
				Interop.Check(AecbRuntime.xq(m_pTable.GetImpObj(), index, &size, &minValue, &maxValue));
				GC.KeepAlive(this);
				// A fresh record is built on every read, so editing it changes nothing in the
				// table until it is assigned back through the setter.
				return new StackRecord(size, minValue, maxValue);
			}
			// The whole row is written at index.
			set
			{
				// Only existing rows can be overwritten; new rows come in through Add.
				int count = Count;
				if (index < 0 || index >= count)
					throw new ArgumentOutOfRangeException("index");
				Interop.Check(AecbRuntime.xt(m_pTable.GetImpObj(), index, value.m_size, value.m_minValue, value.m_maxValue));
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Rejects an index outside 0 to Count-1 before the native removal is made.
		/// </summary>
		public void RemoveAt(int index)
		{
			if (index < 0 || index >= Count)
				throw new ArgumentOutOfRangeException("index");
			unsafe
			{
				Interop.Check(AecbRuntime.xp(m_pTable.GetImpObj(), index));
				GC.KeepAlive(this);
			}
		}

		public void Clear()
		{
			unsafe
			{
				Interop.Check(AecbRuntime.xo(m_pTable.GetImpObj()));
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// The owning table definition; holding it keeps the wrapper, and so its native pointer,
		/// alive as long as this collection is.
		/// </summary>
		private SanitaryPipeTableDefinition m_pTable;
		internal StackRecordCollection(SanitaryPipeTableDefinition pTable) 
		{ 
			m_pTable = pTable;
		}
	}
	/// <summary>
	/// Managed wrapper over the native supply pipe table definition, exposing its equivalent pipe
	/// length records as a list.
	/// </summary>
	[Wrapper("AecbDbSupplyPipeTableDef")]
	public class SupplyPipeTableDefinition : Autodesk.Aec.Building.DatabaseServices.DictionaryRecord
	{
		/// <summary>
		/// Reads the raw native pointer and casts it to the native table type; the pointer is only
		/// good while this wrapper stays alive, which is why callers follow their native calls with
		/// GC.KeepAlive.
		/// </summary>
		internal unsafe AecbDbSupplyPipeTableDef* GetImpObj() { void* pp = UnmanagedObject.ToPointer(); GC.KeepAlive(this); return (AecbDbSupplyPipeTableDef*)pp; }
		protected internal SupplyPipeTableDefinition(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) {}

		[Category("Equivalent Plumbing Line Lengths")]
		public EquivalentPipeLengthRecordCollection EquivalentPipeLengthRecords { get { if (null == m_pCollection) m_pCollection = new EquivalentPipeLengthRecordCollection(this); return m_pCollection; } }

		internal EquivalentPipeLengthRecordCollection m_pCollection;
	}
	/// <summary>
	/// List view over the equivalent pipe length records of a SupplyPipeTableDefinition; unlike the
	/// stack rows these records are native objects, so adding and inserting hand the item's native
	/// object itself to the table.
	/// </summary>
	public sealed class EquivalentPipeLengthRecordCollection : System.Collections.IList
	{
		public void CopyTo(EquivalentPipeLengthRecord[] array, int start)
		{
			((System.Collections.ICollection)this).CopyTo(array, start);		
		}

		void System.Collections.ICollection.CopyTo(Array array, int index)
		{
			if (null == array)
				throw new ArgumentNullException("array");
			if (index < 0)
				throw new ArgumentOutOfRangeException("start");
			if (array.Rank != 1 || index >= array.Length || Count + index > array.Length)
				throw new ArgumentException("Error in array bounds");
			unsafe
			{
				for (int i = 0; i < Count; i++)
				{
					((IList)array)[i + index] = this[i];
				}
				GC.KeepAlive(this);
			}
		}

		object System.Collections.ICollection.SyncRoot { get { return null; } }
		bool System.Collections.ICollection.IsSynchronized { get { return false; } }
		bool IList.IsFixedSize { get { return false; } }
		bool IList.IsReadOnly { get { return false; } }
		/// <summary>
		/// The native record behind item is passed by pointer, not copied field by field as with
		/// StackRecordCollection.
		/// </summary>
		unsafe public int Add(EquivalentPipeLengthRecord item)
		{
			AecbDbSupplyPipeTableDef* pTable = m_pTable.GetImpObj();
			AecbEquivPipeLengthRecord* pItem = item.GetImpObj();
			Interop.Check(AecbRuntime.xb(pTable, pItem));
			// After the table has taken the native record, the wrapper is told not to delete it,
			// so disposing or finalizing item won't free memory the table now holds.
			Interop.SetAutoDelete(item, false);
			GC.KeepAlive(this);
			// If the call added one record to four, Count is then 5 and 4 is returned.
			return Count-1;
		}
		int IList.Add(object value) { return Add((EquivalentPipeLengthRecord)value); }

		public bool Contains(EquivalentPipeLengthRecord item)
		{
			throw new InvalidOperationException();
		}

		bool IList.Contains(object value)
		{
			EquivalentPipeLengthRecord item = (EquivalentPipeLengthRecord)value;
			throw new InvalidOperationException();
		}

		public int IndexOf(EquivalentPipeLengthRecord item)
		{
			throw new InvalidOperationException();
		}

		int IList.IndexOf(object value)
		{
			EquivalentPipeLengthRecord item = (EquivalentPipeLengthRecord)value;
			throw new InvalidOperationException();
		}

		/// <summary>
		/// index must name an existing record (0 to Count-1); index Count is rejected, so records
		/// are appended through Add instead.
		/// </summary>
		unsafe public void Insert(int index, EquivalentPipeLengthRecord item)
		{
			int count = Count;
			if (index < 0 || index >= count)
				throw new ArgumentOutOfRangeException("index");
			{
				AecbDbSupplyPipeTableDef* pTable = m_pTable.GetImpObj();
				AecbEquivPipeLengthRecord* pItem = item.GetImpObj();
				Interop.Check(AecbRuntime.xa(pTable, index, pItem));
				// Same hand-over as in Add: the wrapper stops owning the native record once the
				// table holds it.
				Interop.SetAutoDelete(item, false);
				GC.KeepAlive(this);
			}
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, (EquivalentPipeLengthRecord)value);
		}

		public void Remove(EquivalentPipeLengthRecord item)
		{
			throw new InvalidOperationException();
		}

		void IList.Remove(object value)
		{
			Remove((EquivalentPipeLengthRecord)value);
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set
			{
				EquivalentPipeLengthRecord item = (EquivalentPipeLengthRecord)value;
				throw new InvalidOperationException();
			}
		}

		public System.Collections.IEnumerator GetEnumerator() { return new EquivalentPipeLengthRecordCollectionEnumerator(this); }

		[Category("Miscellaneous")]
		public int Count
		{
			get { 
				unsafe {
					int n= AecbRuntime.xd(m_pTable.GetImpObj());
					GC.KeepAlive(this);
					return n;
				}
			}
		}

		[Category("Miscellaneous")]
		unsafe public EquivalentPipeLengthRecord this[int index]
		{
			get
			{
				int count = Count;
				if (index < 0 || index >= count)
					throw new ArgumentOutOfRangeException("index");
				{
					// The returned wrapper is made with autoDelete false, so it never deletes the
					// record, which stays owned by the table; a null native pointer gives a null
					// result rather than an exception.
					AecbEquivPipeLengthRecord* pRet = AecbRuntime.xc(m_pTable.GetImpObj(), index);
					if (pRet != null)
					{
						IntPtr p = new IntPtr(pRet);
						EquivalentPipeLengthRecord rec = new EquivalentPipeLengthRecord(p,false);
						GC.KeepAlive(this);
						return rec;
					}
					GC.KeepAlive(this);
					return null;
				}
			}
			set { throw new InvalidOperationException(); }
		}

		unsafe public void RemoveAt(int index)
		{
			int count = Count;
			if (index < 0 || index >= count)
				throw new ArgumentOutOfRangeException("index");
			{
				// Index checking happens above; the native removal runs only for an index in 0 to
				// Count-1.
				Interop.Check(AecbRuntime.wz(m_pTable.GetImpObj(), index));
				GC.KeepAlive(this);
			}
		}

		unsafe public void Clear()
		{
			Interop.Check(AecbRuntime.wy(m_pTable.GetImpObj()));
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Owning supply table definition; Count, the indexer and the edits all go through its
		/// native pointer.
		/// </summary>
		private SupplyPipeTableDefinition m_pTable;
		internal EquivalentPipeLengthRecordCollection(SupplyPipeTableDefinition pTable) 
		{ 
			m_pTable = pTable;
		}
	}
	/// <summary>
	/// Thin wrapper giving typed native access to a dictionary of sanitary pipe table definitions;
	/// it adds nothing beyond GetImpObj.
	/// </summary>
	[Wrapper("AecbDictSanitaryPipeTableDef")]
	public class DictionarySanitaryPipeTableDefinition : Autodesk.Aec.DatabaseServices.Dictionary
	{
		internal unsafe AecbDictSanitaryPipeTableDef* GetImpObj() { void* pp = UnmanagedObject.ToPointer(); GC.KeepAlive(this); return (AecbDictSanitaryPipeTableDef*)pp; }
		protected internal DictionarySanitaryPipeTableDefinition(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) {}
	}
	[Wrapper("AecbDictSupplyPipeTableDef")]
	public class DictionarySupplyPipeTableDefinition : Autodesk.Aec.DatabaseServices.Dictionary
	{
		internal unsafe AecbDictSupplyPipeTableDef* GetImpObj() { void* pp = UnmanagedObject.ToPointer(); GC.KeepAlive(this); return (AecbDictSupplyPipeTableDef*)pp; }
		protected internal DictionarySupplyPipeTableDefinition(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) {}
	}
	/// <summary>
	/// Wrapper over one native equivalent pipe length record, either owned by the wrapper or, once
	/// added to a table or read from one, owned by the table.
	/// </summary>
	[Wrapper("AecbEquivPipeLengthRecord")]
	public class EquivalentPipeLengthRecord : Autodesk.Aec.DatabaseServices.ImpObject
	{
		internal unsafe AecbEquivPipeLengthRecord* GetImpObj() { void* pp = UnmanagedObject.ToPointer(); GC.KeepAlive(this); return (AecbEquivPipeLengthRecord*)pp; }
		protected internal EquivalentPipeLengthRecord(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) {}

		[Category("General")]
		unsafe public Autodesk.Aec.Building.DatabaseServices.Type Type
		{
			get { Autodesk.Aec.Building.DatabaseServices.Type t = AecbRuntime.wv(GetImpObj()); GC.KeepAlive(this); return t; }
			// The native result goes to Interop.Check, as with the other checked setters in this
			// file.
			set { Interop.Check(AecbRuntime.ww(GetImpObj(), value, true)); GC.KeepAlive(this); }
		}

		[Category("General")]
		unsafe public string Subtype
		{
			// new string over a char pointer copies the characters up to the terminating null, so
			// the returned string doesn't depend on the native buffer afterwards.
			get { string s = new string(AecbRuntime.wt(GetImpObj())); GC.KeepAlive(this); return s; }
		}
	}
	/// <summary>
	/// Managed wrapper over a native schematic pipe; each property reads or writes the native
	/// object directly, with no managed copy of its state.
	/// </summary>
	[Wrapper("AecbDbSchematicPipe")]
	public class SchematicPipe : Autodesk.Aec.Building.DatabaseServices.Member
	{
		internal unsafe AecbDbSchematicPipe* GetImpObj() { void* pp = UnmanagedObject.ToPointer(); GC.KeepAlive(this); return (AecbDbSchematicPipe*)pp; }
		protected internal SchematicPipe(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) {}

		unsafe public void UpdateNodes()
		{
			AecbRuntime.za(GetImpObj());
			GC.KeepAlive(this);
		}

		unsafe public void SortCurvesStartToEnd()
		{
			Interop.Check(AecbRuntime.yz(GetImpObj()));
			GC.KeepAlive(this);
		}

		[Category("Geometry")]
		unsafe public int CurveCount { get { int n = AecbRuntime.zd(GetImpObj()); GC.KeepAlive(this); return n; } }

		/// <summary>
		/// No bounds check is made on the managed side; the index is passed as given to the native
		/// call.
		/// </summary>
		unsafe public void RemoveCurveAt(int index)
		{
			Interop.Check(AecbRuntime.yy(GetImpObj(), index));
			GC.KeepAlive(this);
		}

		unsafe public void RemoveAllCurves()
		{
			Interop.Check(AecbRuntime.yx(GetImpObj()));
			GC.KeepAlive(this);
		}

		[Category("Geometry")]
		unsafe public bool UseReferencedGeometry
		{
			get { bool b = AecbRuntime.yw(GetImpObj()); GC.KeepAlive(this); return b; }
			set { Interop.Check(AecbRuntime.yv(GetImpObj(), value)); GC.KeepAlive(this); }
		}

		[Category("Dimensions"), UnitType(UnitType.Distance)]
		unsafe public double Size
		{
			get { double n = AecbRuntime.yq(GetImpObj()); GC.KeepAlive(this); return n; }
			set { Interop.Check(AecbRuntime.yp(GetImpObj(), value)); GC.KeepAlive(this); }
		}

		[Category("Miscellaneous")]
		unsafe public bool SizeLocked
		{
			get { bool b = AecbRuntime.yo(GetImpObj()); GC.KeepAlive(this); return b; }
			set { Interop.Check(AecbRuntime.yn(GetImpObj(), value)); GC.KeepAlive(this); }
		}

		[Category("Dimensions"), UnitType(UnitType.Distance)]
		unsafe public double CalculatedSize
		{
			get { double n = AecbRuntime.ym(GetImpObj()); GC.KeepAlive(this); return n; }
			set { Interop.Check(AecbRuntime.yl(GetImpObj(), value)); GC.KeepAlive(this); }
		}

		[Category("Slope"), UnitType(UnitType.Angle)]
		unsafe public double Slope
		{
			get { double n = AecbRuntime.yk(GetImpObj()); GC.KeepAlive(this); return n; }
			set { Interop.Check(AecbRuntime.yj(GetImpObj(), value)); GC.KeepAlive(this); }
		}

		[Category("Details")]
		unsafe public bool IsLengthOverride
		{
			get { bool b = AecbRuntime.yi(GetImpObj()); GC.KeepAlive(this); return b; }
		}

		[Category("Details"), UnitType(UnitType.Distance)]
		unsafe public double LengthOverride
		{
			get { double n = AecbRuntime.yh(GetImpObj()); GC.KeepAlive(this); return n; }
			set { Interop.Check(AecbRuntime.yg(GetImpObj(), value)); GC.KeepAlive(this); }
		}

		unsafe public void RemoveLengthOverride()
		{
			Interop.Check(AecbRuntime.yf(GetImpObj()));
			GC.KeepAlive(this);
		}

		[Category("Design Data"), UnitType(UnitType.Unitless)]
		unsafe public double Flow
		{
			get { double n = AecbRuntime.ye(GetImpObj()); GC.KeepAlive(this); return n; }
			set { Interop.Check(AecbRuntime.yd(GetImpObj(), value)); GC.KeepAlive(this); }
		}

		[Category("Design Data"), UnitType(UnitType.Unitless)]
		unsafe public double Velocity
		{
			get { double n = AecbRuntime.yc(GetImpObj()); GC.KeepAlive(this); return n; }
			set { Interop.Check(AecbRuntime.yb(GetImpObj(), value)); GC.KeepAlive(this); }
		}

		[Category("Details")]
		unsafe public bool IsRiseDropElevationOverride
		{
			get { bool b = AecbRuntime.ya(GetImpObj()); GC.KeepAlive(this); return b; }
		}

		/// <summary>
		/// atStart picks which end of the pipe is asked about.
		/// </summary>
		unsafe public bool IsRiseDropElevationOverrideAt(bool atStart)
		{
			bool b = AecbRuntime.xz(GetImpObj(), atStart); GC.KeepAlive(this); return b;
		}

		/// <summary>
		/// The two end flags are passed together, so one call can set the override for the start,
		/// the end or both.
		/// </summary>
		unsafe public void SetUseRiseDropElevationOverride(bool value, bool atStart, bool atEnd)
		{
			Interop.Check(AecbRuntime.xy(GetImpObj(), value, atStart, atEnd));
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Sets the elevation for one end only, chosen by atStart.
		/// </summary>
		unsafe public void SetRiseDropElevationOverride(double elevation, bool atStart)
		{
			Interop.Check(AecbRuntime.xw(GetImpObj(), elevation, atStart));
			GC.KeepAlive(this);
		}
	}
	/// <summary>
	/// Managed wrapper over a native schematic pipe style, holding crossing annotation settings,
	/// the connection type and a list of standard sizes.
	/// </summary>
	[Wrapper("AecbDbSchematicPipeStyle")]
	public class SchematicPipeStyle : Autodesk.Aec.Building.DatabaseServices.DictionaryRecord
	{
		internal unsafe AecbDbSchematicPipeStyle* GetImpObj() { void* pp = UnmanagedObject.ToPointer(); GC.KeepAlive(this); return (AecbDbSchematicPipeStyle*)pp; }
		protected internal SchematicPipeStyle(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) {}

		[Category("Annotation")]
		unsafe public Autodesk.Aec.Building.DatabaseServices.SchematicCrossingType CrossingType
		{
			get { Autodesk.Aec.Building.DatabaseServices.SchematicCrossingType t = AecbRuntime.zs(GetImpObj()); GC.KeepAlive(this); return t; }
			set { AecbRuntime.zr(GetImpObj(), value); GC.KeepAlive(this); }
		}

		[Category("Annotation"), UnitType(UnitType.Unitless)]
		unsafe public double CrossingSize
		{
			get { double n = AecbRuntime.zq(GetImpObj()); GC.KeepAlive(this); return n; }
			set { AecbRuntime.zp(GetImpObj(), value); GC.KeepAlive(this); }
		}

		[Category("Connectors")]
		unsafe public Autodesk.Aec.Building.DatabaseServices.ConnectionType ConnectionType
		{
			get { Autodesk.Aec.Building.DatabaseServices.ConnectionType t = AecbRuntime.zo(GetImpObj()); GC.KeepAlive(this); return t; }
			set { Interop.Check(AecbRuntime.zn(GetImpObj(), value)); GC.KeepAlive(this); }
		}

		unsafe public void AddSize(double size)
		{
			Interop.Check(AecbRuntime.zk(GetImpObj(), size));
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Sizes are removed by value, not by position, so the argument should match a size that
		/// was added.
		/// </summary>
		unsafe public void RemoveSize(double size)
		{
			Interop.Check(AecbRuntime.zj(GetImpObj(), size));
			GC.KeepAlive(this);
		}

		unsafe public void RemoveAllSizes()
		{
			Interop.Check(AecbRuntime.zi(GetImpObj()));
			GC.KeepAlive(this);
		}

		[Category("Standard Sizes")]
		unsafe public bool HasStandardSizes
		{
			get { bool b = AecbRuntime.zh(GetImpObj()); GC.KeepAlive(this); return b; }
		}
	}
}
namespace Autodesk.Aec.Building.Plumbing.DatabaseServices
{
	/// <summary>
	/// Forward-only cursor over a BranchRecordCollection; it holds no copy of the rows and reads
	/// each one through the collection when Current is asked.
	/// </summary>
	class BranchRecordCollectionEnumerator : System.Collections.IEnumerator
	{
		private Autodesk.Aec.Building.Plumbing.DatabaseServices.BranchRecordCollection m_col;
		private int m_i;
		object System.Collections.IEnumerator.Current { get { return Current; } }
		[Category("Miscellaneous")]
		public BranchRecord Current
		{
			get { 
				// Current is defined only while the cursor is at 0 to Count-1; before the first
				// MoveNext, after the last, or when rows have since been removed, it throws.
				if (m_i>=0) {
					if (m_i<m_col.Count) {
						BranchRecord tmp = m_col[m_i];
						System.GC.KeepAlive(this);
						return tmp;
					}
				}
				throw new System.InvalidOperationException();
			}
		}
		/// <summary>
		/// Moves first, then tests. Example: with 2 rows, calls yield index 0 (true), 1 (true), 2
		/// (false).
		/// </summary>
		public virtual bool MoveNext() { m_i++; bool tmp = m_i < m_col.Count; System.GC.KeepAlive(this); return tmp; }
		/// <summary>
		/// Puts the cursor back before the first row, so the next MoveNext goes to index 0.
		/// </summary>
		public virtual void Reset() { m_i = -1; }
		public BranchRecordCollectionEnumerator(Autodesk.Aec.Building.Plumbing.DatabaseServices.BranchRecordCollection col) 
		{ 
			m_col = col; 
			// Starting at -1 makes the first MoveNext land on row 0.
			m_i = -1; 
		}
	}
	/// <summary>
	/// Same cursor scheme as the branch enumerator, over an OffsetRecordCollection.
	/// </summary>
	class OffsetRecordCollectionEnumerator : System.Collections.IEnumerator
	{
		private Autodesk.Aec.Building.Plumbing.DatabaseServices.OffsetRecordCollection m_col;
		private int m_i;
		object System.Collections.IEnumerator.Current { get { return Current; } }
		[Category("Miscellaneous")]
		public OffsetRecord Current
		{
			get { 
				if (m_i>=0) {
					if (m_i<m_col.Count) {
						OffsetRecord tmp = m_col[m_i];
						System.GC.KeepAlive(this);
						return tmp;
					}
				}
				throw new System.InvalidOperationException();
			}
		}
		public virtual bool MoveNext() { m_i++; bool tmp = m_i < m_col.Count; System.GC.KeepAlive(this); return tmp; }
		public virtual void Reset() { m_i = -1; }
		public OffsetRecordCollectionEnumerator(Autodesk.Aec.Building.Plumbing.DatabaseServices.OffsetRecordCollection col) 
		{ 
			m_col = col; 
			m_i = -1; 
		}
	}
	/// <summary>
	/// Same cursor scheme over a StackRecordCollection; since its indexer builds a new record each
	/// time, each read of Current returns a fresh object.
	/// </summary>
	class StackRecordCollectionEnumerator : System.Collections.IEnumerator
	{
		private Autodesk.Aec.Building.Plumbing.DatabaseServices.StackRecordCollection m_col;
		private int m_i;
		object System.Collections.IEnumerator.Current { get { return Current; } }
		[Category("Miscellaneous")]
		public StackRecord Current
		{
			get { 
				if (m_i>=0) {
					if (m_i<m_col.Count) {
						StackRecord tmp = m_col[m_i];
						System.GC.KeepAlive(this);
						return tmp;
					}
				}
				throw new System.InvalidOperationException();
			}
		}
		public virtual bool MoveNext() { m_i++; bool tmp = m_i < m_col.Count; System.GC.KeepAlive(this); return tmp; }
		public virtual void Reset() { m_i = -1; }
		public StackRecordCollectionEnumerator(Autodesk.Aec.Building.Plumbing.DatabaseServices.StackRecordCollection col) 
		{ 
			m_col = col; 
			m_i = -1; 
		}
	}
	/// <summary>
	/// Same cursor scheme over an EquivalentPipeLengthRecordCollection; each read of Current gives
	/// a new non-owning wrapper, or null where the native table returns no record.
	/// </summary>
	class EquivalentPipeLengthRecordCollectionEnumerator : System.Collections.IEnumerator
	{
		private Autodesk.Aec.Building.Plumbing.DatabaseServices.EquivalentPipeLengthRecordCollection m_col;
		private int m_i;
		object System.Collections.IEnumerator.Current { get { return Current; } }
		[Category("Miscellaneous")]
		public EquivalentPipeLengthRecord Current
		{
			get { 
				if (m_i>=0) {
					if (m_i<m_col.Count) {
						EquivalentPipeLengthRecord tmp = m_col[m_i];
						System.GC.KeepAlive(this);
						return tmp;
					}
				}
				throw new System.InvalidOperationException();
			}
		}
		public virtual bool MoveNext() { m_i++; bool tmp = m_i < m_col.Count; System.GC.KeepAlive(this); return tmp; }
		public virtual void Reset() { m_i = -1; }
		public EquivalentPipeLengthRecordCollectionEnumerator(Autodesk.Aec.Building.Plumbing.DatabaseServices.EquivalentPipeLengthRecordCollection col) 
		{ 
			m_col = col; 
			m_i = -1; 
		}
	}
}
