// Stand-in for the host CAD program: the native functions that the library reaches through
// Module1, and the state of the native objects they serve. Each keeps its object's state in
// NativeStore and answers a status for what the object refuses.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// A fixture unit table: its rows in order. Each row's fixture name is a zero-terminated UTF-16
/// string in unmanaged memory (or null), valid while the row lives.
/// </summary>
public class NativeFixtureUnitTable : NativeObject
{
    public sealed class Row
    {
        public IntPtr Fixture;
        public int Occupancy;
        public double Cold;
        public double Hot;
        public double Waste;
    }

    public readonly List<Row> Rows = new List<Row>();

    internal void RemoveAt(int index)
    {
        Marshal.FreeHGlobal(Rows[index].Fixture);
        Rows.RemoveAt(index);
    }

    protected internal override void Release()
    {
        while (Rows.Count > 0)
        {
            RemoveAt(Rows.Count - 1);
        }
    }
}

/// <summary>
/// A sanitary pipe table: its stack, branch and offset rows, kept apart, each list in order. A
/// row is its values in the order that the record's constructor takes them.
/// </summary>
public class NativeSanitaryPipeTable : NativeObject
{
    public readonly List<double[]> Stacks = new List<double[]>();
    public readonly List<double[]> Branches = new List<double[]>();
    public readonly List<double[]> Offsets = new List<double[]>();

    /// <summary>
    /// The row at index, or null when there is none.
    /// </summary>
    internal static double[] Row(List<double[]> rows, int index)
    {
        return NativeStore.InRange(rows, index) ? rows[index] : null;
    }

    internal static int Set(List<double[]> rows, int index, params double[] row)
    {
        if (!NativeStore.InRange(rows, index))
        {
            return NativeStatus.OutOfRange;
        }
        rows[index] = row;
        return NativeStatus.Ok;
    }

    internal static int RemoveAt(List<double[]> rows, int index)
    {
        if (!NativeStore.InRange(rows, index))
        {
            return NativeStatus.OutOfRange;
        }
        rows.RemoveAt(index);
        return NativeStatus.Ok;
    }
}

/// <summary>
/// A plumbing system definition: one default elbow, and the cleanout setting.
/// </summary>
public class NativePlumbingSystem : NativeObject
{
    public enum Elbow
    {
        Mitered,
        ShortRadius,
        StandardRadius,
        LongRadius,
        Chamfered
    }

    public Elbow DefaultElbow;
    public bool Cleanout;
}

public static class Module1
{
    #region Fixture unit table

    public static unsafe int wk(AecbDbFixtureUnitTableDef* table)
    {
        return NativeStore.Get<NativeFixtureUnitTable>(table).Rows.Count;
    }

    public static unsafe int wj(AecbDbFixtureUnitTableDef* table, char* fixture, int occupancy, double cold, double hot, double waste)
    {
        IntPtr name = Marshal.StringToHGlobalUni(null == fixture ? null : new string(fixture));
        NativeStore.Get<NativeFixtureUnitTable>(table).Rows.Add(new NativeFixtureUnitTable.Row
        {
            Fixture = name, Occupancy = occupancy, Cold = cold, Hot = hot, Waste = waste
        });
        return NativeStatus.Ok;
    }

    public static unsafe int wi(AecbDbFixtureUnitTableDef* table, int index, char** fixture, int* occupancy, double* cold, double* hot, double* waste)
    {
        List<NativeFixtureUnitTable.Row> rows = NativeStore.Get<NativeFixtureUnitTable>(table).Rows;
        if (!NativeStore.InRange(rows, index))
        {
            return NativeStatus.OutOfRange;
        }
        NativeFixtureUnitTable.Row row = rows[index];
        *fixture = (char*)row.Fixture;
        *occupancy = row.Occupancy;
        *cold = row.Cold;
        *hot = row.Hot;
        *waste = row.Waste;
        return NativeStatus.Ok;
    }

    /// <summary>
    /// Writes a row's loads; its fixture name and occupancy stay.
    /// </summary>
    public static unsafe int wf(AecbDbFixtureUnitTableDef* table, int index, double cold, double hot, double waste)
    {
        List<NativeFixtureUnitTable.Row> rows = NativeStore.Get<NativeFixtureUnitTable>(table).Rows;
        if (!NativeStore.InRange(rows, index))
        {
            return NativeStatus.OutOfRange;
        }
        rows[index].Cold = cold;
        rows[index].Hot = hot;
        rows[index].Waste = waste;
        return NativeStatus.Ok;
    }

    public static unsafe int we(AecbDbFixtureUnitTableDef* table, int index)
    {
        NativeFixtureUnitTable state = NativeStore.Get<NativeFixtureUnitTable>(table);
        if (!NativeStore.InRange(state.Rows, index))
        {
            return NativeStatus.OutOfRange;
        }
        state.RemoveAt(index);
        return NativeStatus.Ok;
    }

    public static unsafe int wd(AecbDbFixtureUnitTableDef* table)
    {
        NativeStore.Get<NativeFixtureUnitTable>(table).Release();
        return NativeStatus.Ok;
    }

    #endregion

    #region Sanitary pipe table: branches and offsets

    public static unsafe int xi(AecbDbSanitaryPipeTableDef* table)
    {
        return NativeStore.Get<NativeSanitaryPipeTable>(table).Branches.Count;
    }

    public static unsafe int xh(AecbDbSanitaryPipeTableDef* table, double size, double value)
    {
        NativeStore.Get<NativeSanitaryPipeTable>(table).Branches.Add(new double[] { size, value });
        return NativeStatus.Ok;
    }

    public static unsafe int xg(AecbDbSanitaryPipeTableDef* table, int index, double* size, double* value)
    {
        double[] row = NativeSanitaryPipeTable.Row(NativeStore.Get<NativeSanitaryPipeTable>(table).Branches, index);
        if (null == row)
        {
            return NativeStatus.OutOfRange;
        }
        *size = row[0];
        *value = row[1];
        return NativeStatus.Ok;
    }

    public static unsafe int wh(AecbDbSanitaryPipeTableDef* table, int index, double size, double value)
    {
        return NativeSanitaryPipeTable.Set(NativeStore.Get<NativeSanitaryPipeTable>(table).Branches, index, size, value);
    }

    public static unsafe int xf(AecbDbSanitaryPipeTableDef* table, int index)
    {
        return NativeSanitaryPipeTable.RemoveAt(NativeStore.Get<NativeSanitaryPipeTable>(table).Branches, index);
    }

    public static unsafe int xe(AecbDbSanitaryPipeTableDef* table)
    {
        NativeStore.Get<NativeSanitaryPipeTable>(table).Branches.Clear();
        return NativeStatus.Ok;
    }

    public static unsafe int xn(AecbDbSanitaryPipeTableDef* table)
    {
        return NativeStore.Get<NativeSanitaryPipeTable>(table).Offsets.Count;
    }

    public static unsafe int xm(AecbDbSanitaryPipeTableDef* table, double size, double minSlope, double mediumSlope, double maxSlope)
    {
        NativeStore.Get<NativeSanitaryPipeTable>(table).Offsets.Add(new double[] { size, minSlope, mediumSlope, maxSlope });
        return NativeStatus.Ok;
    }

    public static unsafe int xl(AecbDbSanitaryPipeTableDef* table, int index, double* size, double* minSlope, double* mediumSlope, double* maxSlope)
    {
        double[] row = NativeSanitaryPipeTable.Row(NativeStore.Get<NativeSanitaryPipeTable>(table).Offsets, index);
        if (null == row)
        {
            return NativeStatus.OutOfRange;
        }
        *size = row[0];
        *minSlope = row[1];
        *mediumSlope = row[2];
        *maxSlope = row[3];
        return NativeStatus.Ok;
    }

    public static unsafe int wg(AecbDbSanitaryPipeTableDef* table, int index, double size, double minSlope, double mediumSlope, double maxSlope)
    {
        return NativeSanitaryPipeTable.Set(NativeStore.Get<NativeSanitaryPipeTable>(table).Offsets, index, size, minSlope, mediumSlope, maxSlope);
    }

    public static unsafe int xk(AecbDbSanitaryPipeTableDef* table, int index)
    {
        return NativeSanitaryPipeTable.RemoveAt(NativeStore.Get<NativeSanitaryPipeTable>(table).Offsets, index);
    }

    public static unsafe int xj(AecbDbSanitaryPipeTableDef* table)
    {
        NativeStore.Get<NativeSanitaryPipeTable>(table).Offsets.Clear();
        return NativeStatus.Ok;
    }

    #endregion

    #region Plumbing system definition

    private static unsafe int IsElbow(AecbDbPlumbingSystemDef* def, NativePlumbingSystem.Elbow elbow)
    {
        return NativeStore.Get<NativePlumbingSystem>(def).DefaultElbow == elbow ? 1 : 0;
    }

    private static unsafe int SetElbow(AecbDbPlumbingSystemDef* def, NativePlumbingSystem.Elbow elbow)
    {
        NativeStore.Get<NativePlumbingSystem>(def).DefaultElbow = elbow;
        return NativeStatus.Ok;
    }

    public static unsafe int vu(AecbDbPlumbingSystemDef* def) { return IsElbow(def, NativePlumbingSystem.Elbow.Mitered); }
    public static unsafe int vt(AecbDbPlumbingSystemDef* def) { return SetElbow(def, NativePlumbingSystem.Elbow.Mitered); }
    public static unsafe int vs(AecbDbPlumbingSystemDef* def) { return IsElbow(def, NativePlumbingSystem.Elbow.ShortRadius); }
    public static unsafe int vr(AecbDbPlumbingSystemDef* def) { return SetElbow(def, NativePlumbingSystem.Elbow.ShortRadius); }
    public static unsafe int vq(AecbDbPlumbingSystemDef* def) { return IsElbow(def, NativePlumbingSystem.Elbow.StandardRadius); }
    public static unsafe int vp(AecbDbPlumbingSystemDef* def) { return SetElbow(def, NativePlumbingSystem.Elbow.StandardRadius); }
    public static unsafe int vo(AecbDbPlumbingSystemDef* def) { return IsElbow(def, NativePlumbingSystem.Elbow.LongRadius); }
    public static unsafe int vn(AecbDbPlumbingSystemDef* def) { return SetElbow(def, NativePlumbingSystem.Elbow.LongRadius); }
    public static unsafe int vm(AecbDbPlumbingSystemDef* def) { return IsElbow(def, NativePlumbingSystem.Elbow.Chamfered); }
    public static unsafe int vl(AecbDbPlumbingSystemDef* def) { return SetElbow(def, NativePlumbingSystem.Elbow.Chamfered); }

    public static unsafe int vk(AecbDbPlumbingSystemDef* def)
    {
        return NativeStore.Get<NativePlumbingSystem>(def).Cleanout ? 1 : 0;
    }

    public static unsafe int vj(AecbDbPlumbingSystemDef* def, bool cleanout)
    {
        NativeStore.Get<NativePlumbingSystem>(def).Cleanout = cleanout;
        return NativeStatus.Ok;
    }

    #endregion
}
