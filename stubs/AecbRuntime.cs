// Stand-in for the host CAD program: the native functions that the library reaches through
// AecbRuntime, and the state of the native objects they serve. They share NativeStore with
// Module1 and answer a status for what an object refuses.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Autodesk.Aec.Building.DatabaseServices;
using BuildingType = Autodesk.Aec.Building.DatabaseServices.Type;

/// <summary>
/// A supply pipe table: the native equivalent pipe length records that it has taken over, in
/// order. It deletes them on remove, on clear and when it is deleted itself.
/// </summary>
public class NativeSupplyPipeTable : NativeObject
{
    public readonly List<IntPtr> Records = new List<IntPtr>();

    protected internal override void Release()
    {
        foreach (IntPtr record in Records)
        {
            NativeStore.Delete(record);
        }
        Records.Clear();
    }
}

/// <summary>
/// An equivalent pipe length record: its type, and its subtype as a zero-terminated UTF-16 string
/// in unmanaged memory, valid while the record lives.
/// </summary>
public class NativeEquivPipeLengthRecord : NativeObject
{
    public BuildingType Type;
    public IntPtr Subtype = Marshal.StringToHGlobalUni("");

    protected internal override void Release()
    {
        Marshal.FreeHGlobal(Subtype);
    }
}

/// <summary>
/// A schematic pipe. Curves are what the host side puts on the run, each a start and an end
/// station along it; Nodes is what UpdateNodes last built from them. Index 0 of the rise/drop
/// arrays is the start of the pipe, index 1 its end.
/// </summary>
public class NativeSchematicPipe : NativeObject
{
    public double Size;
    public bool SizeLocked;
    public double CalculatedSize;
    public double Slope;
    public double Flow;
    public double Velocity;
    public bool UseReferencedGeometry;
    public bool IsLengthOverride;
    public double LengthOverride;
    public readonly bool[] RiseDropOverride = new bool[2];
    public readonly double[] RiseDropElevation = new double[2];
    public readonly List<(double Start, double End)> Curves = new List<(double Start, double End)>();
    public readonly List<double> Nodes = new List<double>();
}

/// <summary>
/// A schematic pipe style: crossing and connection settings, and its standard sizes, each held
/// once.
/// </summary>
public class NativeSchematicPipeStyle : NativeObject
{
    public SchematicCrossingType CrossingType;
    public double CrossingSize;
    public ConnectionType ConnectionType;
    public readonly List<double> Sizes = new List<double>();
}

public static class AecbRuntime
{
    #region Sanitary pipe table: stacks

    public static unsafe int xs(AecbDbSanitaryPipeTableDef* table)
    {
        return NativeStore.Get<NativeSanitaryPipeTable>(table).Stacks.Count;
    }

    public static unsafe int xr(AecbDbSanitaryPipeTableDef* table, double size, double minValue, double maxValue)
    {
        NativeStore.Get<NativeSanitaryPipeTable>(table).Stacks.Add(new double[] { size, minValue, maxValue });
        return NativeStatus.Ok;
    }

    public static unsafe int xq(AecbDbSanitaryPipeTableDef* table, int index, double* size, double* minValue, double* maxValue)
    {
        double[] row = NativeSanitaryPipeTable.Row(NativeStore.Get<NativeSanitaryPipeTable>(table).Stacks, index);
        if (null == row)
        {
            return NativeStatus.OutOfRange;
        }
        *size = row[0];
        *minValue = row[1];
        *maxValue = row[2];
        return NativeStatus.Ok;
    }

    public static unsafe int xt(AecbDbSanitaryPipeTableDef* table, int index, double size, double minValue, double maxValue)
    {
        return NativeSanitaryPipeTable.Set(NativeStore.Get<NativeSanitaryPipeTable>(table).Stacks, index, size, minValue, maxValue);
    }

    public static unsafe int xp(AecbDbSanitaryPipeTableDef* table, int index)
    {
        return NativeSanitaryPipeTable.RemoveAt(NativeStore.Get<NativeSanitaryPipeTable>(table).Stacks, index);
    }

    public static unsafe int xo(AecbDbSanitaryPipeTableDef* table)
    {
        NativeStore.Get<NativeSanitaryPipeTable>(table).Stacks.Clear();
        return NativeStatus.Ok;
    }

    #endregion

    #region Supply pipe table and its equivalent pipe length records

    public static unsafe int xd(AecbDbSupplyPipeTableDef* table)
    {
        return NativeStore.Get<NativeSupplyPipeTable>(table).Records.Count;
    }

    public static unsafe AecbEquivPipeLengthRecord* xc(AecbDbSupplyPipeTableDef* table, int index)
    {
        List<IntPtr> records = NativeStore.Get<NativeSupplyPipeTable>(table).Records;
        return NativeStore.InRange(records, index) ? (AecbEquivPipeLengthRecord*)records[index] : null;
    }

    public static unsafe int xb(AecbDbSupplyPipeTableDef* table, AecbEquivPipeLengthRecord* record)
    {
        NativeStore.Get<NativeSupplyPipeTable>(table).Records.Add(new IntPtr(record));
        return NativeStatus.Ok;
    }

    /// <summary>
    /// Inserts before index; index may be the count, which appends.
    /// </summary>
    public static unsafe int xa(AecbDbSupplyPipeTableDef* table, int index, AecbEquivPipeLengthRecord* record)
    {
        List<IntPtr> records = NativeStore.Get<NativeSupplyPipeTable>(table).Records;
        if (index < 0 || index > records.Count)
        {
            return NativeStatus.OutOfRange;
        }
        records.Insert(index, new IntPtr(record));
        return NativeStatus.Ok;
    }

    public static unsafe int wz(AecbDbSupplyPipeTableDef* table, int index)
    {
        List<IntPtr> records = NativeStore.Get<NativeSupplyPipeTable>(table).Records;
        if (!NativeStore.InRange(records, index))
        {
            return NativeStatus.OutOfRange;
        }
        NativeStore.Delete(records[index]);
        records.RemoveAt(index);
        return NativeStatus.Ok;
    }

    public static unsafe int wy(AecbDbSupplyPipeTableDef* table)
    {
        NativeStore.Get<NativeSupplyPipeTable>(table).Release();
        return NativeStatus.Ok;
    }

    public static unsafe BuildingType wv(AecbEquivPipeLengthRecord* record)
    {
        return NativeStore.Get<NativeEquivPipeLengthRecord>(record).Type;
    }

    /// <summary>
    /// With setSubtype, the subtype becomes the type's name as text; without it, it stays.
    /// </summary>
    public static unsafe int ww(AecbEquivPipeLengthRecord* record, BuildingType type, bool setSubtype)
    {
        NativeEquivPipeLengthRecord state = NativeStore.Get<NativeEquivPipeLengthRecord>(record);
        state.Type = type;
        if (setSubtype)
        {
            Marshal.FreeHGlobal(state.Subtype);
            state.Subtype = Marshal.StringToHGlobalUni(type.ToString());
        }
        return NativeStatus.Ok;
    }

    public static unsafe char* wt(AecbEquivPipeLengthRecord* record)
    {
        return (char*)NativeStore.Get<NativeEquivPipeLengthRecord>(record).Subtype;
    }

    #endregion

    #region Schematic pipe

    /// <summary>
    /// Rebuilds the node list: the curves' ends, in the curves' order, each once.
    /// </summary>
    public static unsafe int za(AecbDbSchematicPipe* pipe)
    {
        NativeSchematicPipe state = NativeStore.Get<NativeSchematicPipe>(pipe);
        state.Nodes.Clear();
        foreach ((double Start, double End) curve in state.Curves)
        {
            foreach (double node in new double[] { curve.Start, curve.End })
            {
                if (!state.Nodes.Contains(node))
                {
                    state.Nodes.Add(node);
                }
            }
        }
        return NativeStatus.Ok;
    }

    public static unsafe int yz(AecbDbSchematicPipe* pipe)
    {
        NativeStore.Get<NativeSchematicPipe>(pipe).Curves.Sort((a, b) => a.Start.CompareTo(b.Start));
        return NativeStatus.Ok;
    }

    public static unsafe int zd(AecbDbSchematicPipe* pipe)
    {
        return NativeStore.Get<NativeSchematicPipe>(pipe).Curves.Count;
    }

    public static unsafe int yy(AecbDbSchematicPipe* pipe, int index)
    {
        List<(double Start, double End)> curves = NativeStore.Get<NativeSchematicPipe>(pipe).Curves;
        if (!NativeStore.InRange(curves, index))
        {
            return NativeStatus.OutOfRange;
        }
        curves.RemoveAt(index);
        return NativeStatus.Ok;
    }

    public static unsafe int yx(AecbDbSchematicPipe* pipe)
    {
        NativeStore.Get<NativeSchematicPipe>(pipe).Curves.Clear();
        return NativeStatus.Ok;
    }

    public static unsafe bool yw(AecbDbSchematicPipe* pipe) { return NativeStore.Get<NativeSchematicPipe>(pipe).UseReferencedGeometry; }
    public static unsafe int yv(AecbDbSchematicPipe* pipe, bool value) { NativeStore.Get<NativeSchematicPipe>(pipe).UseReferencedGeometry = value; return NativeStatus.Ok; }
    public static unsafe double yq(AecbDbSchematicPipe* pipe) { return NativeStore.Get<NativeSchematicPipe>(pipe).Size; }
    public static unsafe int yp(AecbDbSchematicPipe* pipe, double value) { NativeStore.Get<NativeSchematicPipe>(pipe).Size = value; return NativeStatus.Ok; }
    public static unsafe bool yo(AecbDbSchematicPipe* pipe) { return NativeStore.Get<NativeSchematicPipe>(pipe).SizeLocked; }
    public static unsafe int yn(AecbDbSchematicPipe* pipe, bool value) { NativeStore.Get<NativeSchematicPipe>(pipe).SizeLocked = value; return NativeStatus.Ok; }
    public static unsafe double ym(AecbDbSchematicPipe* pipe) { return NativeStore.Get<NativeSchematicPipe>(pipe).CalculatedSize; }
    public static unsafe int yl(AecbDbSchematicPipe* pipe, double value) { NativeStore.Get<NativeSchematicPipe>(pipe).CalculatedSize = value; return NativeStatus.Ok; }
    public static unsafe double yk(AecbDbSchematicPipe* pipe) { return NativeStore.Get<NativeSchematicPipe>(pipe).Slope; }
    public static unsafe int yj(AecbDbSchematicPipe* pipe, double value) { NativeStore.Get<NativeSchematicPipe>(pipe).Slope = value; return NativeStatus.Ok; }
    public static unsafe bool yi(AecbDbSchematicPipe* pipe) { return NativeStore.Get<NativeSchematicPipe>(pipe).IsLengthOverride; }
    public static unsafe double yh(AecbDbSchematicPipe* pipe) { return NativeStore.Get<NativeSchematicPipe>(pipe).LengthOverride; }
    public static unsafe double ye(AecbDbSchematicPipe* pipe) { return NativeStore.Get<NativeSchematicPipe>(pipe).Flow; }
    public static unsafe int yd(AecbDbSchematicPipe* pipe, double value) { NativeStore.Get<NativeSchematicPipe>(pipe).Flow = value; return NativeStatus.Ok; }
    public static unsafe double yc(AecbDbSchematicPipe* pipe) { return NativeStore.Get<NativeSchematicPipe>(pipe).Velocity; }
    public static unsafe int yb(AecbDbSchematicPipe* pipe, double value) { NativeStore.Get<NativeSchematicPipe>(pipe).Velocity = value; return NativeStatus.Ok; }

    public static unsafe int yg(AecbDbSchematicPipe* pipe, double length)
    {
        NativeSchematicPipe state = NativeStore.Get<NativeSchematicPipe>(pipe);
        state.LengthOverride = length;
        state.IsLengthOverride = true;
        return NativeStatus.Ok;
    }

    public static unsafe int yf(AecbDbSchematicPipe* pipe)
    {
        NativeStore.Get<NativeSchematicPipe>(pipe).IsLengthOverride = false;
        return NativeStatus.Ok;
    }

    public static unsafe bool ya(AecbDbSchematicPipe* pipe)
    {
        bool[] use = NativeStore.Get<NativeSchematicPipe>(pipe).RiseDropOverride;
        return use[0] || use[1];
    }

    public static unsafe bool xz(AecbDbSchematicPipe* pipe, bool atStart)
    {
        return NativeStore.Get<NativeSchematicPipe>(pipe).RiseDropOverride[atStart ? 0 : 1];
    }

    public static unsafe int xy(AecbDbSchematicPipe* pipe, bool value, bool atStart, bool atEnd)
    {
        bool[] use = NativeStore.Get<NativeSchematicPipe>(pipe).RiseDropOverride;
        if (atStart)
        {
            use[0] = value;
        }
        if (atEnd)
        {
            use[1] = value;
        }
        return NativeStatus.Ok;
    }

    public static unsafe int xw(AecbDbSchematicPipe* pipe, double elevation, bool atStart)
    {
        NativeStore.Get<NativeSchematicPipe>(pipe).RiseDropElevation[atStart ? 0 : 1] = elevation;
        return NativeStatus.Ok;
    }

    #endregion

    #region Schematic pipe style

    public static unsafe SchematicCrossingType zs(AecbDbSchematicPipeStyle* style) { return NativeStore.Get<NativeSchematicPipeStyle>(style).CrossingType; }
    public static unsafe int zr(AecbDbSchematicPipeStyle* style, SchematicCrossingType value) { NativeStore.Get<NativeSchematicPipeStyle>(style).CrossingType = value; return NativeStatus.Ok; }
    public static unsafe double zq(AecbDbSchematicPipeStyle* style) { return NativeStore.Get<NativeSchematicPipeStyle>(style).CrossingSize; }
    public static unsafe int zp(AecbDbSchematicPipeStyle* style, double value) { NativeStore.Get<NativeSchematicPipeStyle>(style).CrossingSize = value; return NativeStatus.Ok; }
    public static unsafe ConnectionType zo(AecbDbSchematicPipeStyle* style) { return NativeStore.Get<NativeSchematicPipeStyle>(style).ConnectionType; }
    public static unsafe int zn(AecbDbSchematicPipeStyle* style, ConnectionType value) { NativeStore.Get<NativeSchematicPipeStyle>(style).ConnectionType = value; return NativeStatus.Ok; }

    public static unsafe int zk(AecbDbSchematicPipeStyle* style, double size)
    {
        List<double> sizes = NativeStore.Get<NativeSchematicPipeStyle>(style).Sizes;
        if (sizes.Contains(size))
        {
            return NativeStatus.AlreadyHeld;
        }
        sizes.Add(size);
        return NativeStatus.Ok;
    }

    public static unsafe int zj(AecbDbSchematicPipeStyle* style, double size)
    {
        return NativeStore.Get<NativeSchematicPipeStyle>(style).Sizes.Remove(size) ? NativeStatus.Ok : NativeStatus.NotHeld;
    }

    public static unsafe int zi(AecbDbSchematicPipeStyle* style)
    {
        NativeStore.Get<NativeSchematicPipeStyle>(style).Sizes.Clear();
        return NativeStatus.Ok;
    }

    public static unsafe bool zh(AecbDbSchematicPipeStyle* style)
    {
        return NativeStore.Get<NativeSchematicPipeStyle>(style).Sizes.Count > 0;
    }

    #endregion
}
