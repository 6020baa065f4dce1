/*
 * Wraps a native fixture-unit table definition record and hands out its rows through
 * FixtureUnitRecords. GetImpObj supplies the typed native pointer that the row collection fetches
 * on every call. The collection object is created on first use and reused after that.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using System.ComponentModel;
using Autodesk.Aec.Building.DatabaseServices;
using Autodesk.Aec.Building.Components.DatabaseServices;

namespace Autodesk.Aec.Building.Plumbing.DatabaseServices
{
    [Wrapper("AecbDbFixtureUnitTableDef")]
    public class FixtureUnitTableDefinition : Autodesk.Aec.Building.DatabaseServices.DictionaryRecord
    {
        internal unsafe AecbDbFixtureUnitTableDef* GetImpObj()
        {
            void* ptr = UnmanagedObject.ToPointer();
            GC.KeepAlive(this);
            return (AecbDbFixtureUnitTableDef*)ptr;
        }

        protected internal FixtureUnitTableDefinition(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        { }

        /// <summary>
        /// Null until FixtureUnitRecords first runs. The collection stores no rows, so caching it
        /// holds no stale data.
        /// </summary>
        internal FixtureUnitRecordCollection m_fixtureUnitRecords = null;

        [Category("General")]
        public FixtureUnitRecordCollection FixtureUnitRecords
        {
            get
            {
                if (null == m_fixtureUnitRecords)
                {
                    m_fixtureUnitRecords = new FixtureUnitRecordCollection(this);
                }

                return m_fixtureUnitRecords;
            }
        }
    }
}
