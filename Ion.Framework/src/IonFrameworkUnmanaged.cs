/*
 * Forwards each call unchanged to IonFrameworkUnmanagedInternal through an instance reached via
 * the static Wrapper property. Wrapper starts as one shared instance and can be reassigned. Every
 * method is virtual, so a subclass assigned to Wrapper can take the place of the internal calls.
 */
using System;

namespace Ion.Framework
{
    public class IonFrameworkUnmanaged
    {
        public IonFrameworkUnmanaged()
        {
        }

        static readonly IonFrameworkUnmanaged s_Instance = new IonFrameworkUnmanaged();

        /// <summary>
        /// Assigning a subclass here redirects calls made through Wrapper, while s_Instance keeps
        /// holding the default forwarder.
        /// </summary>
        public static IonFrameworkUnmanaged Wrapper { get; set; } = s_Instance;

        public virtual uint GetCurrentThreadTaskId()
        {
            return IonFrameworkUnmanagedInternal.GetCurrentThreadTaskId();
        }

        public virtual unsafe int GetTaskList(uint[] tasks, int maxSize)
        {
            int count;

            // Pins the array so its address stays fixed during the native call, and the returned
            // count comes straight from that call; a null or empty array pins as a null pointer.
            fixed (uint* tasksPinned = tasks)
            {
                count = IonFrameworkUnmanagedInternal.GetTaskList(tasksPinned, maxSize);
            }

            return count;
        }

        public virtual void GetThreadNameByTaskId(uint TaskId, out IntPtr Name)
        {
            IonFrameworkUnmanagedInternal.GetThreadNameByTaskId(TaskId, out Name);
        }

        public virtual IntPtr VariantListAllocStream(int size)
        {
            return IonFrameworkUnmanagedInternal.VariantListAllocStream(size);
        }

        public virtual void VariantListReleaseStream(IntPtr stream)
        {
            IonFrameworkUnmanagedInternal.VariantListReleaseStream(stream);
        }

        public virtual void VariantListTest(IntPtr stream1, out IntPtr stream2)
        {
            IonFrameworkUnmanagedInternal.VariantListTest(stream1, out stream2);
        }

        public virtual bool UpdateInternetConnectionStateWindows(string interfaceGuid)
        {
            return IonFrameworkUnmanagedInternal.UpdateInternetConnectionStateWindows(interfaceGuid);
        }
    }
}
