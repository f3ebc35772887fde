/*
 * Finds a free TCP port by trying to listen on each port in turn, and looks up a network adapter's
 * details by MAC address through the native GetAdaptersAddresses call. The lookup first asks the
 * call for the buffer size it needs, allocates that much unmanaged memory through SafeLocalFree,
 * then walks the returned linked list of adapter records and compares each hardware address with
 * the given one. NetworkAdapterInfo carries the copied fields back, and a finally block frees the
 * buffer before every return or retry.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;
using System.Security;
using Microsoft.Win32.SafeHandles;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Class to query the IP Helper api on Windows 2000 and above
    /// </summary>
    public class IPHelper
    {
        /// <summary>
        /// The first TCP port from startPort up that can be listened on (on all addresses) at
        /// this moment; -1 when none is free.
        /// </summary>
        public static int FindFreeTcpPort(int startPort)
        {
            // Zero and negative start ports are raised to 1, and the loop stops at
            // IPEndPoint.MaxPort (65535). For example, startPort 0 tries port 1 first.
            for (int port = Math.Max(startPort, 1); port <= System.Net.IPEndPoint.MaxPort; port++)
            {
                TcpListener listener = new TcpListener(System.Net.IPAddress.Any, port);
                try
                {
                    // Start throws SocketException when the port is taken, and the empty catch
                    // moves the loop on to the next port.
                    listener.Start();
                    return port;
                }
                catch (SocketException)
                {
                }
                finally
                {
                    // Stop also runs after the return, so the returned port is not held open and
                    // the caller must bind it itself.
                    listener.Stop();
                }
            }
            return -1;
        }

        public static NetworkAdapterInfo GetBasicNetworkAdapterInfo(AddressFamily family, PhysicalAddress mac)
        {
            // Starting at 0 with no buffer makes the first call report ERROR_BUFFER_OVERFLOW and
            // write the needed size into outBufLen.
            uint outBufLen = 0;
            SafeLocalFree pAdapterAddresses = null;

            // family, flags, reserved, adapter_addresses, size
            uint result = UnsafeNetInfoNativeMethods.GetAdaptersAddresses(family, 0, IntPtr.Zero, SafeLocalFree.Zero, ref outBufLen);
            // The loop runs again whenever the call still reports overflow, using the size it just
            // wrote to outBufLen, so each pass allocates a fresh buffer of that size.
            while (result == NativeConstants.ERROR_BUFFER_OVERFLOW)
            {
                try
                {
                    pAdapterAddresses = SafeLocalFree.LocalAlloc((int)outBufLen);
                    result = UnsafeNetInfoNativeMethods.GetAdaptersAddresses(family, 0, IntPtr.Zero, pAdapterAddresses, ref outBufLen);
                    if (result == 0)
                    {
                        // The first record sits at the start of the buffer, and later records are
                        // reached through its next pointer.
                        IpAdapterAddresses pAdapter = (IpAdapterAddresses)Marshal.PtrToStructure(pAdapterAddresses.DangerousGetHandle(), typeof(IpAdapterAddresses));

                        // we need to walk our way through the linked list to find the adapter info using the original mac because it may
                        // not be the first one
                        byte[] addressBytes = new byte[pAdapter.addressLength];
                        // Only the first addressLength bytes of the fixed address array hold the
                        // hardware address, for example 6 bytes for an Ethernet MAC.
                        Array.Copy(pAdapter.address, addressBytes, pAdapter.addressLength);
                        if(mac.Equals(new PhysicalAddress(addressBytes)))
                        {
                            return new NetworkAdapterInfo()
                            {
                                Id = pAdapter.AdapterName,
                                Description = pAdapter.description,
                                DnsSuffix = pAdapter.dnsSuffix,
                                Flags = pAdapter.flags,
                                Name = pAdapter.friendlyName,
                                InterfaceType = pAdapter.type,
                                OperStatus = pAdapter.operStatus,
                                Mac = new PhysicalAddress(addressBytes)
                            };
                        }
                        else
                        {
                            // A zero next pointer marks the last record, so a list with no
                            // matching MAC ends here and falls through to the finally block.
                            while (pAdapter.next != IntPtr.Zero)
                            {
                                pAdapter = (IpAdapterAddresses)Marshal.PtrToStructure(pAdapter.next, typeof(IpAdapterAddresses));
                                addressBytes = new byte[pAdapter.addressLength];
                                Array.Copy(pAdapter.address, addressBytes, pAdapter.addressLength);

                                if (mac.Equals(new PhysicalAddress(addressBytes)))
                                {
                                    return new NetworkAdapterInfo()
                                    {
                                        Id = pAdapter.AdapterName,
                                        Description = pAdapter.description,
                                        DnsSuffix = pAdapter.dnsSuffix,
                                        Flags = pAdapter.flags,
                                        Name = pAdapter.friendlyName,
                                        InterfaceType = pAdapter.type,
                                        OperStatus = pAdapter.operStatus,
                                        Mac = new PhysicalAddress(addressBytes)
                                    };
                                }
                            }
                        }
                    } // end if
                }
                finally
                {
                    // This cleanup runs on the return paths and before each retry, so no allocated
                    // buffer is left behind.
                    if(pAdapterAddresses != null)
                    {
                        pAdapterAddresses.Close();
                    }
                    
                    pAdapterAddresses = null;
                }
            }

            // A successful walk with no match leaves result at 0 and returns null, while any other
            // native error code is thrown as NetworkInformationException.
            if (result != NativeConstants.ERROR_SUCCESS)
            {
                throw new NetworkInformationException((int)result);
            }

            return null;
        }
    }

    public class NetworkAdapterInfo
    {
        public string Id;
        public string DnsSuffix;
        public string Description;
        public string Name;
        public PhysicalAddress Mac;
        public AdapterFlags Flags;
        public NetworkInterfaceType InterfaceType;
        public OperationalStatus OperStatus;
    }

    /// <summary>
    /// From http://pinvoke.net/default.aspx/kernel32/LocalAlloc.html
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal sealed class SafeLocalFree : SafeHandleZeroOrMinusOneIsInvalid
    {
        private const int LMEM_FIXED = 0x0000;
        private const int NULL = 0;

        private SafeLocalFree()
            : base(true)
        {
        }

        private SafeLocalFree(bool ownsHandle)
            : base(ownsHandle)
        {
        }

        /// <summary>
        /// Allocates with flags 0 (fixed memory). An invalid handle is marked as invalid so that
        /// ReleaseHandle is never run on it, and then OutOfMemoryException is thrown.
        /// </summary>
        public static SafeLocalFree LocalAlloc(int cb)
        {
            SafeLocalFree result = SafeNetHandles.LocalAlloc(0, (UIntPtr)cb);
            if (result.IsInvalid)
            {
                result.SetHandleAsInvalid();
                throw new OutOfMemoryException();
            }

            return result;
        }

        /// <summary>
        /// LocalFree returns a null pointer on success, so a zero result reports a successful
        /// release.
        /// </summary>
        protected override bool ReleaseHandle()
        {
            return (SafeNetHandles.LocalFree(this.handle) == IntPtr.Zero);
        }

        /// <summary>
        /// Zero is a non-owning handle with value 0, passed as the empty buffer in the size query;
        /// because it does not own its handle, closing it frees nothing.
        /// </summary>
        public static SafeLocalFree Zero = new SafeLocalFree(false);
    }
}
