// Stand-in for the host CAD program: its native module's object store, the native struct types
// that the library points at, and the host's call that hands out wrapped objects. Each native
// object is a block of unmanaged memory, so its pointer is real; the stand-in keeps the object's
// state here, keyed by that pointer. Module1 and AecbRuntime share this one store.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.Runtime;

public struct AecbDbFixtureUnitTableDef { }
public struct AecbDictFixtureUnitTableDef { }
public struct AecbDbPlumbingSystemDef { }
public struct AecbDictPlumbingSystemDef { }
public struct AecbDbSanitaryPipeTableDef { }
public struct AecbDictSanitaryPipeTableDef { }
public struct AecbDbSupplyPipeTableDef { }
public struct AecbDictSupplyPipeTableDef { }
public struct AecbEquivPipeLengthRecord { }
public struct AecbDbSchematicPipe { }
public struct AecbDbSchematicPipeStyle { }

/// <summary>
/// The statuses that native functions answer; 0 is success.
/// </summary>
public static class NativeStatus
{
    public const int Ok = 0;
    public const int OutOfRange = 1;
    public const int NotHeld = 2;
    public const int AlreadyHeld = 3;
}

/// <summary>
/// The state of one native object. A class with nothing to keep, such as a dictionary, uses this
/// one as it is.
/// </summary>
public class NativeObject
{
    /// <summary>
    /// Frees what the object holds in unmanaged memory or owns, when it is deleted.
    /// </summary>
    protected internal virtual void Release() { }
}

public static class NativeStore
{
    public static IntPtr New(NativeObject state)
    {
        IntPtr p = Marshal.AllocHGlobal(IntPtr.Size);
        lock (s_objects)
        {
            s_objects.Add(p, state);
        }
        return p;
    }

    public static unsafe T Get<T>(void* p) where T : NativeObject
    {
        lock (s_objects)
        {
            return (T)s_objects[new IntPtr(p)];
        }
    }

    public static void Delete(IntPtr p)
    {
        NativeObject state;
        lock (s_objects)
        {
            state = s_objects[p];
            s_objects.Remove(p);
        }
        state.Release();
        Marshal.FreeHGlobal(p);
    }

    internal static bool InRange<T>(List<T> list, int index)
    {
        return index >= 0 && index < list.Count;
    }

    private static readonly Dictionary<IntPtr, NativeObject> s_objects = new Dictionary<IntPtr, NativeObject>();
}

/// <summary>
/// How the host hands out objects: a new native object of the class that the wrapper type's
/// [Wrapper] attribute names, wrapped in that type through its (IntPtr, bool) constructor. The
/// caller owns it (autoDelete is set).
/// </summary>
public static class Host
{
    public static T Create<T>() where T : DisposableWrapper
    {
        string className = typeof(T).GetCustomAttribute<WrapperAttribute>().ClassName;
        IntPtr p = NativeStore.New(s_classes[className]());
        return (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public,
            null, new object[] { p, true }, null);
    }

    /// <summary>
    /// The stand-in state behind a wrapper, for what the host holds that the library can't read.
    /// </summary>
    public static unsafe T StateOf<T>(DisposableWrapper wrapper) where T : NativeObject
    {
        return NativeStore.Get<T>(wrapper.UnmanagedObject.ToPointer());
    }

    private static readonly Dictionary<string, Func<NativeObject>> s_classes = new Dictionary<string, Func<NativeObject>>
    {
        { "AecbDbFixtureUnitTableDef", () => new NativeFixtureUnitTable() },
        { "AecbDictFixtureUnitTableDef", () => new NativeObject() },
        { "AecbDbPlumbingSystemDef", () => new NativePlumbingSystem() },
        { "AecbDbSanitaryPipeTableDef", () => new NativeSanitaryPipeTable() },
        { "AecbDbSupplyPipeTableDef", () => new NativeSupplyPipeTable() },
        { "AecbEquivPipeLengthRecord", () => new NativeEquivPipeLengthRecord() },
        { "AecbDbSchematicPipe", () => new NativeSchematicPipe() },
        { "AecbDbSchematicPipeStyle", () => new NativeSchematicPipeStyle() },
        { "AecbDictPlumbingSystemDef", () => new NativeObject() },
        { "AecbDictSanitaryPipeTableDef", () => new NativeObject() },
        { "AecbDictSupplyPipeTableDef", () => new NativeObject() },
    };
}
