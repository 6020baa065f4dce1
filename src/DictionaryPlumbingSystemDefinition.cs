/*
 * Sealed managed wrapper for a native plumbing system definition dictionary. GetImpObj casts the
 * wrapped UnmanagedObject to the typed native pointer and keeps the wrapper reachable until that
 * pointer is read. Construction is delegated to the base Dictionary.
 */
using System;
using Autodesk.AutoCAD.Runtime;
namespace Autodesk.Aec.Building.Plumbing.DatabaseServices
{
    [Wrapper("AecbDictPlumbingSystemDef")]
    public sealed class DictionaryPlumbingSystemDefinition :
        Autodesk.Aec.DatabaseServices.Dictionary
    {
        internal unsafe AecbDictPlumbingSystemDef* GetImpObj()
        {
            void* ptr = UnmanagedObject.ToPointer();
            GC.KeepAlive(this);
            return (AecbDictPlumbingSystemDef*)ptr;
        }

        protected internal DictionaryPlumbingSystemDefinition(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        { }
    }
}
