/*
 * Wraps a native sanitary pipe table definition record and groups its three row sets, stacks,
 * branches and offsets, behind properties. Each property creates its collection on first access
 * and returns that same object afterwards. The branch and offset collections keep only this
 * definition and reach the native rows through GetImpObj, so one cached instance stays current as
 * rows change.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using System.ComponentModel;
using Autodesk.Aec.Building.DatabaseServices;
using Autodesk.Aec.Building.Components.DatabaseServices;

namespace Autodesk.Aec.Building.Plumbing.DatabaseServices
{
    [Wrapper("AecbDbSanitaryPipeTableDef")]
    public class SanitaryPipeTableDefinition : Autodesk.Aec.Building.DatabaseServices.DictionaryRecord
    {
        /// <summary>
        /// Returns the typed native pointer that the branch and offset collections fetch for each
        /// of their calls.
        /// </summary>
        internal unsafe AecbDbSanitaryPipeTableDef* GetImpObj()
        {
            void* ptr = UnmanagedObject.ToPointer();
            GC.KeepAlive(this);
            return (AecbDbSanitaryPipeTableDef*)ptr;
        }

        protected internal SanitaryPipeTableDefinition(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        { }

        internal StackRecordCollection m_StackRecords = null;

        [Category("Stacks")]
        public StackRecordCollection StackRecords
        {
            get
            {
                if (null == m_StackRecords)
                {
                    m_StackRecords = new StackRecordCollection(this);
                }

                return m_StackRecords;
            }
        }

        /// <summary>
        /// Null until BranchRecords is first read, then it holds the one collection handed to every
        /// caller.
        /// </summary>
        internal BranchRecordCollection m_BranchRecords = null;

        [Category("Branches")]
        public BranchRecordCollection BranchRecords
        {
            get
            {
                if (null == m_BranchRecords)
                {
                    m_BranchRecords = new BranchRecordCollection(this);
                }

                return m_BranchRecords;
            }
        }

        internal OffsetRecordCollection m_OffsetRecords = null;

        [Category("Offsets")]
        public OffsetRecordCollection OffsetRecords
        {
            get
            {
                if (null == m_OffsetRecords)
                {
                    m_OffsetRecords = new OffsetRecordCollection(this);
                }

                return m_OffsetRecords;
            }
        }
    }
}
