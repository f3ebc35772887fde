/*
 * Models one CAN bus as a data object kept in the ports manager, passing mode, mask, filter, send
 * and release calls to a CanBusEngine and wrapping each engine status in an IonResult. Every
 * constructor calls Initialize, which registers the object under its UniqueId and then gets an
 * apply context for it. Dispose reverses this: it unregisters the object, disposes the context and
 * clears the receive list. Handlers for NewMessage are attached straight to the engine's event.
 * Apply and SetMode record element names in the base context so the base class can apply them
 * later.
 */
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Media.Common.MediaEngines;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Data;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Linq;

namespace Ion.Services.Ports.Data
{
    public class CanBus : DataObject, Ion.Services.Ports.Common.ICanBus, IDisposable, IApplyContextMember
    {
        /// <summary>
        /// No handler list is kept here; add and remove go straight to the engine's
        /// BusNewMessageEvent, so the engine raises the event and holds the subscribers.
        /// </summary>
        public event ICanBusNewMessageEvent NewMessage
        {
            add
            {
                this.engine.BusNewMessageEvent += value;
            }
            remove
            {
                this.engine.BusNewMessageEvent -= value;
            }
        }

        /// <summary>
        /// The three constructors differ only in which base constructor sets the UniqueId: an
        /// explicit id, the configuration's UniqueId, or the parameterless base constructor.
        /// </summary>
        public CanBus(ICanBusInfo BusInfo, int id) : base(id)
        {
            this.Initialize();
        }

        public CanBus(ICanBusInfo BusInfo, CanBusConfiguration cbConfiguration) : base(cbConfiguration.UniqueId)
        {
            this.Initialize();
        }

        public CanBus(ICanBusInfo BusInfo, int localBoardBus, CanBusConfiguration defaultCfg) : base()
        {
            this.Initialize();
        }

        private void Initialize()
        {
            // Registration runs first, so the object is already inserted under its UniqueId when
            // it is handed to AddAndRegisterApplyContext.
            this.RegisterDataObject();
            this.m_applyContext = PortsManagerImpl.Instance.AddAndRegisterApplyContext(this);
        }

        /// <summary>
        /// Marks the bus as neither persistent nor reference data, owned by the ports component,
        /// and inserts it into the manager keyed by UniqueId.
        /// </summary>
        private void RegisterDataObject()
        {
            base.IsPersistent = false;
            base.IsReferenceData = false;
            base.Owner = PortsManager.ComponentName;
            base.OwnershipPriority = PortsManager.OwnershipPriorityHigh;
            // This later assignment replaces the High value, so the priority that remains is
            // Medium.
            base.OwnershipPriority = PortsManager.OwnershipPriorityMedium;
            PortsManagerImpl.Instance.Insert(base.UniqueId, this);
        }

        private void GetBusCaracteristics()
        {
            // Takes a snapshot of the engine's queue counts, filters per hardware receive queue
            // and Tx FIFO size (cast to int), logs it and caches it for GetBusCarateristics.
            CanBusCaracteristics canBusCaracteristic = new CanBusCaracteristics(this.engine.NumberOfHWRxQueues, this.engine.NumberOfSWRxQueues, this.engine.NumberOfTxQueues, this.engine.FilterPerHWRxQueue, (int)this.engine.TxFifoSize);
            Console.WriteLine("Bus {0}: CanBusCaracteristic {1}", this.InternalId, canBusCaracteristic);
            this.m_caracteristics = canBusCaracteristic;
        }

        public string BusId
        {
            get
            {
                // The manager maps InternalId to the external id string; ToString returns this
                // same value.
                return PortsManagerImpl.Instance.GetExternCanBusId(this.InternalId);
            }
        }

        /// <summary>
        /// The allowed values are read at run time from the BusFrequencyValues property named in
        /// PossibleValues, because IsPossibleValuesDynamic is set.
        /// </summary>
        [Property(ComponentAttributeName = "#.busfrequency", PossibleValues = "BusFrequencyValues", IsPossibleValuesDynamic = true, MeasuringUnit = "Hz", IsPublic = true, ReadAccess = 4, HttpServiceName = "io", ServiceName = "CanBusManager", IsCodeDefined = true)]
        public int BusFrequency
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public string BusFrequencyValues
        {
            get
            {
                // Nine comma-separated bit rates in Hz, from 10 kHz up to 1 MHz.
                return "10000,20000,50000,100000,125000,250000,500000,800000,1000000";
            }
        }

        public int CpuId
        {
            get
            {
                return 0;
            }
        }

        public int InternalId
        {
            get
            {
                return 0;
            }
        }

        public static void UpdateMaxUniqueId(int NewMaxUniqId)
        {
            // Keeps s_Id one above the largest id reported. For example, with s_Id at 1, a call
            // with 7 sets it to 8, and a later call with 5 leaves it at 8.
            if (NewMaxUniqId >= CanBus.s_Id)
            {
                CanBus.s_Id = NewMaxUniqId + 1;
            }
        }

        public override string ToString()
        {
            return this.BusId;
        }

        public override void Dispose()
        {
            PortsManagerImpl.Instance.Remove(base.UniqueId);
            // Setting the field to null means a second Dispose skips disposing the context again.
            if (this.m_applyContext != null)
            {
                this.m_applyContext.Dispose();
                this.m_applyContext = null;
            }
            this.m_rxMessageList.Clear();
        }

        /// <summary>
        /// Hands each name to AddToContextOrApply in list order and always returns true. An empty
        /// list does nothing, and a null list throws when GetEnumerator is called on it.
        /// </summary>
        public bool Apply(List<string> ElementsToApply)
        {
            global::System.Collections.Generic.List<string>.Enumerator enumerator;
            enumerator = ElementsToApply.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    string current = enumerator.Current;
                    this.AddToContextOrApply(current);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
            return true;
        }

        public CanBusCaracteristics GetBusCarateristics
        {
            get
            {
                return this.m_caracteristics;
            }
        }

        public IonResult SetMode(CanBusMode Mode)
        {
            IonResult ionResult = new IonResult(this.engine.SetMode(Mode));
            // "Mode" is recorded in the context only when the engine reports IONERROR_SUCCESS; on
            // any failure the result is returned with the context left untouched.
            if (ionResult.Result == IonError.status.IONERROR_SUCCESS)
            {
                base.AddToContext("Mode");
            }
            return ionResult;
        }

        public IonResult SetRxMask(int QueueId, CanMessageId MaskId)
        {
            // The mask is converted into the engine's UEngine.CanMessageId type. Unlike SetMode,
            // this records nothing in the context.
            UEngine.CanMessageId mask = CanBusEngine.ConvertCannMsgId(MaskId);
            return new IonResult(this.engine.SetRxMask(QueueId, mask));
        }

        public IonResult SetRxFilter(int QueueId, int FilterId, CanMessageId MaskId)
        {
            UEngine.CanMessageId filter = CanBusEngine.ConvertCannMsgId(MaskId);
            return new IonResult(this.engine.SetRxFilter(QueueId, FilterId, filter));
        }

        public void ReleaseMessage(ICanBusMessage Msg)
        {
            // Only a CanBusRxMessage carries the InternalMessage the engine releases. Any other
            // message type throws, and so does null, because "is" is false for null.
            if (!(Msg is CanBusRxMessage))
            {
                throw new InvalidOperationException("Invalid message type");
            }
            this.engine.ReleaseMessage(((CanBusRxMessage)Msg).InternalMessage);
        }

        public ICanBusTxMessage GetEmptyMessage()
        {
            return new CanBusTxMessage(this.GetTxMessage());
        }

        public IonResult SendMessges(List<ICanBusTxMessage> MsgList, int Timeout)
        {
            // Copies each message's InternalMessage in order, then sends the whole batch in one
            // engine call with the given timeout.
            global::System.Collections.Generic.List<UEngine.CanBusMessage> list = new global::System.Collections.Generic.List<UEngine.CanBusMessage>();
            MsgList.ForEach(delegate (ICanBusTxMessage x)
            {
                list.Add(x.InternalMessage);
            });
            return new IonResult(this.engine.SendMessges(list, Timeout));
        }

        private void AddToContextOrApply(string Element)
        {
            // Records the element first and then calls ApplyContextIfEmpty, leaving the base class
            // to decide whether to apply it now.
            base.AddToContext(Element);
            base.ApplyContextIfEmpty();
        }

        private bool DoConfigure(VariantList ToConfigure)
        {
            return true;
        }

        private bool StopReceiveHandler(int threadId, Exception exception)
        {
            // Clears the running flag before logging, then returns the result of
            // Trace.ErrorException for the failing receive thread.
            this.m_receiveRunning = false;
            return Trace.ErrorException(exception, "CanBus " + this.InternalId.ToString() + " Receive thread unhandled exception", Array.Empty<object>());
        }

        /// <summary>
        /// Shared by all CanBus instances; UpdateMaxUniqueId only ever raises it.
        /// </summary>
        private static int s_Id = 1;

        private CanBusEngine engine;

        private CanBusCaracteristics m_caracteristics;

        private bool m_receiveRunning;

        /// <summary>
        /// Created with the object and emptied by Dispose.
        /// </summary>
        private List<ICanBusRxMessage> m_rxMessageList = new List<ICanBusRxMessage>();

        private ApplyContext m_applyContext;
    }
}
