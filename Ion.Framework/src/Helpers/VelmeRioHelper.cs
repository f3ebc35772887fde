/*
 * Picks the DX11 or DX9 implementation from BoardInfoWrapper.IsHighPerformanceDecoder and records
 * the choice in a static flag. If VelmeRio.Unmanaged.dll is missing from the base directory, it
 * copies the matching R300 or R200 variant into place. A named global mutex keeps processes from
 * doing this at the same time.
 */
using Ion.Framework.Helpers;
using System;
using System.IO;

namespace Ion.Framework.Helpers
{
    public class VelmeRioHelper
    {
        public static bool UseDX9Impl = false;
        public static bool UseDX11Impl = false;

        public static void InstallUnmanaged()
        {

            //first we have to add mutex so that we have no multiple copies.
            System.Threading.Mutex mutex = new System.Threading.Mutex(false, @"Global\ALTETIX.IonDecoderHelper.InstallUnmanaged");
            mutex.WaitOne();

            // Replacing ".dll" gives the variant path, for example VelmeRio.Unmanaged.R300.dll.
            string UnmanagedPath = Path.Combine(EnvironmentInfo.GetBaseDirectory().FullName, "VelmeRio.Unmanaged.dll");

            if (BoardInfoWrapper.IsHighPerformanceDecoder)
            {
                UseDX11Impl = true;

                // An existing target file is kept as it is, even if it came from the other
                // variant.
                if(!File.Exists(UnmanagedPath))
                    File.Copy(UnmanagedPath.Replace(".dll", ".R300.dll"), UnmanagedPath);


            }
            else
            {
                UseDX9Impl = true;

                if (!File.Exists(UnmanagedPath))
                    File.Copy(UnmanagedPath.Replace(".dll", ".R200.dll"), UnmanagedPath);

            }

            mutex.ReleaseMutex();

        }
    }
}
