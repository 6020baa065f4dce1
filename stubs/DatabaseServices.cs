// Stand-in for the host CAD program: the managed base classes, enums and attributes that the
// library's wrappers derive from or use. They hold nothing beyond what DisposableWrapper holds.
using System;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum UnitType
    {
        Unitless,
        Distance,
        Angle
    }

    /// <summary>
    /// Tells the host's property views which unit a value is in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class UnitTypeAttribute : Attribute
    {
        public UnitTypeAttribute(UnitType unitType)
        {
            UnitType = unitType;
        }

        public UnitType UnitType { get; }
    }
}

namespace Autodesk.Aec.DatabaseServices
{
    public class Dictionary : DisposableWrapper
    {
        protected Dictionary(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }

    public class ImpObject : DisposableWrapper
    {
        protected ImpObject(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }
}

namespace Autodesk.Aec.Building.DatabaseServices
{
    // The host's values are numbers that callers cast; the stand-in names none of them.
    public enum Type { }

    public enum SchematicCrossingType { }

    public enum ConnectionType { }

    public class DictionaryRecord : DisposableWrapper
    {
        protected DictionaryRecord(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }

    public class Member : DisposableWrapper
    {
        protected Member(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }
}

namespace Autodesk.Aec.Building.Components.DatabaseServices
{
    public class SystemDefinition : DisposableWrapper
    {
        protected SystemDefinition(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }
}
