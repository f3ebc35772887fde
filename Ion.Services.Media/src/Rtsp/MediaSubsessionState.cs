/*
 * Keeps the destinations of one media subsession in a dictionary under string keys, so a sender
 * can find where a packet goes. UDP destinations are keyed as address, colon, port. Interleaved
 * TCP destinations are keyed as session id, ":x" and the RTP channel in two hex digits. Adding a
 * key that is already present throws, so a destination must be removed before the same key is
 * added again. Remove and find on an unknown key do nothing or return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Ion.Framework.Core;
using Ion.Framework;
using Ion.Framework.Logging;

namespace Ion.Services.Media.Rtsp
{
    public class MediaSubsessionState
    {
        /// <summary>
        /// Both key forms share this one map. A destination can be reached only through the key
        /// form it was added with.
        /// </summary>
        private Dictionary<string, Destination> m_DestinationDictionary = new Dictionary<string,Destination>();

        internal Destination AddDestination(IPEndPoint destEP, IntPtr sinkInstance, Socket rtpSocket, Socket rtcpSocket, bool isMulticast, bool isTcp)
        {
            Destination newDest = new Destination(destEP, sinkInstance, rtpSocket, rtcpSocket, isMulticast, isTcp);
            // Dictionary.Add throws ArgumentException if this address and port is already
            // registered, so a repeated setup fails here instead of replacing the entry.
            this.m_DestinationDictionary.Add(GenerateKey(destEP), newDest);
            // The logged ref count is the size of the new destination's client list, which is
            // still empty at this point.
            IonLogger.GetInstance().Log(TraceModule.TraceModuleRtsp, TraceLevel.Debug, "Added destination {0}:{1} (Ref count = {2}).", newDest.DestEP.Address.ToString(), newDest.DestEP.Port, newDest.ClientList.Count);

            return newDest;
        }

        /// <summary>
        /// Only drops the map entry; nothing happens when the endpoint is not registered.
        /// </summary>
        internal void RemoveDestination(IPEndPoint destEP)
        {
            Destination foundDest = null;
            string key = GenerateKey(destEP);
            if (m_DestinationDictionary.ContainsKey(key))
            {
                foundDest = m_DestinationDictionary[key];
                this.m_DestinationDictionary.Remove(key);
                IonLogger.GetInstance().Log(TraceModule.TraceModuleRtsp, TraceLevel.Debug, "Removed destination {0}:{1} (Ref count = {2}).", foundDest.DestEP.Address.ToString(), foundDest.DestEP.Port, foundDest.ClientList.Count);
            }
        }

        internal Destination FindDestination(IPEndPoint destEP)
        {
            Destination foundDest = null;
            string key = GenerateKey(destEP);
            if (m_DestinationDictionary.ContainsKey(key))
            {
                foundDest = m_DestinationDictionary[key];
            }
            return foundDest;
        }

        /// <summary>
        /// A null endpoint throws here, so every endpoint-based add, remove and find needs a
        /// non-null endpoint.
        /// </summary>
        private string GenerateKey(IPEndPoint ep)
        {
            return ep.Address.ToString() + ":" + ep.Port.ToString();
        }

        internal Destination AddDestination(IntPtr sinkInstance, string sessionId, byte rtpChannelId, byte rtcpChannelId)
        {
            Destination newDest = new Destination(sinkInstance, sessionId, rtpChannelId, rtcpChannelId);
            // Only the RTP channel is part of the key. The RTCP channel is stored on the
            // Destination, so find and remove must be given the RTP channel.
            this.m_DestinationDictionary.Add(GenerateKey(sessionId, rtpChannelId), newDest);
            IonLogger.GetInstance().Log(TraceModule.TraceModuleRtsp, TraceLevel.Debug, "Added destination channel {0}-{1}.", rtpChannelId, rtcpChannelId);

            return newDest;
        }

        internal Destination AddDestination(IntPtr sinkInstance, string sessionId, byte rtpChannelId, byte rtcpChannelId, Socket rtpSocket)
        {
            Destination newDest = new Destination(sinkInstance, sessionId, rtpChannelId, rtcpChannelId, rtpSocket);
            this.m_DestinationDictionary.Add(GenerateKey(sessionId, rtpChannelId), newDest);
            IonLogger.GetInstance().Log(TraceModule.TraceModuleRtsp, TraceLevel.Debug, "Added destination channel {0}-{1}.", rtpChannelId, rtcpChannelId);

            return newDest;
        }

        internal void RemoveDestination(string sessionId, byte rtpChannelId)
        {
            Destination foundDest = null;
            string key = GenerateKey(sessionId, rtpChannelId);
            if (m_DestinationDictionary.ContainsKey(key))
            {
                foundDest = m_DestinationDictionary[key];
                this.m_DestinationDictionary.Remove(key);
                IonLogger.GetInstance().Log(TraceModule.TraceModuleRtsp, TraceLevel.Debug, "Removed destination channel {0}-{1}.", foundDest.RtpChannelId, foundDest.RtcpChannelId);
            }
        }

        internal Destination FindDestination(string sessionId, byte rtpChannelId)
        {
            Destination foundDest = null;
            string key = GenerateKey(sessionId, rtpChannelId);
            if (m_DestinationDictionary.ContainsKey(key))
            {
                foundDest = m_DestinationDictionary[key];
            }
            return foundDest;
        }

        /// <summary>
        /// X02 prints the channel as two uppercase hex digits. Session "S1" with channel 10 gives
        /// "S1:x0A"; with channel 0 it gives "S1:x00".
        /// </summary>
        private string GenerateKey(string sessionId, byte channelId)
        {
            return string.Format("{0}:x{1:X02}", sessionId, channelId);
        }

        /// <summary>
        /// Logs every key with its endpoint. Interleaved TCP entries log an empty endpoint, because
        /// their DestEP is null.
        /// </summary>
        internal void EnumDestinations()
        {
            foreach (KeyValuePair<string, Destination> kvp in m_DestinationDictionary)
            {
                IonLogger.GetInstance().Log(TraceModule.TraceModuleRtsp, TraceLevel.Debug,
                    string.Format("REnumDestinations - key: {0}, Dest: {1}", kvp.Key, kvp.Value.DestEP));
            }
        }
    }
}
