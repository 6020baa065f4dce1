/*
 * Managed wrapper for a native fixture-unit table dictionary. GetImpObj casts the wrapped
 * UnmanagedObject to the typed native pointer and keeps the wrapper reachable until that pointer
 * is read. Construction is delegated to the base Dictionary.
 */
using System;
using Autodesk.AutoCAD.Runtime;
namespace Autodesk.Aec.Building.Plumbing.DatabaseServices
{
    [Wrapper("AecbDictFixtureUnitTableDef")]
    public class DictionaryFixtureUnitTableDefinition : Autodesk.Aec.DatabaseServices.Dictionary
    {
        internal unsafe AecbDictFixtureUnitTableDef* GetImpObj()
        {
            void* ptr = UnmanagedObject.ToPointer();
            GC.KeepAlive(this);
            return (AecbDictFixtureUnitTableDef*)ptr;
        }

        protected internal DictionaryFixtureUnitTableDefinition(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
        { }
    }
}
