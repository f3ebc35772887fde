/*
 * Contains small helpers for PTZ command handling. PtzCommand is a resettable holder for a command
 * type and its arguments. MessageWaitObject blocks a caller until every listed driver message type
 * has arrived. SerialDataProcessor passes serial, CAN or virtual input through the control driver
 * and raises NewMessages with each decoded batch. TourInfo and PtzPosUpdateInfo are plain state
 * holders.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Services.Ports.Common;

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// This is a helper class. This class containes a Ptz command and its argument object array.
    /// </summary>
    class PtzCommand : IResettable
    {
        /// <summary>
        /// PtzCommand type.
        /// </summary>
        public PtzCommandType m_CommandType;
        /// <summary>
        /// Object array for containing command arguments.
        /// </summary>
        public object[] m_Args;

        /// <summary>
        /// Initializes a Ptz command
        /// </summary>
        /// <param name="commandType">PtzCommandType type</param>
        public void Initialize(PtzCommandType commandType, params object[] args)
        {
            this.m_CommandType = commandType;
            this.m_Args = args;
        }

        /// <summary>
        /// Clears both fields, so a reused instance carries no arguments over from its previous
        /// command.
        /// </summary>
        public void Reset()
        {
            this.m_CommandType = 0;
            this.m_Args = null;
        }
    }

    class MessageWaitObject
    {
        /// <summary>
        /// Starts at 0 with a maximum of 1. Wait blocks until OnNewMessages releases it, and a
        /// second release throws SemaphoreFullException.
        /// </summary>
        Semaphore m_WaitSem = new Semaphore(0, 1);
        public List<IPtzControlDriverMessageType> ItemsToWait = new List<IPtzControlDriverMessageType>();
        public IPtzControlDriverMessage WaitMessage;

        /// <summary>
        /// Returns true at once when nothing is awaited. Otherwise it returns whether the release
        /// came within the timeout, for example 500 ms becomes 5,000,000 ticks, which is half a
        /// second.
        /// </summary>
        public bool Wait(int timeoutMs)
        {
            bool retVal = true;
            if(ItemsToWait.Count > 0)
            {
                retVal = m_WaitSem.WaitOne(new TimeSpan(timeoutMs * TimeSpan.TicksPerMillisecond));
            }

            return retVal;
        }

        /// <summary>
        /// Each awaited type that arrives is removed from the list, and WaitMessage keeps the last
        /// match. For example, when waiting for A and B, a batch holding A leaves only B, and a
        /// later batch holding B empties the list, releases the waiter and sets WaitMessage to B's
        /// message.
        /// </summary>
        public void OnNewMessages(string Source, Dictionary<IPtzControlDriverMessageType, IPtzControlDriverMessage> Messages)
        {
            foreach (IPtzControlDriverMessageType mt in Messages.Keys)
            {
                if (ItemsToWait.Contains(mt))
                {
                    WaitMessage = Messages[mt];
                    ItemsToWait.Remove(mt);

                    if (ItemsToWait.Count == 0)
                    {
                        try
                        {
                            // The catch absorbs the exception from releasing a semaphore that is
                            // already at its maximum of 1.
                            m_WaitSem.Release(1);
                        }
                        catch (Exception)
                        { }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Routes input from each kind of source through ControlDriver, and ProcessMessages turns the
    /// resulting messages into NewMessages events tagged with Source.
    /// </summary>
    class SerialDataProcessor : IIPtzControlDriverVirtualMessageProcessor
    {
        public delegate void OnNewMessages(string Source, Dictionary<IPtzControlDriverMessageType, IPtzControlDriverMessage> Messages);
        public event OnNewMessages NewMessages;
         
        public ILogger m_Logger = IonLogger.GetInstance();
        public int LogLevel = 0;

        public string Source = string.Empty;
        public IPtzControlDriver ControlDriver = null;

        public Dictionary<IPtzControlDriverMessageType, IPtzControlDriverMessage> CurrentMessages = new Dictionary<IPtzControlDriverMessageType, IPtzControlDriverMessage>();

        /// <summary>
        /// When ControlDriver is null the incoming data is dropped.
        /// </summary>
        public void SerialDataProcessing(byte[] data, uint dataLen)
        {
            if (ControlDriver != null)
            {
                List<IPtzControlDriverMessage> newMessages;
                ControlDriver.ProcessIncomingData(data, dataLen, out newMessages);

                if (newMessages != null)
                {
                    ProcessMessages(newMessages);
                }
            }
        }

        /// <summary>
        /// Network data goes only to drivers that implement ISerialNetFilter, and it never produces
        /// a NewMessages event here.
        /// </summary>
        public void IncomingNetMessageProcessing(byte[] data, uint dataLen)
        {
            if (ControlDriver != null && ControlDriver is ISerialNetFilter)
            {
                (ControlDriver as ISerialNetFilter).ProcessIncomingNetData(data, dataLen);
            }
        }

        public void CanMessageProcessing(ICanBusRxMessage Message)
        {
            if (ControlDriver != null)
            {
                List<IPtzControlDriverMessage> newMessages;
                ControlDriver.ProcessIncomingData(Message, out newMessages);

                if (newMessages != null)
                {
                    ProcessMessages(newMessages);
                }
            }
        }

        public void VirtualMessageProcessing(List<IPtzControlDriverMessage> newMessages)
        {
            if (newMessages != null)
            {
                ProcessMessages(newMessages);
            }
        }

        /// <summary>
        /// CurrentMessages keeps the latest message of each type across all calls, while
        /// newMessageDict holds only this batch, where a repeated type keeps its last message. An
        /// empty list still raises NewMessages with an empty dictionary.
        /// </summary>
        private void ProcessMessages(List<IPtzControlDriverMessage> newMessages)
        {
            Dictionary<IPtzControlDriverMessageType, IPtzControlDriverMessage> newMessageDict =
                new Dictionary<IPtzControlDriverMessageType, IPtzControlDriverMessage>();
            foreach (IPtzControlDriverMessage newMessage in newMessages)
            {
                // Each received message type is logged only when LogLevel is above 50.
                if (this.LogLevel > 50)
                {
                    this.m_Logger.Log(TraceModule.PTZ, TraceLevel.INFO, "Receive message: {0}", newMessage.MessageType);
                }
                
                CurrentMessages[newMessage.MessageType] = newMessage;
                newMessageDict[newMessage.MessageType] = newMessage;
            }

            if (NewMessages != null)
            {
                NewMessages(Source, newMessageDict);
            }
        }
    }

    class TourInfo
    {
        public PtzProcessorInfo PtzInfo;
        public int TourId;
        public int TourThreadId;
        public bool TourThreadRunning;
        public Semaphore WaitSem;
    }

    class PtzPosUpdateInfo
    {
        /// <summary>
        /// Both previous positions start at -1.
        /// </summary>
        public int oldPan = -1;
        public int oldTilt = -1;
        public int counter = 0;
    }
}
