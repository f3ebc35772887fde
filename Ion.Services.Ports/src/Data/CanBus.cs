/*
 * Wraps one CAN bus channel on a board and CPU, covering its configuration, mode, receive masks
 * and filters, and message send and receive. The work is done through native library calls that
 * exchange serialized variant lists through unmanaged pointers. Construction settles the
 * configuration, queries the bus characteristics, registers the component attributes and starts a
 * pooled receive thread. That thread polls the native layer while the mode is neither sleep nor
 * configuration, passes each received message to NewMessage subscribers and then returns it to the
 * shared Rx pool. Rx and Tx message objects are pooled in lists held by the ICanBusInfo object,
 * and every access to those pools locks that object.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.CanBusWrapper;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using CanBusMode = Ion.Services.Ports.Common.CanBusMode;

namespace Ion.Services.Ports.Data
{
    /// <summary>
    /// A data object that represents an CANBUS interface 
    /// </summary>
    public class CanBus : DataObject, ICanBus, IApplyContextMember
    {
        #region Variables

        /// <summary>
        /// Next id handed out by the constructor that builds a new configuration. It is shared by
        /// all instances, so it is read and incremented only under s_UniqueIdLockObject, and
        /// UpdateMaxUniqueId can raise it.
        /// </summary>
        private static int s_Id = 1; // We use this variable to keep unique Ids for any instance of this class
        /// <summary>
        /// Starts with empty lists so GetBusCarateristics never hands out null lists, even when the
        /// characteristics query fails.
        /// </summary>
        private CanBusCaracteristics m_CanInfo = new CanBusCaracteristics() { TxQueueDepth = new List<int>(), RxQueues = new List<CanBusRxCaracteristics>() };
        /// <summary>
        /// Starts in CONFIGURATION, so the receive thread idles without calling the native layer
        /// until SetMode selects another mode.
        /// </summary>
        private CanBusMode m_CurrMode = CanBusMode.CONFIGURATION;
        private ICanBusInfo m_BusInfo;
        private IThreadManager m_ThMgr = ThreadManager.GetInstance();
        /// <summary>
        /// -1 means no pool thread was obtained; Dispose skips StopThread in that case.
        /// </summary>
        private int m_ReceiveThreadId = -1;
        /// <summary>
        /// Loop condition for ReceiveThread; StopReceiveHandler also reads it to answer stop
        /// requests.
        /// </summary>
        private bool m_ReceiveThreadRunning = false;
        #endregion

        #region Construction / Destruction
        /// <summary>
        /// Loads an existing configuration stored under the id's string form in the "CanBus"
        /// section, then runs the common initialization.
        /// </summary>
        public CanBus(ICanBusInfo BusInfo, int id)
        {
            m_BusInfo = BusInfo;
            m_Configuration = (CanBusConfiguration)Configuration.Retrieve(Convert.ToString(id), "CanBus", typeof(CanBusConfiguration), false);

            Initialize();
        }

        /// <summary>
        /// Uses the caller's configuration object as is, without copying it.
        /// </summary>
        public CanBus(ICanBusInfo BusInfo, CanBusConfiguration cbConfiguration)
        {
            m_BusInfo = BusInfo;
            m_Configuration = cbConfiguration;

            Initialize();
        }

        /// <summary>
        /// Creates a fresh configuration under a new unique id. BoardId, CpuId and BusFrequency are
        /// copied from defaultCfg, and InternalId is set to localBoardBus.
        /// </summary>
        public CanBus(ICanBusInfo BusInfo, int localBoardBus, CanBusConfiguration defaultCfg)
        {
            m_BusInfo = BusInfo;

            int id;
            lock (s_UniqueIdLockObject)
            {
                // The post-increment hands out the current value: if s_Id is 3, this bus gets id 3
                // and the next construction gets 4.
                id = s_Id++;
            }

            m_Configuration = Configuration.CreateNew(id.ToString(), "CanBus", typeof(CanBusConfiguration)) as CanBusConfiguration;

            m_Configuration["BoardId"] = defaultCfg["BoardId"];
            m_Configuration["CpuId"] = defaultCfg["CpuId"];
            m_Configuration["InternalId"] = localBoardBus;
            m_Configuration["BusFrequency"] = defaultCfg["BusFrequency"];
            
            Initialize();
        }
        /// <summary>
        /// Every constructor sets m_Configuration before calling this. The characteristics query
        /// and ToString read CpuId, InternalId and BusFrequency from it.
        /// </summary>
        private void Initialize()
        {
            GetBusCaracteristics();
            RegisterDataObject();

            string label = ToString() + "Rx";
            // The label is the component name plus "Rx", for example "canbus_1:2Rx".
            // StopReceiveHandler is registered so the thread manager can ask whether the thread
            // may be stopped.
            m_ReceiveThreadId = m_ThMgr.GetPoolThread(m_BusInfo.CanBusThreadPoolId, label, new ThreadStart(ReceiveThread), false, new ThreadManagerStopHandler(StopReceiveHandler));
            // The flag is set before StartThread so the loop does not exit at once when the thread
            // begins. It is cleared again if the start fails.
            m_ReceiveThreadRunning = true;
            if (!m_ThMgr.StartThread(m_ReceiveThreadId))
            {
                m_ReceiveThreadRunning = false;
            }

        }

        /// <summary>
        /// Assigns the configuration and component name, then registers the attributes with the
        /// service manager. Only BusFrequency is listed for property registration.
        /// </summary>
        private void RegisterDataObject()
        {
            DataConfiguration = m_Configuration;

            ComponentName = ToString();
            IncludeBoardId = true;

            AddPropertyRegInfo("BusFrequency");

            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        /// <summary>
        /// Expected native layout: element 0 holds the Tx queue count in Int32 and the Rx queue
        /// count in Identifier. Then come one entry per Tx queue with its depth, and one entry per
        /// Rx queue with its depth in Int32 and its filter count in Identifier.
        /// </summary>
        private void GetBusCaracteristics()
        {
            bool getInfo = true;
            // Results are built in a local object and published to m_CanInfo only when every check
            // passes. A failed or partial read therefore leaves the previous characteristics in
            // place.
            CanBusCaracteristics canInfo = new CanBusCaracteristics();

            VariantList retData = new VariantList();
            IntPtr ptrRetData = IntPtr.Zero;
            try
            {
                IonResult result = LibWrap.CanBusGetCaracteristics(m_BusInfo.Unamanged, (BoardInfoBoard)BoardId, (BoardInfoCpu)CpuId, InternalId, ref ptrRetData);

                if (result != IonResult.NO_ERROR)
                {
                    m_Logger.Log(TraceModule.CAN_MANAGER, TraceLevel.LOG_ERROR, "CanBusGetCaracteristics for {0} returned {1}", ToString(), result);
                    getInfo = false;
                }
                else
                {
                    retData.DeserializeFromUnmanaged(ptrRetData);

                    if (retData.Count < 1)
                    {
                        m_Logger.Log(TraceModule.CAN_MANAGER, TraceLevel.LOG_ERROR, "CanBusGetCaracteristics for {0} Variant size too small ({1})", ToString(), retData.Count);
                        getInfo = false;
                    }
                    else
                    {
                        int txCount = retData[0].Int32;
                        int rxCount = (int)retData[0].Identifier;

                        // Example: txCount 2 and rxCount 1 require exactly 4 entries. Entries 1
                        // and 2 are Tx depths and entry 3 is the Rx queue.
                        if (retData.Count != (1 + txCount + rxCount))
                        {
                            m_Logger.Log(TraceModule.CAN_MANAGER, TraceLevel.LOG_ERROR, "CanBusGetCaracteristics for {0} Variant size Invalid ({1} != {2})", ToString(), retData.Count, (1 + txCount + rxCount));
                            getInfo = false;
                        }
                        else
                        {
                            int offset = 1;
                            canInfo.TxQueueDepth = new List<int>();
                            canInfo.RxQueues = new List<CanBusRxCaracteristics>();
                            for (int i = 0; i < txCount; i++)
                            {
                                canInfo.TxQueueDepth.Add(retData[offset].Int32);
                                offset++;
                            }

                            for (int i = 0; i < rxCount; i++)
                            {
                                canInfo.RxQueues.Add(new CanBusRxCaracteristics() { QueueDepth = retData[offset].Int32, FilterCount = (int)retData[offset].Identifier });
                                offset++;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                getInfo = false;
                m_Logger.Log(TraceModule.CAN_MANAGER, TraceLevel.LOG_ERROR, "CanBusGetCaracteristics exception {0}", e.ToString());
            }

            // Sits outside the try, so the native buffer is released after a success, an error
            // result or an exception alike.
            if (IntPtr.Zero != ptrRetData)
            {
                VariantList.VariantListReleaseStream(ptrRetData);
                ptrRetData = IntPtr.Zero;
            }

            if (getInfo)
            {
                m_CanInfo = canInfo;
            }
        }

        #endregion

        #region ICanBus Members

        #region Properties

        public string BusId
        {
            // InternalId is zero-based and shown one-based: InternalId 0 on BoardId 3 gives "1:3".
            get { return (Convert.ToString(InternalId + 1) + ":" + Convert.ToString(BoardId)); }
        }
        public int CpuId
        {
            get { return Convert.ToInt32(m_Configuration["CpuId"]); }
        }
        public int InternalId
        {
            get { return Convert.ToInt32(m_Configuration["InternalId"]); }
        }

        /// <summary>
        /// The CanBus bus frequency  
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.busfrequency", PossibleValues = "BusFrequencyValues", IsPossibleValuesDynamic = true, MeasuringUnit = "Hz", ReadAccess = 4, IsPublic = true, HttpServiceName = "io", ServiceName = "CanBusManager")]
        public int BusFrequency
        {
            get
            {
                return Convert.ToInt32(m_Configuration["BusFrequency"]);
            }

            set
            {
                // The value must appear in the BusFrequencyValues list. Otherwise
                // InvalidRangeException is thrown and the configuration is left unchanged.
                if (!AttributeValidation.CheckIntList(value, BusFrequencyValues))
                {
                    throw new InvalidRangeException();
                }

                m_Configuration["BusFrequency"] = value;
                // The value is already stored. The hardware update may be deferred to the apply
                // context rather than sent now.
                AddToContextOrApply("BusFrequency");
            }
        }

        /// <summary>
        /// Comma-separated frequencies in Hz. The setter validates against this list, and the
        /// attribute exposes it as the possible values.
        /// </summary>
        public string BusFrequencyValues
        {
            get { return "100000,125000"; }
        }
        #endregion

        /// <summary>
        /// Keeps new ids clear of ids already in use. With NewMaxUniqId 7 and s_Id 5, s_Id becomes
        /// 8. A value below s_Id changes nothing.
        /// </summary>
        public static void UpdateMaxUniqueId(int NewMaxUniqId)
        {
            lock (s_UniqueIdLockObject)
            {
                if (NewMaxUniqId >= s_Id)
                {
                    s_Id = NewMaxUniqId + 1;
                }
            }
        }
        /// <summary>
        /// Used as the component name, the receive thread label prefix and the bus name in log
        /// messages.
        /// </summary>
        public override string ToString()
        {
            return "canbus_" + BusId;
        }

        /// <summary>
        /// Dispose method of the object
        /// </summary>
        public override void Dispose()
        {
            // Clearing the flag first lets the loop end on its next check, which comes within
            // about 500 ms of waiting, and lets StopReceiveHandler report true. StopThread is
            // given a 5000 timeout.
            m_ReceiveThreadRunning = false;
            if (-1 != m_ReceiveThreadId)
            {
                m_ThMgr.StopThread(m_ReceiveThreadId, 5000);
            }
            base.Dispose();
        }
        /// <summary>
        /// A null list means both BusFrequency and Mode. Unrecognized names are ignored. Each
        /// recognized element becomes one variant keyed by its configuration id, and all of them go
        /// to the native layer in a single DoConfigure call. With a zero unmanaged handle nothing
        /// is sent and true is returned.
        /// </summary>
        public bool Apply(List<string> ElementsToApply)
        {
            bool Status = true;

            if (ElementsToApply == null)
            {
                ElementsToApply = new List<string>();
                ElementsToApply.Add("BusFrequency");
                ElementsToApply.Add("Mode");
            }

            if (m_BusInfo.Unamanged != IntPtr.Zero)
            {
                VariantList inData = new VariantList();

                foreach (string element in ElementsToApply)
                {
                    if (0 == string.Compare(element, "Mode"))
                    {
                        CanBusWrapper.CanBusMode mode = CanBusWrapper.CanBusMode.NORMAL;
                        // Maps the common mode enum onto the wrapper enum. A value outside the
                        // listed cases keeps the NORMAL default.
                        switch (m_CurrMode)
                        {
                            case CanBusMode.NORMAL: mode = CanBusWrapper.CanBusMode.NORMAL; break;
                            case CanBusMode.SLEEP: mode = CanBusWrapper.CanBusMode.SLEEP; break;
                            case CanBusMode.LOOPBACK: mode = CanBusWrapper.CanBusMode.LOOPBACK; break;
                            case CanBusMode.LISTENONLY: mode = CanBusWrapper.CanBusMode.LISTENONLY; break;
                            case CanBusMode.CONFIGURATION: mode = CanBusWrapper.CanBusMode.CONFIGURATION; break;
                        }
                        inData.Insert((int)mode, (uint)CanBusWrapper.CanBusConfigurations.MODE);
                    }
                    else if (0 == string.Compare(element, "BusFrequency"))
                    {
                        // Sends the value currently stored in the configuration, so a frequency
                        // set through the property earlier is what gets applied.
                        inData.Insert(BusFrequency, (uint)CanBusWrapper.CanBusConfigurations.BUS_FREQ);
                    }

                }
                if (inData.Count > 0)
                {
                    Status = DoConfigure(inData);
                }
            }

            return Status;
        }
        #endregion

        #region ICanBus Members

        public event ICanBusNewMessageEvent NewMessage;

        public CanBusCaracteristics GetBusCarateristics { get { return m_CanInfo; } }

        /// <summary>
        /// The mode is stored before it is applied, so the receive thread follows the new mode even
        /// when the native call fails and GENERIC_FAILURE is returned.
        /// </summary>
        public IonResult SetMode(CanBusMode Mode)
        {
            IonResult retVal = IonResult.NO_ERROR;
            m_CurrMode = Mode;

            if (!Apply(new List<string>() { "Mode" }))
            {
                retVal = IonResult.GENERIC_FAILURE;
            }

            return retVal;
        }

        /// <summary>
        /// Sends two variants in one configure call. The first names the Rx queue under the RX_MASK
        /// id. The second carries the mask id with identifier 1 for an extended id and 0 for a
        /// standard one.
        /// </summary>
        public IonResult SetRxMask(int QueueId, CanMessageId MaskId)
        {
            IonResult retVal = IonResult.NO_ERROR;

            VariantList inData = new VariantList();
            inData.Insert(QueueId, (uint)CanBusWrapper.CanBusConfigurations.RX_MASK);
            inData.Insert(MaskId.Id, MaskId.IsExtended ? (uint)1 : 0);

            if (!DoConfigure(inData))
            {
                retVal = IonResult.GENERIC_FAILURE;
            }

            return retVal;

        }
        public IonResult SetRxFilter(int QueueId, int FilterId, CanMessageId MaskId)
        {
            IonResult retVal = IonResult.NO_ERROR;

            VariantList inData = new VariantList();
            // Packs the filter into bits 8 and up and the queue into the low byte. FilterId 2 and
            // QueueId 1 give 0x201 (513). QueueId must stay below 256 or it spills into the filter
            // bits.
            inData.Insert((FilterId << 8) | QueueId, (uint)CanBusWrapper.CanBusConfigurations.FILTER);
            inData.Insert(MaskId.Id, MaskId.IsExtended ? (uint)1 : 0);

            if (!DoConfigure(inData))
            {
                retVal = IonResult.GENERIC_FAILURE;
            }

            return retVal;

        }

        /// <summary>
        /// Blocks up to 500 ms in the native layer. Element 0 of the result holds the message
        /// count, and each message's Parse consumes its own entries and advances offset. Messages
        /// are drawn from the shared Rx pool. An empty pool or a parse failure stops the loop with
        /// GENERIC_FAILURE, while messages already gathered stay in MsgList for the caller to
        /// release.
        /// </summary>
        private IonResult WaitForMessages(ref List<ICanBusRxMessage> MsgList)
        {
            IonResult retVal = IonResult.NO_ERROR;

            IntPtr ptrOutData = IntPtr.Zero;

            // Cleared so the caller sees only the messages from this call.
            MsgList.Clear();

            retVal = LibWrap.WaitForMessage(m_BusInfo.Unamanged, (BoardInfoBoard)BoardId, (BoardInfoCpu)CpuId, InternalId, 500, ref ptrOutData);
            if (retVal == IonResult.NO_ERROR)
            {
                // A success with no output buffer is treated as a failure.
                if (ptrOutData == IntPtr.Zero)
                {
                    retVal = IonResult.GENERIC_FAILURE;
                    m_Logger.Log(TraceModule.CAN_MANAGER, TraceLevel.LOG_WARNING, "CanBus {0} returned {1} without output data", ToString(), retVal);
                }
                else
                {
                    VariantList outData = new VariantList();
                    int msgCount = 0;

                    outData.DeserializeFromUnmanaged(ptrOutData);
                    if (outData.Count < 1)
                    {
                        retVal = IonResult.GENERIC_FAILURE;
                        m_Logger.Log(TraceModule.CAN_MANAGER, TraceLevel.LOG_WARNING, "CanBus {0} returned variant list too small ({1})", ToString(), outData.Count);
                    }
                    else
                    {
                        // msgCount stays 0 when the list is empty, so the loop below is skipped.
                        msgCount = outData[0].Int32;
                    }

                    int offset = 1;

                    // Stops at the first failure, leaving the remaining serialized messages
                    // unread.
                    for (int i = 0; i < msgCount && retVal == IonResult.NO_ERROR; i++)
                    {
                        ICanBusRxMessage msg = null;

                        lock (m_BusInfo)
                        {
                            if (m_BusInfo.RxMessageQueue.Count > 0)
                            {
                                msg = m_BusInfo.RxMessageQueue[0];
                                m_BusInfo.RxMessageQueue.RemoveAt(0);
                            }
                        }

                        if (msg == null)
                        {
                            retVal = IonResult.GENERIC_FAILURE;
                            m_Logger.Log(TraceModule.CAN_MANAGER, TraceLevel.LOG_WARNING, "CanBus {0} unable to get free Rx Message", ToString());
                        }
                        else
                        {
                            if (!msg.Parse(outData, ref offset))
                            {
                                // The message that failed to parse goes straight back to the pool,
                                // because it is not added to MsgList.
                                ReleaseMessage(msg);
                                retVal = IonResult.GENERIC_FAILURE;
                                m_Logger.Log(TraceModule.CAN_MANAGER, TraceLevel.LOG_WARNING, "CanBus {0} unable to parse message at offset {1}", ToString(), offset);
                            }
                            else
                            {
                                MsgList.Add(msg);
                            }
                        }
                    }
                }
            }
            else if(retVal != IonResult.TIMEOUT)
            {
                // If there was any other error, we limit the error information to stablish a delay that will reduce the number of messages
                Thread.Sleep(250);
            }

            // The native buffer is released on every path once it has been allocated.
            if (IntPtr.Zero != ptrOutData)
            {
                VariantList.VariantListReleaseStream(ptrOutData);
                ptrOutData = IntPtr.Zero;
            }

            return retVal;
        }

        /// <summary>
        /// Returns a message to its pool. The Contains checks stop a message released twice from
        /// appearing twice. An object implementing both interfaces goes back to both pools.
        /// </summary>
        public void ReleaseMessage(ICanBusMessage Msg)
        {
            lock (m_BusInfo)
            {
                ICanBusRxMessage RxMsg = Msg as ICanBusRxMessage;
                ICanBusTxMessage TxMsg = Msg as ICanBusTxMessage;

                if (RxMsg != null && !m_BusInfo.RxMessageQueue.Contains(RxMsg))
                {
                    m_BusInfo.RxMessageQueue.Add(RxMsg);
                }
                if (TxMsg != null && !m_BusInfo.TxMessageQueue.Contains(TxMsg))
                {
                    m_BusInfo.TxMessageQueue.Add(TxMsg);
                }

            }
        }
        /// <summary>
        /// Takes the first free Tx message, or returns null when the pool is empty, which callers
        /// must check.
        /// </summary>
        public ICanBusTxMessage GetEmptyMessage()
        {
            ICanBusTxMessage Msg = null;
            lock (m_BusInfo)
            {
                if (m_BusInfo.TxMessageQueue.Count > 0)
                {
                    Msg = m_BusInfo.TxMessageQueue[0];
                    m_BusInfo.TxMessageQueue.RemoveAt(0);
                }
            }
            return Msg;
        }
        /// <summary>
        /// The header variant carries the message count as its value and the timeout as its
        /// identifier, and each message then serializes itself. The messages return to the Tx pool
        /// and the caller's list is emptied before the native send, so callers must not touch them
        /// afterwards. TIMEOUT is returned without being logged.
        /// </summary>
        public IonResult SendMessges(List<ICanBusTxMessage> MsgList, int Timeout)
        {
            IonResult retVal = IonResult.NO_ERROR;

            VariantList outData = new VariantList();
            outData.Insert(MsgList.Count, (uint)Timeout);
            MsgList.ForEach(x => x.Serialize(ref outData));

            IntPtr ptrOutData = IntPtr.Zero;

            outData.SerializeToUnmanaged(out ptrOutData);

            // The messages can go back to the pool before sending because their data already sits
            // in the unmanaged buffer.
            lock (m_BusInfo)
            {
                m_BusInfo.TxMessageQueue.AddRange(MsgList);
            }
            MsgList.Clear();

            retVal = LibWrap.SendMessages(m_BusInfo.Unamanged, (BoardInfoBoard)BoardId, (BoardInfoCpu)CpuId, InternalId, ptrOutData);
            switch (retVal)
            {
                // We don't consider any error if the queue was not emptied immediately
                case IonResult.NO_ERROR:
                case IonResult.TIMEOUT:
                    break;
                default:
                    m_Logger.Log(TraceModule.CAN_MANAGER, TraceLevel.LOG_ERROR, "CanBus::SendMessges failed with error {0}", retVal);
                    break;
            }

            if (IntPtr.Zero != ptrOutData)
            {
                VariantList.VariantListReleaseStream(ptrOutData);
                ptrOutData = IntPtr.Zero;
            }

            return retVal;
        }

        #endregion
        #region Private methods
        /// <summary>
        /// Adds an Element to the ApplyContext that Components can keep track on what is supposed to apply
        /// </summary>
        /// <param name="Element">Name of the element that should be applied</param>
        private void AddToContextOrApply(string Element)
        {
            // When the apply context does not take the element, it is applied to the hardware at
            // once.
            if (!ApplyContext.AppendToContext(this, Element))
            {
                Apply(new List<string>() { Element });
            }
        }

        /// <summary>
        /// Copies the variants into a new list, serializes it and calls the native configure. A
        /// non-empty output lists failures as pairs: the failed configuration id in Identifier,
        /// then the error code. In that case false is returned and each pair is logged.
        /// </summary>
        private bool DoConfigure(VariantList ToConfigure)
        {
            bool retStatus = true;

            VariantList inData = new VariantList();
            VariantList outData = new VariantList();

            foreach (Ion.Framework.Helpers.Variant var in ToConfigure)
            {
                inData.Add(var);
            }

            IntPtr ptrInData = IntPtr.Zero;
            IntPtr ptrOutData = IntPtr.Zero;

            inData.SerializeToUnmanaged(out ptrInData);

            IonResult result = LibWrap.CanBusConfigure(m_BusInfo.Unamanged, (BoardInfoBoard)BoardId, (BoardInfoCpu)CpuId, InternalId, ptrInData, ref ptrOutData);


            if (result != IonResult.NO_ERROR)
            {
                m_Logger.Log(TraceModule.CAN_MANAGER, TraceLevel.LOG_ERROR, "CanBusConfigure returned {0}", result);
            }
            else if (IntPtr.Zero != ptrOutData)
            {
                outData.DeserializeFromUnmanaged(ptrOutData);

                if (outData.Count > 0) // If there are any errors, then the return includes the list of configurations that have not been properly configured, followed by the actual error code
                {
                    retStatus = false;
                    // Steps by two because each failure takes two entries; 4 entries log 2
                    // failures.
                    for (int i = 0; i < outData.Count; i += 2)
                    {
                        m_Logger.Log(TraceModule.CAN_MANAGER, TraceLevel.LOG_ERROR, "CanBusConfigure Failed for {0} with error {1}", (CanBusWrapper.CanBusConfigurations)outData[i].Identifier, (outData[i + 1].Value).ToString());
                    }
                }
            }

            if (IntPtr.Zero != ptrInData)
            {
                VariantList.VariantListReleaseStream(ptrInData);
                ptrInData = IntPtr.Zero;
            }
            if (IntPtr.Zero != ptrOutData)
            {
                VariantList.VariantListReleaseStream(ptrOutData);
                ptrOutData = IntPtr.Zero;
            }


            return retStatus;
        }
        #endregion

        /// <summary>
        /// While the mode is SLEEP or CONFIGURATION, the loop sleeps 125 ms per pass without
        /// calling the native layer. Otherwise it waits for messages, hands each one to NewMessage
        /// and returns it to the pool. On failure, any partly gathered messages are released.
        /// Subscribers must not keep a message after their handler returns, because the pool reuses
        /// it.
        /// </summary>
        private void ReceiveThread()
        {
            List<ICanBusRxMessage> RxList = new List<ICanBusRxMessage>();
            while (m_ReceiveThreadRunning)
            {
                if (m_CurrMode == CanBusMode.SLEEP || m_CurrMode == CanBusMode.CONFIGURATION)
                {
                    Thread.Sleep(125);
                }
                else
                {
                    // Wait for a message 500ms and then goes to the next loop, in order to be able to stop the thread when needed
                    if (WaitForMessages(ref RxList) == IonResult.NO_ERROR)
                    {
                        RxList.ForEach(x =>
                        {
                            // Checked for each message, so a subscriber added or removed during
                            // delivery takes effect on the next message.
                            if (NewMessage != null)
                            {
                                NewMessage(x);
                            }

                            // Forcing the release of the message (Informing that we are finished with the data)
                            ReleaseMessage(x);
                        }
                        );
                    }
                    else
                    {
                        RxList.ForEach(x => ReleaseMessage(x));
                    }

                    RxList.Clear();


                }
            }
        }

        /// <summary>
        /// Returns true only after m_ReceiveThreadRunning has been cleared, as Dispose does, and
        /// false while the loop is still meant to run.
        /// </summary>
        private bool StopReceiveHandler(int threadId, Exception exception)
        {
            if (!m_ReceiveThreadRunning)
            {
                return true;
            }
            return false;

        }




    }
}
