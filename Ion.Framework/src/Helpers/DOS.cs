/*
 * Asks Windows, through the kernel32 QueryDosDevice call, for the target paths of a DOS device
 * name and returns them as an array of strings. The one public method starts with a small native
 * buffer and retries with a larger one while the call reports ERROR_INSUFFICIENT_BUFFER. It frees
 * every buffer it allocates and turns any other Win32 error into an exception.
 */
using System;
using System.Runtime.InteropServices;

namespace Ion.Framework.Helpers
{
    public class DOS
    {
        /// <summary>
        /// Without an explicit CharSet the string is marshaled as ANSI, which is why the result is
        /// read back with PtrToStringAnsi and why a buffer of chunkSize bytes holds chunkSize
        /// characters.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern UInt32 QueryDosDevice(string lpDeviceName, IntPtr lpTargetPath, UInt32 ucchMax);

        private static int ERROR_INSUFFICIENT_BUFFER = 122;

        public static string[] QueryDosDevice(string volume)
        {
            int returnLength = 0;
            int chunkSize = 100;
            string returnPath = null;
            IntPtr mem;
            string[] returnPaths = null;

            // A return of 0 means nothing was stored; the loop only comes round again on a
            // too-small buffer, growing it from 100 to 1000 to 10000 bytes and so on.
            while (returnLength == 0)
            {
                mem = Marshal.AllocHGlobal(chunkSize);

                if (mem != IntPtr.Zero)
                {
                    try
                    {
                        returnLength = (int)QueryDosDevice(volume, mem, Convert.ToUInt32(chunkSize));

                        if (returnLength != 0)
                        {
                            returnPath = Marshal.PtrToStringAnsi(mem, returnLength);
                            // The result is a run of null-terminated names, and the returned count
                            // includes the trailing nulls, so the array ends with empty entries;
                            // for example "A\0\0" splits into "A", "", "".
                            returnPaths = returnPath.Split(new char[] { '\0' });
                            break;
                        }
                        else
                        {
                            if (Marshal.GetLastWin32Error() == ERROR_INSUFFICIENT_BUFFER)
                            {
                                chunkSize *= 10;
                            }
                            else
                            {
                                Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                            }
                        }
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(mem);
                    }
                }
                else
                {
                    throw new OutOfMemoryException();
                }
            }

            return returnPaths;
        }
    }
}
