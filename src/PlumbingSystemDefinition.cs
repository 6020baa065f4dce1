/*
 * Wraps a native plumbing system definition and exposes its elbow defaults and its cleanout flag.
 * Each elbow style has a read-only Is... property that turns the native integer result into a
 * Boolean (zero is false, anything else is true). Each style also has a parameterless Set...
 * method, and no setter takes false. Cleanout is the one read-write property. The properties and
 * Set methods each get a fresh native pointer through GetImpObj and call GC.KeepAlive afterwards,
 * so the wrapper cannot be collected mid-call.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using System.ComponentModel;

using Autodesk.Aec.Building.Components.DatabaseServices;
using Autodesk.Aec.Building.DatabaseServices;

namespace Autodesk.Aec.Building.Plumbing.DatabaseServices
{
    [Wrapper("AecbDbPlumbingSystemDef")]
    public class PlumbingSystemDefinition : SystemDefinition
    {
        /// <summary>
        /// Casts the wrapped pointer to the native plumbing system type. KeepAlive keeps this
        /// wrapper reachable until the pointer has been read.
        /// </summary>
        internal unsafe AecbDbPlumbingSystemDef* GetImpObj()
        {
            void* ptr = UnmanagedObject.ToPointer();
            GC.KeepAlive(this);
            return (AecbDbPlumbingSystemDef*)ptr;
        }

        protected internal PlumbingSystemDefinition(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        { }

        [Category("Defaults")]
        public unsafe Boolean IsElbowDefaultMitered
        {
            get
            {
                // Example: a native result of 0 gives false, while 1 or -1 gives true. The same
                // rule applies to each Is... property below.
                Boolean ret = (Module1.vu(this.GetImpObj()) == 0) ? false : true;

                GC.KeepAlive(this);

                return ret;
            }
        }

        public unsafe void SetElbowDefaultMitered()
        {
            Interop.Check(Module1.vt(this.GetImpObj()));

            GC.KeepAlive(this);
        }

        [Category("Defaults")]
        public unsafe Boolean IsElbowDefaultShortRadiused
        {
            get
            {
                Boolean ret = (Module1.vs(this.GetImpObj()) == 0) ? false : true;

                GC.KeepAlive(this);

                return ret;
            }
        }

        public unsafe void SetElbowDefaultShortRadiused()
        {
            Interop.Check(Module1.vr(this.GetImpObj()));

            GC.KeepAlive(this);
        }

        [Category("Defaults")]
        public unsafe Boolean IsElbowDefaultStandardRadiused
        {
            get
            {
                Boolean ret = (Module1.vq(this.GetImpObj()) == 0) ? false : true;

                GC.KeepAlive(this);

                return ret;
            }
        }

        public unsafe void SetElbowDefaultStandardRadiused()
        {
            Interop.Check(Module1.vp(this.GetImpObj()));

            GC.KeepAlive(this);
        }

        [Category("Defaults")]
        public unsafe Boolean IsElbowDefaultLongRadiused
        {
            get
            {
                Boolean ret = (Module1.vo(this.GetImpObj()) == 0) ? false : true;

                GC.KeepAlive(this);

                return ret;
            }
        }

        public unsafe void SetElbowDefaultLongRadiused()
        {
            Interop.Check(Module1.vn(this.GetImpObj()));

            GC.KeepAlive(this);
        }

        [Category("Defaults")]
        public unsafe Boolean IsElbowDefaultChamfered
        {
            get
            {
                Boolean ret = (Module1.vm(this.GetImpObj()) == 0) ? false : true;

                GC.KeepAlive(this);

                return ret;
            }
        }

        public unsafe void SetElbowDefaultChamfered()
        {
            Interop.Check(Module1.vl(this.GetImpObj()));

            GC.KeepAlive(this);
        }

        [Category("Miscellaneous")]
        public unsafe Boolean Cleanout
        {
            get
            {
                Boolean ret = (Module1.vk(this.GetImpObj()) == 0) ? false : true;

                GC.KeepAlive(this);

                return ret;
            }

            set
            {
                // The bool is passed to native code as is, and the returned status is handed to
                // Interop.Check.
                Interop.Check(Module1.vj(this.GetImpObj(), value));

                GC.KeepAlive(this);
            }
        }
    }
}
