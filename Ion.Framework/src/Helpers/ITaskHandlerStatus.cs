/*
 * COM interface, derived from IUnknown and identified by the GUID below. Through it a task handler
 * reports progress as a short percentage with a BSTR message, and reports completion with an
 * HRESULT error code.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Ion.Framework.Helpers
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("EAEC7A8F-27A0-4DDC-8675-14726A01A38A")]
    [SuppressUnmanagedCodeSecurity]
    public interface ITaskHandlerStatus
    {
        void UpdateStatus([In] short percentComplete, [In][MarshalAs(UnmanagedType.BStr)] string statusMessage);

        void TaskCompleted([In][MarshalAs(UnmanagedType.Error)] int taskErrCode);
    }
}
