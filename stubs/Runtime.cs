// Stand-in for the host CAD program: the part of its managed runtime that wraps native objects
// (the [Wrapper] attribute, Interop and DisposableWrapper). It is not the host; it keeps only what
// the library calls, over the stand-in native store in NativeStore.cs.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>
    /// Names the native class that a wrapper class stands for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WrapperAttribute : Attribute
    {
        public WrapperAttribute(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; }
    }

    /// <summary>
    /// A failed native status, carried by the exception that Interop.Check throws.
    /// </summary>
    public class StatusException : System.Exception
    {
        public StatusException(int status)
            : base("Native call failed with status " + status)
        {
            Status = status;
        }

        public int Status { get; }
    }

    public static class Interop
    {
        /// <summary>
        /// 0 is success; any other status throws a StatusException that carries it.
        /// </summary>
        public static void Check(int status)
        {
            if (status != 0)
            {
                throw new StatusException(status);
            }
        }

        public static void SetAutoDelete(DisposableWrapper wrapper, bool autoDelete)
        {
            wrapper.m_autoDelete = autoDelete;
        }
    }

    /// <summary>
    /// Holds a pointer to a native object. Dispose deletes the native object only while
    /// autoDelete is set, that is while the wrapper owns it.
    /// </summary>
    public abstract class DisposableWrapper : IDisposable
    {
        protected DisposableWrapper(IntPtr unmanagedPointer, bool autoDelete)
        {
            m_unmanagedObject = unmanagedPointer;
            m_autoDelete = autoDelete;
        }

        public IntPtr UnmanagedObject
        {
            get
            {
                return m_unmanagedObject;
            }
        }

        public void Dispose()
        {
            if (m_autoDelete && m_unmanagedObject != IntPtr.Zero)
            {
                NativeStore.Delete(m_unmanagedObject);
            }
            m_unmanagedObject = IntPtr.Zero;
        }

        private IntPtr m_unmanagedObject;
        internal bool m_autoDelete;
    }
}
