using System;
using System.Text;
using System.Net.Sockets;
using System.Security;
using System.Net;
using System.Threading;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Message pinger class that calls delegate to update a form or console
    /// </summary>
    public class IonPinger
    {
        private const int SOCKET_ERROR = -1;
        private const int ICMP_ECHO = 8;
        private const int PING_COUNT = 4;
        /// <summary>
        /// The reply read from a raw ICMP socket includes the IPv4 header, taken as 20 bytes with
        /// no options.
        /// </summary>
        private const int IPV4_HEADER_SIZE = 20;
       
        /// <summary>
        /// Function to update a form or display on server
        /// </summary>
        /// <param name="update">The text to pass to the caller</param>
        /// <param name="alive">Is the pinged device alive?</param>
        /// <param name="fatal">Did a fatal error occur?</param>
        /// <returns>False to stop pinging</returns>
        public delegate bool OnPingUpdate(string update, bool alive, bool fatal);

        /// <summary>
        /// Static ping function that defaults to 4 pings at a 1000ms interval
        /// </summary>
        /// <param name="remoteHost">The remote host to ping</param>
        /// <returns>True if there was at least 1 ping reply</returns>
        public static bool PingHost(string remoteHost)
        {
            return PingHost(remoteHost, PING_COUNT, 1000, null);
        }

        /// <summary>
        /// Static ping function that can be invoked to specify how many times to ping
        /// Defaults to a 1000ms interval
        /// </summary>
        /// <param name="remoteHost">The remote host to ping</param>
        /// <param name="pingCount">The number of echo requests to send(-1 = infinite)</param>
        /// <returns>True if there was at least 1 ping reply</returns>
        public static bool PingHost(string remoteHost, int pingCount)
        {
            return PingHost(remoteHost, pingCount, 1000, null);
        }

        /// <summary>
        /// Static ping function that can be invoked to specify how many times to ping
        /// and how long to wait before timing out
        /// </summary>
        /// <param name="remoteHost">The remote host to ping</param>
        /// <param name="pingCount">The number of echo requests to send(-1 = infinite)</param>
        /// <param name="timeout">The number of milliseconds to wait before timing out</param>
        /// <returns>True if there was at least 1 ping reply</returns>
        public static bool PingHost(string remoteHost, int pingCount, int timeout)
        {
            return PingHost(remoteHost, pingCount, timeout, null);
        }

        /// <summary>
        /// Static ping function that can be invoked to specify how many times to ping
        /// how long to wait for time outs and what functions to call for updates
        /// </summary>
        /// <param name="remoteHost">The remote host to ping</param>
        /// <param name="pingCount">The number of echo requests to send(-1 = infinite)</param>
        /// <param name="timeout">The number of milliseconds to wait before timing out</param>
        /// <param name="onUpdate">The function to call to process updates</param>
        /// <returns>True if there was at least 1 ping reply</returns>
        public static bool PingHost(string remoteHost, int pingCount, int timeout, OnPingUpdate onUpdate)
        {
            // Only the overall result is returned; the timeout flag is dropped.
            bool isTimedOut = false;
            return PingHost(remoteHost, pingCount, timeout, onUpdate, ref isTimedOut);
        }

        /// <summary>
        /// Static ping function that can be invoked to specify how many times to ping
        /// how long to wait for time outs and what functions to call for updates
        /// </summary>
        /// <param name="remoteHost">The remote host to ping</param>
        /// <param name="pingCount">The number of echo requests to send(-1 = infinite)</param>
        /// <param name="timeout">The number of milliseconds to wait before timing out</param>
        /// <param name="onUpdate">The function to call to process updates</param>
        /// <param name="isTimedOut">Was this behavior a result of a timeout in the communication infrastructure?</param>
        /// <returns>True if there was at least 1 ping reply</returns>
        public static bool PingHost(string remoteHost, int pingCount, int timeout, OnPingUpdate onUpdate, ref bool isTimedOut)
        {
            return PingHost(null, remoteHost, pingCount, timeout, onUpdate, ref isTimedOut);
        }

        /// <summary>
        /// Static ping function that sends the echo requests from the given local address (so
        /// through the network interface that holds it), as many times as asked, with the given
        /// time out and update function
        /// </summary>
        /// <param name="sourceAddress">The local address to ping from (null = any)</param>
        /// <param name="remoteHost">The remote host to ping</param>
        /// <param name="pingCount">The number of echo requests to send(-1 = infinite)</param>
        /// <param name="timeout">The number of milliseconds to wait before timing out</param>
        /// <param name="onUpdate">The function to call to process updates</param>
        /// <param name="isTimedOut">Was this behavior a result of a timeout in the communication infrastructure?</param>
        /// <returns>True if there was at least 1 ping reply</returns>
        public static bool PingHost(string sourceAddress, string remoteHost, int pingCount, int timeout, OnPingUpdate onUpdate, ref bool isTimedOut)
        {
            // Reset
            bool isAlive = false;
            bool anyReply = false;
            // isAlive reflects the last attempt only, since each attempt sets it; anyReply records
            // whether any attempt got a reply. isTimedOut, once set, stays true for the rest of the call.
            Socket socket = null;
            EndPoint remoteEP = null;
            EndPoint localEP = null;
            string update = null;
            int remoteSize = 0;
            byte[] sendData = null;
            byte[] recvData = new byte[256];
            int bytesSent = 0;
            int start = 0;
            int end = 0;
            int replyTime = 0;
            isTimedOut = false;

            // A callback that returns false ends the ping loop.
            bool keepPinging = true;
            OnPingUpdate callerUpdate = onUpdate;
            if (callerUpdate != null)
            {
                onUpdate = (u, alive, fatal) => keepPinging = callerUpdate(u, alive, fatal) && keepPinging;
            }
            
            // The runtime raises ThreadAbortException again at the end of each empty catch below,
            // so an abort still ends the call.
            try
            {
                // Build Icmp Echo request packet
                IcmpPacket packet = new IcmpPacket();
                packet.Type = ICMP_ECHO;
                packet.SubCode = 0;
                packet.CheckSum = 0;
                packet.Identifier = 45;
                packet.SequenceNumber = 0;
                // Serialize returns null for odd-length Data, so this payload's length has to stay
                // even.
                packet.Data = Encoding.ASCII.GetBytes("Altetix ping........................");

                if (onUpdate != null)
                {
                    update = string.Format("Pinging {0}:", remoteHost);
                    onUpdate(update, true, false);
                }
                
                // Create raw Icmp socket
                try
                {
                    // Failing to create the raw socket, which Windows allows only with
                    // administrator rights, ends the call with false.
                    socket = new Socket(AddressFamily.InterNetwork, SocketType.Raw, ProtocolType.Icmp);
                    if (!string.IsNullOrEmpty(sourceAddress))
                    {
                        socket.Bind(new IPEndPoint(IPAddress.Parse(sourceAddress), 0));
                    }
                }
                catch (ThreadAbortException)
                {
                    // uhh, we want to leave...
                }
                catch(Exception)
                {
                    // Unable to create an Icmp socket, safe to exit
                    if (onUpdate != null)
                    {
                        onUpdate("Unable to create ICMP socket.", false, true);
                    }
                    return isAlive;
                }   // End try/catch

                // Convert remote host to IP address if user gave us a name
                
                IPAddress[] addresses;

                try
                {
                    addresses = Dns.GetHostAddresses(remoteHost);
                    // Only the first resolved IPv4 address is pinged; localEP receives the sender of
                    // each reply.
                    remoteEP = new IPEndPoint(Array.Find(addresses, a => a.AddressFamily == AddressFamily.InterNetwork), 0);
                    localEP = new IPEndPoint(IPAddress.Any, 0);
                }
                catch (ThreadAbortException)
                {
                    // Uhh, we want to leave...
                }
                catch(Exception)
                {
                    // Unable to resolve remote host
                    if (onUpdate != null)
                    {
                        update = string.Format("Destination host {0} not found.", remoteHost);
                        onUpdate(update, false, true);
                    }
                    if (socket != null)
                    {
                        socket.Close();
                    }

                    return isAlive;
                }

                // -1 never reaches 0, so it pings until an abort, an escaping exception or a
                // callback returning false; 0 sends nothing and returns false.
                while (pingCount != 0 && keepPinging)
                {
                    // Reset packet for next send
                    packet.CheckSum = 0;
                    // Incremented before the first send, so sequence numbers start at 1; the
                    // ushort wraps after 65535.
                    packet.SequenceNumber++;

                    // Serialize Icmp packet
                    sendData = Serialize(packet);
                    remoteSize = sendData.Length;

                    try
                    {
                        // TickCount differences stay correct across its wraparound for spans under
                        // about 24.8 days.
                        start = Environment.TickCount;

                        // Send packet to remote host
                        bytesSent = socket.SendTo(sendData, remoteSize, SocketFlags.None, remoteEP);
                        if (bytesSent == SOCKET_ERROR)
                        {
                            isAlive = false;
                            if (onUpdate != null)
                            {
                                onUpdate("Destination host unreachable.", false, false);
                            }
                        }
                    }
                    catch(ThreadAbortException)
                    {
                        // Uhh, we want to leave...
                    }
                    catch
                    {
                        isAlive = false;
                        if (onUpdate != null)
                        {
                            onUpdate("Destination host unreachable.", false, false);
                        }
                    }

                    // A SocketException from the receive, including ReceiveTimeout expiring,
                    // counts as a timeout. Any other exception waits a full interval before the
                    // next attempt.
                    try
                    {
                        // If suceeded, listen for reply
                        // icmp header(20bytes if ipv4) + hostname ip header(20 bytes if ipv4) + packet size
                        socket.ReceiveTimeout = timeout;

                        bool received = false;

                        while (!received)
                        {
                            // Poll takes microseconds while ReceiveTimeout is in milliseconds.
                            if (socket.Poll(socket.ReceiveTimeout * 1000, SelectMode.SelectRead))
                            {
                                bytesSent = socket.ReceiveFrom(recvData, recvData.Length, SocketFlags.None, ref localEP);
                            }

                            end = Environment.TickCount;

                            replyTime = end - start;

                            if (bytesSent == SOCKET_ERROR)
                            {
                                // Reached network boundary (timeout)
                                received = true;
                                isAlive = false;

                                if (onUpdate != null)
                                {
                                    onUpdate("Network unreachable.", false, false);
                                }
                            }
                            else if (bytesSent > 0)
                            {
                                IPEndPoint remoteEPp = (IPEndPoint)remoteEP;
                                IPEndPoint localEPp = (IPEndPoint)localEP;

                                // Check if it was a response from our attempt
                                if (bytesSent == (remoteSize + IPV4_HEADER_SIZE) && remoteEPp.Address.ToString() == localEPp.Address.ToString())
                                {
                                    // We got the reply we need
                                    received = true;

                                    if (onUpdate != null)
                                    {
                                        update = string.Format("Reply from {0}: bytes={1} time={2}ms", localEPp.Address.ToString(), bytesSent, replyTime);
                                        onUpdate(update, true, false);
                                    }

                                    isAlive = true;
                                    anyReply = true;
                                }
                                else if (replyTime < timeout)
                                {
                                    // We are still within our time range so keep waiting
                                    // Decrease timeout remainder so it doesn't extend beyond timeout
                                    socket.ReceiveTimeout = timeout - replyTime;
                                }

                                else
                                {
                                    received = true;
                                    
                                    isAlive = false;
                                    isTimedOut = true;

                                    if (onUpdate != null)
                                    {
                                        onUpdate("Request timed out.", false, false);
                                    }
                                }
                            }
                            else
                            {
                                // Timed out
                                received = true;
                                isAlive = false;
                                isTimedOut = true;
                                
                                if (onUpdate != null)
                                {
                                    onUpdate("Request timed out.", false, false);
                                }
                            }
                        }

                        // Account for extended wait if reply was shortest
                        if ((timeout - replyTime) > 0)
                        {
                            // Pads each attempt to about timeout ms so pings go out one interval
                            // apart; for example, a reply after 40 ms sleeps 960 ms.
                            System.Threading.Thread.Sleep(timeout - replyTime);
                        }
                    }
                    catch (ThreadAbortException)
                    {
                        // Uhh, we want to leave....
                    }
                    catch (SocketException)
                    {
                        // Timed out
                        isAlive = false;
                        isTimedOut = true;
                        if (onUpdate != null)
                        {
                            onUpdate("Request timed out.", false, false);
                        }
                    }
                    catch
                    {
                        // Package has arrived already
                        isAlive = false;
                        if (onUpdate != null)
                        {
                            onUpdate("Socket closed unexpectedly.", false, false);
                        }
                        System.Threading.Thread.Sleep(timeout);
                    }

                    // Next ping
                    if (pingCount != -1)
                        pingCount--;
                }
            }
            catch (ThreadAbortException)
            {
                // We want to leave...
            }
            catch
            {
                isAlive = false;
            }

            // Reached on every path that does not return early, including the caught failures.
            if (socket != null)
            {
                socket.Close();
            }

            return isAlive || anyReply;
        }

        /// <summary>
        /// Writes the 8-byte header (type, code, checksum, identifier, sequence) followed by Data.
        /// Returns null for a null packet or Data, odd-length Data (Checksum reads two bytes at a
        /// time), or a failed copy.
        /// </summary>
        private static byte[] Serialize(IcmpPacket packet)
        {
            // added pack on msdn example to initial 'if"
            if (packet == null || packet.Data == null || (packet.Data.Length % 2) == 1)
            {
                return null;
            }

            byte[] buffer = new byte[packet.Data.Length + 8];
            int bufferDex = 0;
            int checksumIndex = 0;

            try
            {
                byte[] typeArray = new byte[1] { packet.Type };
                byte[] subCodeArray = new byte[1] { packet.SubCode };
                // BitConverter writes the ushorts in the machine's byte order.
                byte[] checkSumArray = BitConverter.GetBytes(packet.CheckSum);
                byte[] identifierArray = BitConverter.GetBytes(packet.Identifier);
                byte[] seqNum = BitConverter.GetBytes(packet.SequenceNumber);

                Array.Copy(typeArray, 0, buffer, bufferDex, typeArray.Length);
                bufferDex += typeArray.Length;
                Array.Copy(subCodeArray, 0, buffer, bufferDex, subCodeArray.Length);
                bufferDex += subCodeArray.Length;

                // save index for checksum write
                checksumIndex = bufferDex;

                Array.Copy(checkSumArray, 0, buffer, bufferDex, checkSumArray.Length);
                bufferDex += checkSumArray.Length;
                Array.Copy(identifierArray, 0, buffer, bufferDex, identifierArray.Length);
                bufferDex += identifierArray.Length;
                Array.Copy(seqNum, 0, buffer, bufferDex, seqNum.Length);
                bufferDex += seqNum.Length;

                Array.Copy(packet.Data, 0, buffer, bufferDex, packet.Data.Length);
                bufferDex += packet.Data.Length;

                // recalc checksum
                packet.CheckSum = Checksum(buffer);
                checkSumArray = BitConverter.GetBytes(packet.CheckSum);

                // update buffer
                Array.Copy(checkSumArray, 0, buffer, checksumIndex, checkSumArray.Length);
            }
            catch (Exception)
            {
                buffer = null;
            }

            return buffer;
        }

        /// <summary>
        /// One's-complement sum of 16-bit words; an int holds the running sum for buffers up to
        /// about 64 KB.
        /// </summary>
        private static ushort Checksum(byte[] buffer)
        {
            if (buffer == null)
            {
                throw new Exception("Cannot calc checksum on a null buffer.");
            }

            int packetLength = buffer.Length;
            int sum = 0;

            for (int i = 0; i < packetLength; i += 2)
            {
                ushort val = BitConverter.ToUInt16(buffer, i);
                sum += Convert.ToInt32(val);
            }

            // normalize digits to 32 bits
            sum = (sum >> 16) + (sum & 0xffff);
            // The second fold absorbs a carry from the first; for example, 0x1FFFE folds to 0x1 +
            // 0xFFFE = 0xFFFF with no carry left.
            sum += (sum >> 16);

            // The cast keeps the low 16 bits of the complement.
            return (ushort)(~sum);
        }
    }

    /// <summary>
    /// Fields in ICMP header order, as Serialize writes them.
    /// </summary>
    class IcmpPacket
    {
        public byte Type;
        public byte SubCode;
        public ushort CheckSum;
        public ushort Identifier;
        public ushort SequenceNumber;
        public byte[] Data;
    }
}
