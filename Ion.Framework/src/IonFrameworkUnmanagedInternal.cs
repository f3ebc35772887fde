/*
 * Declares entry points into a native library for task lists, thread names, variant-list streams
 * and Windows internet state. SetLastError lets callers read Marshal.GetLastWin32Error after a
 * call fails. SuppressUnmanagedCodeSecurity skips the per-call security stack walk.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Ion.Framework
{
	/// <summary>
	/// Ion framework unmanaged internal.
	/// </summary>
	internal static class IonFrameworkUnmanagedInternal
	{
		/// <summary>
		/// pList is a raw native pointer, so the call must be made in an unsafe context, with any
		/// managed buffer pinned.
		/// </summary>
		[DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern unsafe int GetTaskList (uint* pList, int MaxSize);

		[DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint GetCurrentThreadTaskId();

		/// <summary>
		/// Name comes back as a raw IntPtr, so the caller must marshal it to a string itself.
		/// </summary>
		[DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern void GetThreadNameByTaskId (uint TaskId, out IntPtr Name);

		/// <summary>
		/// Each stream from this call is released through VariantListReleaseStream.
		/// </summary>
		[DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern IntPtr VariantListAllocStream(int size);

		[DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern void VariantListReleaseStream(IntPtr stream);

		[DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern void VariantListTest(IntPtr stream1, out IntPtr stream2);

		/// <summary>
		/// With no CharSet given, the string is marshalled as ANSI and the bool return as a 4-byte
		/// Win32 BOOL.
		/// </summary>
		[DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern bool UpdateInternetConnectionStateWindows(string interfaceGuid);
	}
}
