/*
 * Adds to the platform Socket public members for sending and receiving whole byte arrays, single
 * bytes, 16-, 32- and 64-bit integers and doubles. Each member is marked NoInlining, so the JIT
 * keeps it as a separate call in its callers and in stack traces.
 */
using System;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace Ion.Framework.Android
{
    [ComVisible(false)]
    public partial class UnixSocket : Socket
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReceiveFully(byte[] b)
        {
            return ;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReceiveFully(byte[] b, int off, int len)
        {
            return ;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ReceiveArray() => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendArray(byte[] b)
        {
            return ;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Send8(byte b)
        {
            return ;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Send16(UInt16 b)
        {
            return ;
        }
        /// <summary>
        /// This overload shares the name Send16 with the UInt16 one, so the argument's static type
        /// decides which runs: a uint argument binds here and a ushort binds above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Send16(UInt32 b)
        {
            return ;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte Receive8() => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UInt16 Receive16() => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UInt32 Receive32() => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int32 ReceiveS32() => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UInt64 Receive64() => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int64 ReceiveS64() => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Double ReceiveDouble() => default;
    }
}
